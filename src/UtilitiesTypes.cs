/// <summary>
/// Three utility kinds: SmokeAndMirrors, NinjaDash and NinjaSprint.
/// </summary>
public enum UtilitiesTypes
{
	SmokeAndMirrors,
	NinjaDash,
	NinjaSprint
}
