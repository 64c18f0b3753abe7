/// <summary>
/// The QA menu's two pages: MainPage and AnaylaticsConsole.
/// </summary>
public enum QAStatesMenu
{
	MainPage,
	AnaylaticsConsole
}
