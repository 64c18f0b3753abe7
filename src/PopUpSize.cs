/// <summary>
/// Two pop-up sizes, with fixed values 0 and 1.
/// </summary>
public enum PopUpSize
{
	Normal = 0,
	Shrink = 1
}
