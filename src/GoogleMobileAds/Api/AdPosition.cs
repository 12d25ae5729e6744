namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the position of a BannerView on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Edge and corner anchors plus Center for placing a banner view.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
