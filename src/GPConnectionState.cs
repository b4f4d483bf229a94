/// <summary>
/// Explicit values 0 to 3, ordered from unconfigured to connected. default(GPConnectionState) is
/// STATE_UNCONFIGURED.
/// </summary>
public enum GPConnectionState
{
    /// <summary>
    /// The GoogleApiClient was created without being configured
    /// to connect to Google Play games.
    /// </summary>
    STATE_UNCONFIGURED = 0,

    /// <summary>
    /// Disconnected from Google Play game services - after connection
    /// has already been established. The user is not signed-in anymore.
    /// </summary>
    STATE_DISCONNECTED = 1,

    /// <summary>
    /// An attempt to connect to Google Play game services is in progress.
    /// </summary>
    STATE_CONNECTING = 2,

    /// <summary>
    /// Connected to Google Play game services and signed in to an account.
    /// </summary>
    STATE_CONNECTED = 3            
}
