// One objective: its name, the text the menus show, and whether it has been earned.
public class AchievementMgr
{
	public string Name;
	public string Description;
	public bool Earned = false;

	public AchievementMgr(string name, string description)
	{
		Name = name;
		Description = description;
	}
}
