namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // Specifies methods for interacting with a CustomTemplateAd.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the id of the custom template.
        string GetTemplateId();

        // Returns an asset image as a byte array.
        byte[] GetImageByteArray(string key);

        // Returns all available image and text asset names.
        List<string> GetAvailableAssetNames();

        // Returns a text asset as a string.
        string GetText(string key);

        // Performs a click based on an asset name.
        void PerformClick(string assetName);

        // Records a custom native template impression.
        void RecordImpression();
    }
}
