/// <summary>
/// Explicit values 0 to 2, ordered from the shortest span to the longest.
/// </summary>
public enum GPBoardTimeSpan
{
    /// <summary>
    /// The time span for TODAY.
    /// </summary>
    TODAY = 0,

    /// <summary>
    /// The time span for seven days.
    /// </summary>
    WEEK = 1,

    /// <summary>
    /// The time span for ALL_TIME including today, week
    /// and some more days that are surely in the past.
    /// </summary>
    ALL_TIME = 2               
}
