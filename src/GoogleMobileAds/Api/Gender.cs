namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values used for targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// An unknown gender value.
        /// </summary>
        Unknown,

        /// <summary>
        /// A male gender value.
        /// </summary>
        Male,

        /// <summary>
        /// A female gender value.
        /// </summary>
        Female,
    }
}
