/*
 * Shows the daily, weekly and achievement mission lists on a fixed pool of bar widgets, tracks
 * progress and reward claims for each mission, and keeps StaticUIInfor.MissionClearInt, the number
 * of missions that are cleared but not yet claimed, which drives MissionClearIcon. SetMission must
 * run first to read the definitions and WMC from StaticUIInfor, and SetDWMissionInfor and
 * SetAchiMissionInfor must supply the progress arrays before SetMissionIcon, SetStart or any
 * progress call. MissionChack, AchievementChack and ChapterAchiChack add to counters, flag cleared
 * missions or tiers, raise the pending count and unlock achievements by ID. The RewardLife
 * overloads claim a cleared mission, add lives through WMC and lower the pending count. When a
 * list is built, LabelCount is the next free bar slot, and SetMissionBar hides every slot after
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using easy;

public class MissionController : MonoBehaviour 
{
	/// <summary>
	/// Content of the scroll view; SetTapIMG moves it back to the origin on each tab change.
	/// </summary>
	public GameObject		ParentObj;

	private WorldMapController WMC;
	
	//MissionInfor Setting
	private MissionDayWeekInfor[]	DWMission;						//Mission Day, Week Infor
	private MissionAchiInfor[]		AchiMission;					//Mission Achievement Infor
	
	/// <summary>
	/// Day and week progress, matched by index to DWMission; each entry has one count, a cleared
	/// flag and a claimed flag.
	/// </summary>
	private MissionClearInfor[]		MCI;							//Mission Clear Day
	/// <summary>
	/// Achievement progress, matched by index to AchiMission; each group keeps a list of tiers, and
	/// every tier has its own count, cleared flag and claimed flag.
	/// </summary>
	private MissionAchiClearInfor[]	MACI;							//Mission Achievement
	
	/// <summary>
	/// Cached by SetMission; the loops use these instead of the array lengths, so MCI and MACI need
	/// at least as many entries.
	/// </summary>
	private int						DWMCount    = 0;					//Mission Count
	private int						AchiMCount  = 0;
	
	//GUI
	public UISprite[]			Tap;					//Day Week Achi Mission Button
	public UILabel[]			TapName;
	/// <summary>
	/// Fixed pool of list rows; ClearIMG, MissionName, MissionCount, RewardButton and
	/// RewardCSButton use the same slot index as the bar they belong to.
	/// </summary>
	public GameObject[]			MissionBar;				//Mission
	public GameObject[]			ClearIMG;				//Mission Clear IMG
	public UILabel[]			MissionName;
	public UILabel[]			MissionCount;			//Mission Count/MissionClearCount
	public UISprite[]			RewardButton;
	public CallMission[]		RewardCSButton;
	
	/// <summary>
	/// Slot the update methods write into; it rises by one for each mission placed in the list.
	/// </summary>
	private int				LabelCount  = 0;		//Mission List Count
	
	/// <summary>
	/// Progress suffix such as "[2/3]", built by the update methods and added to the name label.
	/// </summary>
	private string			tempName;
	
	//MissionClearIcon
	public GameObject			MissionClearIcon;
	
	//GPGS
	private GPGSAchievements		GPGSAchi;
	
	//MissionInit
	void Awake()
	{
		// Registers this instance in the shared static so other components can call it.
		StaticUIInfor.MSC = this.gameObject.GetComponent<MissionController>();
	}
	
	private void SetLabelCount()
	{
		LabelCount  = 0;
	}
	
	private void SetMissionBar()
	{
		// Example: three missions placed leaves LabelCount at 3, so slots 3 and up are hidden.
		for(int i = LabelCount; i < MissionBar.Length; i++)
		{
			MissionBar[i].SetActive(false);
		}
	}
	
	//Set Mission
	public void SetMission()
	{
		// WMC and both definition arrays must already be in StaticUIInfor when this is called.
		WMC			= StaticUIInfor.WMC;
	
		GPGSAchi	= new GPGSAchievements();
	
		//Mission Day, Week Infor
		DWMission	= StaticUIInfor.DWMission;
		DWMCount	= DWMission.Length;
		
		//Mission Achievement Infor
		AchiMission	= StaticUIInfor.AchiMission;
		AchiMCount	= AchiMission.Length;
		
		SetLabelCount();
	}
	
	//Mission Day, Week,Achievement Setting
	public void SetDWMissionInfor(MissionClearInfor[] mci)			{	MCI		= mci;	}
	public void SetAchiMissionInfor(MissionAchiClearInfor[] maci)	{	MACI	= maci;	}
	
	//Mission Clear Mission Count
	public void SetMissionIcon()
	{
		// Recounted from zero: a mission or tier counts only while it is cleared and its reward is
		// unclaimed.
		StaticUIInfor.MissionClearInt   = 0;
		for(int i = 0; i < DWMCount; i++)
		{
			if(!MCI[i].GetRewardFlag() && MCI[i].GetMissionFlag() == true)
				{	StaticUIInfor.MissionClearInt++;	}
		}
		for(int k = 0; k < AchiMCount; k++)
		{
			// Each tier of an achievement group counts on its own, so one group can add several to
			// the total.
			for(int n = 0; n < MACI[k].GetMissionFlag().Count;n ++)
			{
				if(!MACI[k].GetRewardFlag(n) && MACI[k].GetMissionFlag(n) == true)
					{	StaticUIInfor.MissionClearInt++;	}
			}
		}
		// A positive count shows the icon; this method does not hide it.
		if(StaticUIInfor.MissionClearInt > 0)
				{	MissionClearIcon.SetActive(true);		}
			else if(StaticUIInfor.MissionClearInt < 0)
				{	StaticUIInfor.MissionClearInt = 0;		}
	}
	
	//Set First Mission
	public void SetStart()
	{
		SetToDayMission();	//ToDay Mission List
	}
	
	private void SetTapIMG(int index)
	{
		// Resets the scroll view to its top before the bars are refilled.
		ParentObj.transform.localPosition = new Vector3(0f, 0f, 0f);//ScrollView Start Position
		// Tab 0 is day, 1 is week and 2 is achievement; the chosen tab gets the "TapChoice" sprite
		// at full alpha, and the others are dimmed to 0.8.
		for(int i = 0; i < 3; i++)
		{
			if(index == i)
			{
				Tap[i].spriteName = "TapChoice";
				TapName[i].alpha  = 1f;
			}
			else
			{
				Tap[i].spriteName = "Tap";
				TapName[i].alpha  = 0.8f;
			}
		}
	}
	
	private void SetToDayMission()
	{
		SetLabelCount();
		SetTapIMG(0);
		// Only day missions are placed; the index into DWMission is passed on, while the bar slot
		// comes from LabelCount.
		for(int MissionCount = 0; MissionCount < DWMCount; MissionCount++)
		{
			if(DWMission[MissionCount].GetMissionState() == MissionState.Day)
			{
				MissionBar[LabelCount].SetActive(true);
				DWMissionUpDate(MissionCount);
				
				// The cap keeps LabelCount at or below the pool size, so SetMissionBar's loop
				// stays in range.
				if(LabelCount < MissionBar.Length)
					{	LabelCount++;	}
			}
		}
		
		//Max Mission Count IndexNumber is SetDisable
		SetMissionBar();
	}

	private void SetWeekMission()
	{
		SetLabelCount();
		SetTapIMG(1);
		for(int MissionCount = 0; MissionCount < DWMCount; MissionCount++)
		{
			if(DWMission[MissionCount].GetMissionState() == MissionState.Week)
			{
				MissionBar[LabelCount].SetActive(true);
				DWMissionUpDate(MissionCount);
				
				if(LabelCount < MissionBar.Length)
					{	LabelCount++;	}
			}
		}
		
		//Max Mission Count IndexNumber is SetDisable
		SetMissionBar();
	}

	private void SetAchiMission()
	{
		SetLabelCount();
		SetTapIMG(2);
		for(int MSNum = 0; MSNum < AchiMCount; MSNum++)
		{
			// Walks the group's tiers in order and stops at the first unclaimed one, so each group
			// takes one bar and shows its current tier. Example: tiers 0 and 1 claimed and tier 2
			// open shows tier 2; if every tier is claimed, the last tier is shown as completed.
			for(int CNum = 0; CNum < MACI[MSNum].GetMissionFlag().Count; CNum++)
			{
				MissionBar[LabelCount].SetActive(true);
				if(AchiMissionUpDate(MSNum, CNum))
				{	
					break;
				}
			}
			
			if(LabelCount < MissionBar.Length)
			{	LabelCount++;	}
		}
		
		//Max Mission Count IndexNumber is SetDisable
		SetMissionBar();
	}
	
	public void DWMissionUpDate(int i)
	{
		if(i < MCI.Length && i < DWMission.Length)
		{
			// Current progress over the goal, e.g. 2 of 3 gives "[2/3]".
			tempName = "[" + MCI[i].GetMissionCount() + "/" + DWMission[i].GetMissionCount() + "]";
			SetDWMissionText(LabelCount, DWMission[i].GetMissionName(), tempName);
			MissionCount[LabelCount].text	=	"x" + DWMission[i].GetLife();
			// Gives the slot's CallMission the mission index and the life amount for its claim.
			RewardCSButton[LabelCount].SetRewardLife(i, DWMission[i].GetLife());
			
			// The clear image is hidden first and shown again by SetReward only for a claimed
			// mission; an unclaimed mission shows "RewardButton" when cleared and "IngButton"
			// while in progress.
			ClearIMG[LabelCount].SetActive(false);
			if(!MCI[i].GetRewardFlag())
			{
				if(MCI[i].GetMissionFlag() == true)
					{RewardButton[LabelCount].spriteName	= "RewardButton";				}
				else {	RewardButton[LabelCount].spriteName	= "IngButton";				}
			}else{
				SetReward(LabelCount);
			}
		}
	}
	
	// The same on a given bar slot: the bar whose reward was claimed moves to the next tier.
	public bool AchiMissionUpDate(int slot, int i, int j)
	{
		// Points LabelCount at the given slot so the two-argument overload writes to that bar,
		// then restores it so a list fill in progress keeps its position.
		int bar = LabelCount;
		LabelCount = slot;
		bool result = AchiMissionUpDate(i, j);
		LabelCount = bar;
		return result;
	}

	//MissionUpDate(int, int) = (MissionNumber, MissionIndex);
	public bool AchiMissionUpDate(int i, int j)
	{
		if(i < MACI.Length && i < AchiMission.Length)
		{
			// j picks the tier within group i; the text and life come from that tier.
			tempName = "[" + MACI[i].GetMissionCount(j) + "/" + AchiMission[i].GetMissionCount(j) + "]";
			SetAchiMissionText(LabelCount, j, AchiMission[i].GetMissionName(j), tempName);
			MissionCount[LabelCount].text	=	"x" + AchiMission[i].GetLife(j);
			RewardCSButton[LabelCount].SetRewardLife(i, j, AchiMission[i].GetLife(j));
			
			ClearIMG[LabelCount].SetActive(false);
			if(!MACI[i].GetRewardFlag(j))
			{
				if(MACI[i].GetMissionFlag(j) == true)
					{RewardButton[LabelCount].spriteName	= "RewardButton";				}
				else {	RewardButton[LabelCount].spriteName	= "IngButton";				}
				
				// True tells the caller this tier is still unclaimed and should stay on the bar.
				return true;
			}else if(j + 1 == AchiMission[i].GetListCount())
			{
				SetReward(LabelCount);
			}
		}
		
		return false;
	}
	
	private void SetDWMissionText(int i, string mission, string temp)
	{
		if(i < MissionName.Length)
		{
			// Maps each internal key to its display text, then adds the progress suffix.
			switch(mission)
			{
				//MissionName List
				/*========*/	//Day Mission
				case "GamePlay"		:	MissionName[i].text	= "Gameplay 3 times\n";			break;	//3
				case "GetStar"		:	MissionName[i].text	= "More than 5 Stars\n";		break;	//5
				case "GetPuzzle"	:	MissionName[i].text	= "Find three pieces of puzzle\n";		break;	//3
				case "GameClear"	:	MissionName[i].text	= "Win 3 times\n";				break;	//3
				case "GameFail"		:	MissionName[i].text	= "lose 3 times\n";				break;	//3
				case "SetItemAndClear":	MissionName[i].text	= "Win the game 3 times using an item\n";break;	//3
				
				case "GamePlay50"	:	MissionName[i].text	= "Play 50 times\n";			break;	//50
				case "GetStar25"	:	MissionName[i].text	= "Obtained 25 stars\n";		break;	//25
				case "BossPlay"		:	MissionName[i].text	= "Play Boss stage 3 times\n";	break;	//3
				case "BossClear"	:	MissionName[i].text	= "Win Boss stage\n";			break;	//1
				
				//Week Mission
				case "WeekChack"	:	MissionName[i].text	= "Attend 7 times\n";			break;	//1
				case "IMG"			:	MissionName[i].text	= "Complete 1 puzzle\n";		break;	//1
			}
			MissionName[i].text	+=	temp;			//Count Add
		}
	}
	
	private void SetAchiMissionText(int i, int j, string mission, string temp)
	{
		if(i < MissionName.Length)
		{
			switch(mission)
			{
				//MissionName List
				//Seed Level
				case "VIP1"			:	MissionName[i].text = "Seed Grade level up!(20-> 40)\n" + temp;	break;	//1
				case "VIP2"			:	MissionName[i].text = "Seed Grade level up!(40-> 80)\n" + temp;	break;	//1
				
				//Game Character
				case "GameCharacter1":MissionName[i].text = "Obtain Kobe\n" + temp;				break;	//1
				case "GameCharacter2":MissionName[i].text = "Obtain Concon\n" + temp;			break;	//1
				case "GameCharacter3":MissionName[i].text = "Obtain Kano\n" + temp;				break;	//1
				
				//Chapter Clear
				case "ThemeIMG1"		:	MissionName[i].text = "Obtain 4 pictures of Forest world\n" + temp;	break;	//4
				case "ThemeIMG2"		:	MissionName[i].text = "Obtain 4 pictures of Sand Hill\n" + temp;		break;	//4
				case "ThemeIMG3"		:	MissionName[i].text = "Obtain 4 pictures of Valley of Fire\n" + temp;	break;	//4
				
				//Chapter Boss
				case "ThemeBossOpen1"	:	MissionName[i].text = "Unlock all boss stages in the Forest World\n" + temp;		break;	//1
				case "ThemeBossOpen2"	:	MissionName[i].text = "Unlock all boss stages in the Sand Hill\n" + temp;			break;	//1
				case "ThemeBossOpen3"	:	MissionName[i].text = "Unlock all boss stages in the Valley of Fire\n" + temp;	break;	//1
				
				//Chapter Boss Clear
				case "ThemeBossClear1"	:MissionName[i].text = "Clear all boss stages in the Forest World\n" + temp;	break;	//1
				case "ThemeBossClear2"	:MissionName[i].text = "Clear all boss stages in the Sand Hill\n" + temp;		break;	//1
				case "ThemeBossClear3"	:MissionName[i].text = "Clear all boss stages in the Valley of Fire\n" + temp;	break;	//1

				case "BossOnePointClear":MissionName[i].text = "Clear 1 Boss stage\n" + temp;	break;	//1
			}
			
			// For keys containing "GamePlay" or "TotalStar", the text is built from the tier's
			// goal count instead, e.g. a goal of 100 gives "Play 100 times".
			if(i < AchiMission.Length && j < AchiMission[i].GetMissionCountArr().Count && mission.IndexOf("GamePlay") >= 0)
				MissionName[i].text = "Play " + AchiMission[i].GetMissionCount(j) + " times\n" + temp;
			else if(i < AchiMission.Length && j < AchiMission[i].GetMissionCountArr().Count && mission.IndexOf("TotalStar") >= 0)
				MissionName[i].text = "Obtained upto " + AchiMission[i].GetMissionCount(j) + " stars\n" + temp;
		}
	}
	
	/*============================Mission Reward============================*/
	//Mission Count Add
	public void MissionChack(int MSNum, int count)
	{
		// Forwards to WMC on every call, even after the mission is already flagged.
		GoogleAchi(MSNum);
	
		// Once a mission is flagged as cleared, further counts are ignored.
		if(MSNum < MCI.Length && MCI[MSNum].GetMissionFlag() == false)
		{
			MCI[MSNum].SetMissionCountAdd(count);
			// Example: with a goal of 3, adding 2 and then 1 reaches 3, which flags the mission
			// and adds one pending reward.
			if(MCI[MSNum].GetMissionCount() >= DWMission[MSNum].GetMissionCount())
			{
				MissionClearIcon.SetActive(true);	StaticUIInfor.MissionClearInt++;
				MCI[MSNum].SetMissionFlag(true);
			}
		}
	}

	//Achievement Count Add
	public void AchievementChack(int MSNum, int count)
	{
		if(MSNum < MACI.Length && MSNum < AchiMission.Length)
		{
			// Only the first uncleared tier takes the count, and the loop then stops.
			for(int i = 0; i < MACI[MSNum].GetMissionFlag().Count; i++)
			{
				if(!MACI[MSNum].GetMissionFlag(i))
				{
					MACI[MSNum].SetMissionCountAdd(i, count);
					if(MACI[MSNum].GetMissionCount(i) >= AchiMission[MSNum].GetMissionCount(i))
					{
						MissionClearIcon.SetActive(true);	StaticUIInfor.MissionClearInt++;
						GoogleAchi(MSNum, i);
						// The finished tier's count is added to the next tier, so tiers track a
						// running total. Example: tier 0 ends at 100, and tier 1 gains 100 before
						// its own progress.
						if(i+1 < MACI[MSNum].GetMissionFlag().Count)
						{	MACI[MSNum].SetMissionCountAdd(i+1, MACI[MSNum].GetMissionCount(i));	}
						MACI[MSNum].SetMissionFlag(i, true);
					}
					
					break;
				}
			}
		}
	}
	
	//Chap Achievement Count Add
	public void ChapterAchiChack(int MSNum, int Theme)
	{
		// Theme picks the tier directly, and each call adds exactly 1.
		if(MSNum < MACI.Length && Theme < AchiMission[MSNum].GetMissionCountArr().Count && !MACI[MSNum].GetMissionFlag(Theme))
		{
			MACI[MSNum].SetMissionCountAdd(Theme, 1);
			if(MACI[MSNum].GetMissionCount(Theme) >= AchiMission[MSNum].GetMissionCount(Theme))
			{
				MissionClearIcon.SetActive(true);	StaticUIInfor.MissionClearInt++;
				GoogleAchi(MSNum, Theme);
				MACI[MSNum].SetMissionFlag(Theme, true);
				
				// Clearing a tier of group 5 also calls WMC.SetCharacterAdd with the tier index
				// plus one.
				if(MSNum == 5)
				{
					WMC.SetCharacterAdd(Theme+1);
				}
			}
		}
	}
	
	//Reward Life Add
	public void RewardLife(int i, int num, int life)
	{
		// i is the bar slot and num the mission index; the claimed check stops a second tap from
		// adding lives twice.
		if(num < MCI.Length && !MCI[num].GetRewardFlag() && MCI[num].GetMissionFlag() == true)
		{
			MCI[num].SetRewardFlag(true);
			WMC.LifeAdd(life);
			SetReward(i);
			
			// The pending counter drops by one; the icon is hidden once nothing is left to claim.
			if(--StaticUIInfor.MissionClearInt <= 0)
				{StaticUIInfor.MissionClearInt = 0;	MissionClearIcon.SetActive(false);	}
		}
	}
	
	/// <summary>
	/// Achievement version; it returns true only when a reward was granted.
	/// </summary>
	public bool RewardLife(int i, int num, int j, int life)
	{
		if(num < MACI.Length && !MACI[num].GetRewardFlag(j) && MACI[num].GetMissionFlag(j) == true)
		{
			MACI[num].SetRewardFlag(j, true);
			WMC.LifeAdd(life);
			SetReward(i);
			
			if(--StaticUIInfor.MissionClearInt <= 0)
				{StaticUIInfor.MissionClearInt = 0;	MissionClearIcon.SetActive(false);	}
			
			return true;
		}
		return false;
	}
	
	//Reward Disable
	private void SetReward(int i)
	{
		// Completed state: the finished button sprite plus the clear image.
		RewardButton[i].spriteName	= "ComButton";	//Reward Complete
		ClearIMG[i].SetActive(true);
	}
	
	//Reward Character
	public void RewardChar()
	{
	}
	
	public int GetListCount(int i)
	{
		return AchiMission[i].GetListCount();
	}
	
	/// <summary>
	/// Day and week achievements are handled by WMC.
	/// </summary>
	private void GoogleAchi(int i)
	{
		WMC.GoogleAchi(i);
	}
	
	private void GoogleAchi(int i, int j)
	{
		// Maps each achievement group and tier to an achievement ID; group 3 and tiers not listed
		// unlock nothing, and group 2 uses one ID for every tier.
		switch(i)
		{
			case 0:
				switch(j)
				{
					case 0:	GPGSAchi.UnLockAchievement("Gameplay100");		break;
					case 1:	GPGSAchi.UnLockAchievement("Gameplay200");		break;
					case 2:	GPGSAchi.UnLockAchievement("Gameplay300");		break;
					case 3:	GPGSAchi.UnLockAchievement("Gameplay400");		break;
					case 4:	GPGSAchi.UnLockAchievement("Gameplay500");		break;
				}
				break;
			case 1:
				switch(j)
				{
					case 0:	GPGSAchi.UnLockAchievement("Star120");			break;
					case 1:	GPGSAchi.UnLockAchievement("Star240");			break;
					case 2:	GPGSAchi.UnLockAchievement("Star360");			break;
				}
				break;
			case 2:
					GPGSAchi.UnLockAchievement("Levelupseedgrade");
				break;
			case 4:
					GPGSAchi.UnLockAchievement("Clear1Bossstage");
				break;
			case 5:
				switch(j)
				{
					case 0: GPGSAchi.UnLockAchievement("4picturesForestworld");		break;
					case 1: GPGSAchi.UnLockAchievement("4picturesSandHill");			break;
					case 2: GPGSAchi.UnLockAchievement("4picturesValleyofFire");	break;
				}
				break;
			case 6:
				switch(j)
				{
					case 0: GPGSAchi.UnLockAchievement("UnlockForestworld");		break;
					case 1: GPGSAchi.UnLockAchievement("UnlockSandHill");			break;
					case 2: GPGSAchi.UnLockAchievement("UnlockValleyofFire");		break;
				}
				break;
			case 7:
				switch(j)
				{
					case 0: GPGSAchi.UnLockAchievement("ClearbossForestworld");		break;
					case 1: GPGSAchi.UnLockAchievement("ClearbossSandHill");			break;
					case 2: GPGSAchi.UnLockAchievement("ClearbossValleyofFire");		break;
				}
				break;
		}
	}
	
	public void CallGoogle(string call, int i)
	{
		switch(call)
		{
			case "GoogleReview":
				// Opens the popup only when the first group's tier 0 count equals i + 10 and is at
				// most 50, e.g. i = 5 fires at a count of 15.
				if(MACI[0].GetMissionCount(0) <= 50 && MACI[0].GetMissionCount(0) == i+10)
					{	WMC.TBPopUp("GoogleReview");	}
				break;
		}
	}
}
