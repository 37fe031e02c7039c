/*
 * Holds player progress records as value types: a chapter's clear state with per-stage flags, the
 * progress of one mission or a list of missions, and a set of win, loss, item, boss and attendance
 * counters. Flags read from text arrive as the strings "True" and "False", and the string
 * overloads turn them into bools. Any other text leaves a chapter's boss flag unchanged and turns
 * a mission flag into false. Each struct holds its array or lists by reference, so a copy of the
 * struct shares them with the original, while its number and bool fields are copied.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * ChapterClear
 * MissionClear
*/

public struct ChapterClearInfor
{
	string ChapClearFlag;		//Chap 전체 진행도 (Page 해금)
	int ChapStarCount;

	string[] StageClearFlag;	//Stage 진행여부
	
	bool BossRock;				//마지막 스테이지 진행 (보스 해금여부)

	/// <summary>
	/// Creates a chapter with i stages. Every stage is marked "Off", the chapter flag is "Off",
	/// stars are zero and the boss flag is false. A negative i makes the array creation throw.
	/// </summary>
	public ChapterClearInfor(int i)
	{
		ChapClearFlag = "Off";
		ChapStarCount = 0;
		StageClearFlag = new string[i];
		BossRock = false;

		SetChapterClearInfor(i);
	}

	/// <summary>
	/// Resets the first index stage flags to "Off". An index larger than the array length throws
	/// IndexOutOfRangeException: for example, 5 on a 3-stage chapter resets stages 0 to 2 and then
	/// fails at i = 3.
	/// </summary>
	public void SetChapterClearInfor(int index)
	{
		for(int i = 0; i < index; i++)
		{
			StageClearFlag[i] = "Off";
		}
	}

	//GetInfor
	public string GetChapClearFlag()
	{
		return ChapClearFlag;
	}

	public int GetChapStarCount()
	{
		return ChapStarCount;
	}

	/// <summary>
	/// Returns the stored array itself, so writes through it change this chapter's stage flags.
	/// </summary>
	public string[] GetStageArr()
	{
		return StageClearFlag;
	}

	public string GetStageClearFlag(int j)
	{
		return StageClearFlag[j];
	}

	public bool GetBossRock()
	{
		return BossRock;
	}

	//SetInfor
	public void SetChapClearFlag(string flag)
	{
		ChapClearFlag = flag;
	}
	
	public void SetChapStarCount(int i)
	{
		ChapStarCount = i;
	}

	public void SetStageClearFlag(int j, string flag)
	{
		StageClearFlag[j] = flag;
	}

	public void SetBossRock(bool flag)
	{
		BossRock = flag;
	}

	/// <summary>
	/// Only "True" and "False", with exactly that casing, change BossRock; any other string keeps
	/// the current value.
	/// </summary>
	public void SetBossRock(string flag)
	{
		switch(flag)
		{
			case "True":
				BossRock = true;
				break;

			case "False":
				BossRock = false;
				break;
		}
	}
}

/*
 * 스테이지마다 해당 Mission 판단
 * 미션의 수치 판단 + 미션의 달성 여부 (bool) 판단
 * 
*/
/*
 
	1. MissionNum		- 미션번호
	2. MissionCount		- 미션조건 달성 수치 (n번 이상 처리하였는가 등...)
	3. MissionFlag		- 미션완료설정
	4. RewardFlag		- 보상했는지 확인 (과거에 보상받았는지 판단)
*/
public struct MissionClearInfor
{
	int MissionNum;
	
	int MissionCount;
	bool MissionFlag;
	bool RewardFlag;

	public void SetMissionNum(int i)
	{
		MissionNum = i;
	}

	public void SetMissionCount(int i)
	{
		MissionCount = i;
	}

	/// <summary>
	/// Adds num to the stored count, so 3 plus 2 gives 5; a negative num lowers it.
	/// </summary>
	public void SetMissionCountAdd(int num)
	{
		MissionCount += num;
	}

	public void SetMissionFlag(bool flag)
	{
		MissionFlag = flag;
	}

	public void SetMissionFlag(string flag)
	{
		MissionFlag = SetFlag(flag);
	}

	public void SetRewardFlag(bool flag)
	{
		RewardFlag = flag;
	}

	public void SetRewardFlag(string flag)
	{
		RewardFlag = SetFlag(flag);
	}

	/// <summary>
	/// Only "True" yields true; "False", null and any other text all yield false.
	/// </summary>
	private bool SetFlag(string flag)
	{
		switch(flag)
		{
			case "True":
				return true;

			case "False":
				return false;

			default:
				return false;
		}
	}
	
