namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the different genders.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset Gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
