namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values for use with targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    }

    /// <summary>
    /// A user origin location on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// A top, horizontally centered position on the screen.
        /// </summary>
        Top,

        /// <summary>
        /// A bottom, horizontally centered position on the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// A top, left-aligned position on the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// A top, right-aligned position on the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// A bottom, left-aligned position on the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// A bottom, right-aligned position on the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// A centered position on the screen.
        /// </summary>
        Center
    }

    /// <summary>
    /// Native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Describes a Custom Native Template Ad.
        /// </summary>
        CustomTemplate
    }
}
