public enum FB_HttpMethod {
	/// <summary>
	/// Leading zeros are plain decimal in C#, so the values are 0, 1 and 2.
	/// </summary>
	GET = 00, 
	POST = 01, 
	DELETE = 02
}

/// <summary>
/// Represents the response state of an application request sent by a player.
/// </summary>
public enum FB_AppRequestState {
	/// <summary>
	/// Implicit values: Pending is 0, which is also the default, and Deleted is 1.
	/// </summary>
	Pending, 
	Deleted
}