	public int GetMissionNum()
	{
		return MissionNum;
	}
	
	public int GetMissionCount()
	{
		return MissionCount;
	}

	public bool GetMissionFlag()
	{
		return MissionFlag;
	}
	
	public bool GetRewardFlag()
	{
		return RewardFlag;
	}
}

/// <summary>
/// Keeps parallel lists of counts, mission flags and reward flags that share one index per mission.
/// The lists are created only in the constructor, so the constructor must be used.
/// </summary>
public struct MissionAchiClearInfor
{
	int MissionNum;

	List<int> MissionCount;
	List<bool> MissionFlag;
	List<bool> RewardFlag;

	public MissionAchiClearInfor(int i)
	{
		MissionNum = 0;

		MissionCount = new List<int>();
		MissionFlag = new List<bool>();
		RewardFlag = new List<bool>();
	}

	public void SetMissionNum(int i)
	{
		MissionNum = i;
	}
	
	/// <summary>
	/// Appends rather than sets: each call adds a new entry at the end, and later index-based calls
	/// address that entry.
	/// </summary>
	public void SetMissionCount(int i)
	{
		MissionCount.Add(i);
	}
	
	/// <summary>
	/// Changes an existing entry. i must be below the list's Count, or List&lt;T&gt; throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void SetMissionCountAdd(int i, int num)
	{
		MissionCount[i] += num;
	}
	
	public void SetMissionFlag(int i, bool flag)
	{
		MissionFlag[i] = flag;
	}
	
	/// <summary>
	/// Appends a parsed flag, so entries are built in load order; the overload that takes an index
	/// overwrites an entry instead.
	/// </summary>
	public void SetMissionFlag(string flag)
	{
		MissionFlag.Add(SetFlag(flag));
	}
	
	public void SetRewardFlag(int i, bool flag)
	{
		RewardFlag[i] = flag;
	}
	
	public void SetRewardFlag(string flag)
	{
		RewardFlag.Add(SetFlag(flag));
	}

	//XML to Bool
	private bool SetFlag(string flag)
	{
		switch(flag)
		{
			case "True":
				return true;
			
			case "False":
				return false;
			
			default:
				return false;
		}
	}

	public int GetMissionNum()
	{
		return MissionNum;
	}
	
	public int GetMissionCount(int i)
	{
		return MissionCount[i];
	}
	
	public bool GetMissionFlag(int i)
	{
		return MissionFlag[i];
	}
	
	public bool GetRewardFlag(int i)
	{
		return RewardFlag[i];
	}

	/// <summary>
	/// Returns the list itself, not a copy, so callers see and can change this struct's entries.
	/// </summary>
	public List<int> GetMissionCount()
	{
		return MissionCount;
	}
	
	public List<bool> GetMissionFlag()
	{
		return MissionFlag;
	}
	
	public List<bool> GetRewardFlag()
	{
		return RewardFlag;
	}
}

/// <summary>
/// Plain counters: each Set overwrites a value, for example when restoring it, and each Add raises
/// it by one.
/// </summary>
public struct GoogleAchi
{
	//my Log
	int GoogleWin;
	int GoogleLoss;
	int GoogleWinItem;
	int GoogleBossWin;
	int GoogleAttend;

	#region Google_Achivement_Counting
	public void SetGoogleWin(int i)
	{
		//Win Count
		GoogleWin = i;
	}

	public void AddGoogleWin()
	{
		GoogleWin++;
	}

	public int GetGoogleWin()
	{
		return GoogleWin;
	}

	public void SetGoogleLoss(int i)
	{
		//Loss Count
		GoogleLoss = i;
	}
	
	public void AddGoogleLoss()
	{
		GoogleLoss++;
	}

	public int GetGoogleLoss()
	{
		return GoogleLoss;
	}

	public void SetGoogleWinItem(int i)
	{
		//Winning item Count
		GoogleWinItem = i;
	}
	
	public void AddGoogleWinItem()
	{
		GoogleWinItem++;
	}
	
	public int GetGoogleWinItem()
	{
		return GoogleWinItem;
	}

	public void SetGoogleBossWin(int i)
	{
		//Boss Win Count
		GoogleBossWin = i;
	}
	
	public void AddGoogleBossWin()
	{
		GoogleBossWin++;
	}
	
	public int GetGoogleBossWin()
	{
		return GoogleBossWin;
	}

	public void SetGoogleAttend(int i)
	{
		//Attend Rate
		GoogleAttend = i;
	}
	
	public void AddGoogleAttend()
	{
		GoogleAttend++;
	}
	
	public int GetGoogleAttend()
	{
		return GoogleAttend;
	}
	#endregion
}
