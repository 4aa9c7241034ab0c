/// <summary>
/// One entry of the profile list, read from a save.
/// </summary>
public class Profile
{
	public int id;
	public string name;
	public int scenarioType;
	public int scenarioProgress;
}
