/// <summary>
/// Implicit values: TYPE_STANDARD is 0 and the default; TYPE_INCREMENTAL is 1.
/// </summary>
public enum GPAchievementType
{
    /// <summary>
    /// An achievement that is unlocked at once.
    /// </summary>
    TYPE_STANDARD,

    /// <summary>
    /// An achievement that is unlocked after reaching
    /// a certain number of steps.
    /// </summary>
    TYPE_INCREMENTAL
}
