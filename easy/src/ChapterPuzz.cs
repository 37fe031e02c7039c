using UnityEngine;

public class ChapterPuzz : MonoBehaviour {
	
	private GameObject[] Chapter;
	private LablePrint LB;
	
	private int PuzzIndex;
	private bool PuzzChoice;
	private int ChapIndex;
	private bool PuzzRock;
	
	private string XML;
	private string EX;
	private int StageStar;
	
	public int ChapPuzzleNum;
	public UIAtlas PuzzleAtlas;
	public UIAtlas[] ThemeAtlas;
	public UISprite UIPuzzSprite;
	public UISprite PuzzSprite;
	public string[] PuzzTexture;
	public UISprite[] StarTexture;	
		
	void Awake () 
	{
		LB = StaticUIInfor.LB;
	}

	/// <summary>
	/// ChapPuzzleNum picks which of the chapter's 16 stages this tile shows; a null chapter leaves
	/// the tile untouched.
	/// </summary>
	public void SetStart(ChapterInformation ChapInfor)
	{
		if(ChapInfor != null)
		{
			PuzzIndex = 0;
			ChapIndex = ChapInfor.GetChapIndex();
			PuzzRock = ChapInfor.GetStageIMG(ChapPuzzleNum);
			XML = ChapInfor.GetStageXML(ChapPuzzleNum);
			EX = ChapInfor.GetStageInfor(ChapPuzzleNum);
			StageStar = int.Parse (ChapInfor.GetStageStarCount(ChapPuzzleNum));

			if(PuzzRock)
			{
				// 6.25 is 100 divided by the 16 stages in a chapter.
				LB.SetPercentLB(6.25f);
				// Four chapters share one theme atlas, e.g. ChapIndex 6 uses ThemeAtlas[1] and
				// sprite "Puzzle_6_3" for stage 3.
				UIPuzzSprite.atlas = ThemeAtlas[ChapIndex/4];		
				UIPuzzSprite.spriteName = "Puzzle_"+ ChapIndex +"_"+ ChapPuzzleNum;
			}
			else
			{
				UIPuzzSprite.atlas = PuzzleAtlas;
				UIPuzzSprite.spriteName = PuzzTexture[0] + ChapPuzzleNum;
			}
			SetTexture(PuzzIndex, PuzzRock);
			
		}
	}

	/// <summary>
	/// Toggles the tile: the first tap selects it and publishes its stage data, the second
	/// deselects it and sets PuzzleNum back to -1.
	/// </summary>
	public void SetChoice()
	{
		switch(PuzzIndex)
		{
			case 0:
			PuzzIndex = 1;
			StaticUIInfor.WMC.PuzzleChoiceErr ();
			PuzzChoice =true;
			SetPuzzleInfor();
			break;
			
			case 1:
			PuzzIndex = 0;
			PuzzChoice = false;
			StaticChapterInfor.PuzzleNum = -1;
			break;
			
			default:
			break;
		}
		SetTexture(PuzzIndex, PuzzRock);
	}
	
	private void SetTexture(int i, bool flag)
	{
		switch(i)
		{
			case 0:
			LB.SetStageLB ();
			LB.SetChapterStageLB(string.Empty);
			PuzzSprite.spriteName = PuzzTexture[2];
			for(int j = 0; j<3; j++)
			{
				StarTexture[j].spriteName = PuzzTexture[2];
			}
			break;
			
			case 1:
			// The label shows chapter and stage counting from one, so ChapIndex 0 and stage 0 read
			// as 1-1.
			LB.SetStageLB(ChapIndex+1, ChapPuzzleNum+1);
			LB.SetChapterStageLB(EX);
			PuzzSprite.spriteName = PuzzTexture[1]+ChapPuzzleNum;
			// Star sprites fill from the left: StageStar 2 fills stars 0 and 1 and leaves star 2
			// empty.
			for(int j=0; j<3; j++)
			{
				if(j < StageStar)
				{
					StarTexture[j].spriteName = PuzzTexture[3];
				}
				else
				{
					StarTexture[j].spriteName = PuzzTexture[2];
				}
			}
			break;
		}
	}
	
	private void SetPuzzleInfor()
	{
		StaticChapterInfor.StageRock = GetPuzzleRock ();
		StaticChapterInfor.StageXML = GetPuzzleXML ();
		StaticChapterInfor.StageStar = GetPuzzleStar ();
		StaticChapterInfor.PuzzleNum = ChapPuzzleNum;
	}

	public bool GetPuzzleChoice()
	{
		return PuzzChoice;
	}
	public bool GetPuzzleRock ()
	{
		return PuzzRock;
	}
	public string GetPuzzleXML ()
	{
		return XML;
	}
	public int GetPuzzleStar ()
	{
		return StageStar;
	}
	public int GetChapPuzzleNum()
	{
		return ChapPuzzleNum;
	}
}
