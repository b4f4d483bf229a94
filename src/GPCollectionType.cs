/// <summary>
/// Implicit values: GLOBAL is 0 and the default; FRIENDS is 1.
/// </summary>
public enum GPCollectionType
{
    /// <summary>
    /// A collection that represents all players, not limited to the local player's
    /// friends.
    /// </summary>
    GLOBAL,

    /// <summary>
    /// A collection that represents the local player's friends. This includes the
    /// local player as well.
    /// </summary>
    FRIENDS
}
