using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// World-map scripts and data reached from any script; each controller registers itself in its
/// Awake, and the loaders fill the data arrays.
/// </summary>
public static class StaticUIInfor {

	public static PopUpOnOff UI;
	public static WorldMapController WMC;
	public static LablePrint LB;
	public static LadderController LC;
	public static CameraController WCC;
	public static MissionController MSC;
	public static AdviceController ADC;
	public static UpDateChapter UDC;
	public static UpDateUser UC;
	public static TimeReSet TRS;
	public static CharacterController CC;
	public static CharacterMove CRM;
	public static CameraMove CM;
	public static MapLoad ML;
	public static CharacterInfor[] Character;
	public static MissionAchiInfor[] AchiMission;
	public static MissionDayWeekInfor[] DWMission;
	public static CouponInfor[] CPInfor;
	public static bool[] InGameDWMission;
	public static bool[] InGameAchiMission;
	public static List<int> DayMissionList;
	public static List<int> WeekMissionList;
	// Missions cleared and not yet claimed; the mission icon shows while it is above 0.
	public static int MissionClearInt;
	// Set by UnityAdsHelper when an ad was watched to its end.
	public static bool UAHFlag;
}
