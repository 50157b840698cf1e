namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The outcome is reported back as a single PurchaseResolutionType through RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets a value indicating the product Id of the purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the PurchaseResolutionType.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
