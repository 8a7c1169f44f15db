namespace GoogleMobileAds.Api
{
    // Describes the positions of an ad once it is shown.
    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
