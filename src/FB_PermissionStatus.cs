/// <summary>
/// F b_ permission status.
/// </summary>
public enum FB_PermissionStatus
{
	/// <summary>
	/// Implicit values: Granted is 0 and therefore the default; Declined is 1.
	/// </summary>
	Granted,
	Declined
}
