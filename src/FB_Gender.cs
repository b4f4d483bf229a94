// GENDER
public enum FB_Gender
{
	/// <summary>
	/// No member is 0, so default(FB_Gender) matches neither value.
	/// </summary>
	Male = 1,
	Female = 2
}
