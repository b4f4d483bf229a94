/// <summary>
/// Implicit values: STATE_UNLOCKED is 0, REVEALED 1, HIDDEN 2. A field that was never set therefore
/// reads as STATE_UNLOCKED.
/// </summary>
public enum GPAchievementState
{
    /// <summary>
    /// The local player has unlocked this
    /// achievement. If this is a standard achievement, this
    /// means the local player has earned it. If this is an
    /// incremental achievement, this means the local player has
    /// reached its unlock criteria.
    /// </summary>
    STATE_UNLOCKED,

    /// <summary>
    /// The local player has never unlocked
    /// this achievement, so it should be revealed to the user as a
    /// hint that this achievement is unlockable and how to unlock
    /// it.
    /// </summary>
    STATE_REVEALED,

    /// <summary>
    /// The local player has never unlocked this
    /// achievement, so it should be hidden from the user to
    /// prevent premature spoilers about its existence.
    /// </summary>
    STATE_HIDDEN
}
