using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to specify publisher-specified user gender when making an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown option.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male option.
        /// </summary>
        Male,

        /// <summary>
        /// Female option.
        /// </summary>
        Female
    }
}
