/// <summary>
/// Names request action kinds with fixed integer values; Undefined is 3, not the default 0.
/// </summary>
public enum FB_RequestActionType {
	Send = 0, 
	AskFor = 1, 
	Turn = 2, 
	Undefined = 3
}
