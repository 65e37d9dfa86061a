/*
 * Lists the anchors a banner view can use: top, bottom, corners or screen center.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to specify what ad position to use for banner view.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
