namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a position on the screen for positioning ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top middle position on the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The bottom middle position on the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The top-left position on the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The top-right position on the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The bottom-left position on the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The bottom-right position on the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The center position on the screen.
        /// </summary>
        Center
    }
}
