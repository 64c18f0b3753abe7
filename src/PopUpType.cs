/// <summary>
/// Kind of pop-up by its buttons: a yes/no choice or OK.
/// </summary>
public enum PopUpType
{
	YesNo,
	Ok
}
