using UnityEngine;

/// <summary>
/// The chosen chapter and stage passed on to play; -1 means nothing is chosen.
/// </summary>
public static class StaticChapterInfor {

	public static int ChapterIndex = -1;
	public static int PuzzleNum = -1;
	public static ChapterVariableClass[] Chapter;
	public static string ChapterName;
	public static int StageStar;
	public static bool StageRock;
	public static string StageInfor;
	public static string StageXML;
	public static bool Clear;
	public static string WMView;
}
