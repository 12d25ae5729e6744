namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first value, so it is the enum's default.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
