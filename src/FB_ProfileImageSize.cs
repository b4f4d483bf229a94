// PLATFORM ENUMS
public enum FB_ProfileImageSize
{
	/// <summary>
	/// Lower-case names, so ToString() returns them as written, for example "large".
	/// </summary>
	large,
	normal,
	small,
	square
}
