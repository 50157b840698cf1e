namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Receives each ICustomInAppPurchase so that its outcome can be resolved.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an in-app purchase.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
