namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The app implements this contract. It covers purchase completion, a per-product validity
    /// check and the Android public key.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a completed in-app purchase.
        /// </summary>
        /// <param name="result">The <see cref="IInAppPurchaseResult"/> to process.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Verifies a product.
        /// </summary>
        /// <param name="sku">The product to verify.</param>
        /// <returns><c>true</c> if product is valid.</returns>
        bool IsValidPurchase(string sku);
        /// <summary>
        /// Gets your app's Android public key.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
