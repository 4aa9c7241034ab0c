/// <summary>
/// The parts of a save file name, NNNN_Save_ddMMyyyy_HHmmss.
/// </summary>
public class SaveName
{
	public string gameId;
	public string day;
	public string month;
	public string year;
	public string hour;
	public string minute;
	public string second;
}
