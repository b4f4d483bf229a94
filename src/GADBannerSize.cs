using UnityEngine;

// The Google mobile ads class for GADBannerSize.
public enum GADBannerSize
{
    /// <summary>
    /// Starts at 1, so default(GADBannerSize), 0, is no named size.
    /// </summary>
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}
