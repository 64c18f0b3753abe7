/// <summary>
/// The three playable characters; their int values index the store's character arrays.
/// </summary>
public enum PlayerCharacters
{
	Character1,
	Character2,
	Character3
}
