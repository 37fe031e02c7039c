/// <summary>
/// Runtime chapter record; Stage entries start null until something assigns them.
/// </summary>
public class ChapterVariableClass 
{
	public string ChapterName = string.Empty;
	public StageVariableClass[] Stage = new StageVariableClass[16];
}
public class StageVariableClass
{
	public string StageXmlName = string.Empty;
	public string StageEx =string.Empty;
	public int StageStarCount;
}
