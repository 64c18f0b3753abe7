/// <summary>
/// Menu screens MenuManager switches between, set through currentMenuState.
/// </summary>
public enum MenuStates
{
	MainMenu,
	ObjectivesMenu,
	StatsMenu,
	StoreMenu,
	OptionsMenu,
	MoreCoins,
	RestartMenu,
	PauseMenu,
	HUD,
	ObjectivesCompletedMenu,
	ContinueMenu,
	PreGameBoostMenu,
	QAMenu
}
