using UnityEngine;

public class ChapterInformation : MonoBehaviour {

	public UISprite mySprite;
	public UILabel myLable;
	public ChapterInformation myCI;
	public int ChapIndex;
	
	private WorldMapController WMC;
	private bool ChapOnOffFlag;
	private string ChapterName;
	private int ChapterStartCount;
	private bool[] StageOnOff;
	private string[] StageXmlName;
	private string[] StageEx;
	private string[] StageStarCount;
	private int ChapCount;
	private Color TextColor;
	public GameObject BossRock;
	public TapJoyManager tapjoymanager;

	/// <summary>
	/// Sixteen stages per chapter; every per-stage setter and getter indexes these arrays, so the
	/// index must be 0 to 15.
	/// </summary>
	void Awake()
	{
		StageOnOff = new bool[16];
		StageXmlName = new string[16];
		StageEx = new string[16];
		StageStarCount = new string[16];
	
		TextColor = myLable.color;
	}

	void Start()
	{
		WMC = StaticUIInfor.WMC;
	}
	public void SetChapOnOff(bool flag)
	{
		if(flag)
		{
			ChapOnOffFlag = true;
			mySprite.spriteName = "ChapIcon";
			myLable.color = TextColor;
		}
		else
		{
			ChapOnOffFlag = false;
			mySprite.spriteName = "ChapIconF";
			myLable.color = Color.black;
		}
	}
	/// <summary>
	/// Any text other than "On" or "Off" leaves the current state and sprite unchanged.
	/// </summary>
	public void SetChapOnOff(string onff)
	{
		if(onff == "On")
		{
			ChapOnOffFlag = true;
			mySprite.spriteName = "ChapIcon";
			myLable.color = TextColor;
		}
		else if(onff == "Off")
		{
			ChapOnOffFlag = false;
			mySprite.spriteName = "ChapIconF";
			myLable.color = Color.black;
		}
	}

	public void SetChapterName(string name)
	{
		ChapterName = name;
	}
	public void SetChapterStartCount(int star)
	{
		ChapterStartCount = star;
		SetBossRock();
	}

	public void SetStageXmlName(int j, string xml)
	{
		StageXmlName[j] = xml;
	}
	public void SetStageEx(int j, string ex)
	{
		StageEx[j] = ex;
	}
	public void SetStageStarCount(int j, int star)
	{
		// Stored as text; ChapterPuzz parses it back with int.Parse, so an unset entry (null)
		// would throw there.
		StageStarCount[j] = star.ToString();
	}
	
	public void SetStageOnOff(int j, string onff)
	{
		if(onff == "On")
		{
			StageOnOff[j] = true;
		}
		else if(onff == "Off")
		{
			StageOnOff[j] = false;
		}
	}
	public void SetBossRock()
	{		
		// Only the chapter currently chosen in StaticChapterInfor.ChapterIndex shows or hides its
		// rock; the rock is hidden at 25 stars or more.
		if(StaticChapterInfor.ChapterIndex == ChapIndex)
		{
			if(ChapterStartCount < 25)
			{
				BossRock.SetActive(true);
			}
			else if(ChapterStartCount >= 25)
			{
				BossRock.SetActive(false);
			}
		}
	}

	public bool GetChapOnOffFlag()
	{
		return ChapOnOffFlag;
	}

	public int GetChapIndex()
	{
		return ChapIndex;
	}
	public string GetChapName()
	{
		return ChapterName;
	}
	public int GetStarCount()
	{
		return ChapterStartCount;
	}
	public bool GetStageIMG(int i)
	{
		return StageOnOff[i];
	}
	public string GetStageXML(int i)
	{
		return StageXmlName[i];
	}
	public string GetStageInfor(int i)
	{
		return StageEx[i];
	}
	public string GetStageStarCount(int i)
	{
		return StageStarCount[i];
	}

	/// <summary>
	/// The popup opens only for an unlocked chapter, but currency is spent on every tap, locked or
	/// not.
	/// </summary>
	public void SetPuzzle()
	{
		if(ChapOnOffFlag)
		{
			StaticChapterInfor.ChapterIndex = ChapIndex;
			WMC.SetChapterPopUp(myCI);
			SetBossRock();
		}
		tapjoymanager.TapJoySpenDCurrency();
	}
}
