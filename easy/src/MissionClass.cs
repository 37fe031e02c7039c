/*
 * Holds mission and achievement records and per-theme map flags as plain value structs with getter
 * and setter methods. MissionAchiInfor keeps several missions in parallel lists that share one
 * index. MissionDayWeekInfor keeps one mission plus its Day or Week state. ThemeFlag keeps three
 * four-slot flag arrays. The lists and arrays are reference types, so copies of a struct share
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mission, Achievement에 대한 정보를 구축해 놓은 곳 
/// 이곳을 통해 관리
/// </summary>
public struct MissionAchiInfor
{
	/// <summary>
	/// MissionName, MissionCount and Life are parallel lists: entry i of each describes the same
	/// mission, so appends should go to all three together.
	/// </summary>
	int MissionNum;
	List<string> MissionName;
	List<int> MissionCount;
	List<int> Life;

	/// <summary>
	/// The argument is ignored; calling this constructor matters because default(MissionAchiInfor)
	/// leaves all three lists null.
	/// </summary>
	public MissionAchiInfor(int i)
	{
		MissionNum = 0;
		MissionName = new List<string> ();
		MissionCount = new List<int> ();
		Life = new List<int> ();
	}

	//전체적으로 데이터를 만드는 부분
	public void SetMissionNum(int i)
	{
		MissionNum = i;
	}
	public void SetMissionCount(int num)
	{
		MissionCount.Add (num);
	}
	public void SetLife(int num)
	{
		Life.Add (num);
	}
	public void SetMissionName(string flag)
	{
		MissionName.Add (flag);
	}

	/// <summary>
	/// Overwrites an existing entry; an index at or beyond the list's count throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void SetMissionName(int i, string name)
	{
		MissionName [i] = name;
	}
	public void SetMissionCount(int i, int num)
	{
		MissionCount[i] = num;
	}
	public void SetLife(int i, int num)
	{
		Life[i] = num;
	}

	/// <summary>
	/// Replaces the list reference, so later changes the caller makes to arr show up here too.
	/// </summary>
	public void SetMissionNameArr(List <string> arr)
	{
		MissionName = arr;
	}
	public void SetMissionCountArr(List <int> arr)
	{
		MissionCount = arr;
	}
	public void SetLifeArr(List <int> arr)
	{
		Life = arr;
	}

	public int GetMissionNum()
	{
		return MissionNum;
	}
	public int GetMissionCount(int i)
	{
		return MissionCount[i];
	}
	public int GetLife(int i)
	{
		return Life [i];
	}
	public string GetMissionName(int i)
	{
		return MissionName [i];
	}
	public List <string>  GetMissionNameArr()
	{
		return MissionName;
	}
	public List <int>  GetMissionCountArr()
	{
		return MissionCount;
	}
	public List <int>  GetLifeArr()
	{
		return Life;
	}

	/// <summary>
	/// Counts only MissionName, assuming the other two lists have the same length.
	/// </summary>
	public int GetListCount()
	{
		return MissionName.Count;
	}

}

public struct MissionDayWeekInfor
{
	int MissionNum;
	string MissionName;
	int MissionCount;
	int Life;

	MissionState MSS;
	
	//전체적으로 데이터를 만드는 부분
	public void SetMissionNum(int i)
	{
		MissionNum = i;
	}
	public void SetMissionCount(int num)
	{
		MissionCount = num;
	}
	public void SetLife(int num)
	{
		Life = num;
	}
	public void SetMissionName(string flag)
	{
		MissionName = flag;
	}
	/// <summary>
	/// Any string other than "Day" or "Week" leaves MSS unchanged.
	/// </summary>
	public void SetMissionState(string flag)
	{
		switch(flag)
		{
		case "Day":
			MSS = MissionState.Day;
			break;
		case "Week":
			MSS = MissionState.Week;
			break;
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
	public int GetLife()
	{
		return Life;
	}
	public string GetMissionName()
	{
		return MissionName;
	}
	public MissionState GetMissionState()
	{
		return MSS;
	}

	static Dictionary<string, int> ir = new Dictionary<string, int>(){
	};
}

//테마에서 가지고 있어야 하는 정보를 구조체화 해서 가지고 있는 곳
public struct ThemeFlag
{
	bool[] IMGFlag; //해당 맵의 이미지 획득여부
	bool[] BossOpenFlag;//해당 맵의 보스 해금여부
	bool[] BossClearFlag;//해당 맵 보스를 클리어 했는가의 여부

	/// <summary>
	/// The argument is ignored; each array gets four slots, so valid map indexes are 0 to 3, while
	/// a default ThemeFlag has null arrays.
	/// </summary>
	public ThemeFlag(int i)
	{
		IMGFlag = new bool[4];
		BossOpenFlag = new bool[4];
		BossClearFlag = new bool[4];
	}
	public bool GetIMGFlag(int i)
	{
		return IMGFlag [i];
	}
	public bool GetBossOpenFlag(int i)
	{
		return BossOpenFlag[i];
	}
	public bool GetBossClearFlag(int i)
	{
		return BossClearFlag [i];
	}
	public void SetIMGFlag(int i, bool flag)
	{
		IMGFlag[i] = flag;
	}
	public void SetBossOpenFlag(int i, bool flag)
	{
		BossOpenFlag [i] = flag;
	}
	public void SetBossClearFlag(int i, bool flag)
	{
		BossClearFlag [i] = flag;
	}
}
