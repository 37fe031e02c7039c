/*
 * Holds the user's saved state in fields. LoadXML fills them from the file, using the defaults
 * below wherever a node is missing, and then hands them to the time, mission and chapter
 * controllers. xmlSave writes every field back as a fresh document, storing each value as the
 * encrypted text of its ToString; Get decrypts and the typed getters parse. The setters change
 * only memory, so a change persists only when something calls xmlSave (SetStageResult does).
 * LoadXML needs StaticUIInfor's TRS, MSC, UDC, DWMission and AchiMission set beforehand, and WMC
 * when a stage result is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System;
using easy;

/// <summary>
/// The user's save: lives, timers, flags, owned characters, chapter progress and mission state,
/// kept encrypted in User.xml under Application.persistentDataPath. LoadXML also starts the parts
/// that depend on it: the elapsed time in TimeReSet, the chapter panels, the missions and the
/// result of the stage just played.
/// </summary>
public class UpDateUser : MonoBehaviour
{
	/// <summary>
	/// Life and LifeMax given when the save has no such node, as on a first run.
	/// </summary>
	private const int NewLife = 10;
	private const int NewLifeMax = 30;
	// Stars that open a chapter's boss stage; the boss is stage 15.
	private const int BossStar = 25;
	/// <summary>
	/// Stages are numbered 0 to 15, so every chapter keeps 16 stage flags.
	/// </summary>
	private const int BossStage = 15;

	/// <summary>
	/// The last document read or written; null when no file exists, which makes every Get return
	/// its default.
	/// </summary>
	private XmlDocument Doc;
	private int Life, LifeMax, AloneSecond, AdSecond, AdCount, GoogleReviewInt, LastPick;
	private int Year, Month, Day, Hour, Minute, Second;
	// The hour and second of the previous save, that GetHour and GetSecond give.
	private int SavedHour, SavedSecond;
	private bool IncentiveAdFlag, Ladderflag, CouponGetFlag, GoogleReviewFlag, Tutorialflag, Leftieflag;
	private float BGMVolume, BGMSound;
	private string Class;
	private List<int> CharKind;
	private List<string> UsedCoupon;
	/// <summary>
	/// One entry per chapter, sized by the chapCount passed to LoadXML.
	/// </summary>
	private ChapterClearInfor[] Chapter;
	private MissionClearInfor[] MCI;
	private MissionAchiClearInfor[] MACI;
	private GoogleAchi Achi;

	void Awake()
	{
		// Registers this component so other scripts reach the save through StaticUIInfor.UC.
		StaticUIInfor.UC = this.gameObject.GetComponent<UpDateUser>();
		BGMManager.Instance.SetScript();
	}

	private string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, "User.xml");
	}

	/// <summary>
	/// Reads the save, or makes a new user when there is none. Returns false when the file cannot
	/// be read.
	/// </summary>
	public bool LoadXML(int chapCount)
	{
		try
		{
			// Cleared first so that, with no file, no earlier document answers Get.
			Doc = null;
			if (File.Exists(FilePath()))
			{
				Doc = new XmlDocument();
				// With no resolver, external entities or DTDs named in the file are not fetched.
				Doc.XmlResolver = null;
				Doc.Load(FilePath());
			}
			// Any throw while reading values lands in the catch, such as int.Parse of a value that
			// failed to decrypt. The controllers below are then never updated.
			SetUser(chapCount);
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			return false;
		}

		// Hands TimeReSet the time of the save just read, before SetStageResult can save and move
		// the stored time to now.
		SetElapsed();
		MissionController MSC = StaticUIInfor.MSC;
		MSC.SetDWMissionInfor(MCI);
		MSC.SetAchiMissionInfor(MACI);
		// Runs after the missions are set, since it counts into them, and before the panels are
		// filled, so a clear made just now already shows as open.
		SetStageResult();
		UpDateChapter UDC = StaticUIInfor.UDC;
		for (int i = 0; i < Chapter.Length; i++)
		{
			UDC.SetChapOnOff(i, Chapter[i].GetChapClearFlag());
			UDC.SetChapterStartCount(i, Chapter[i].GetChapStarCount());
			for (int j = 0; j < Chapter[i].GetStageArr().Length; j++)
			{
				UDC.SetStageOnOff(i, j, Chapter[i].GetStageClearFlag(j));
			}
		}

		MSC.SetMissionIcon();
		return true;
	}

	private void SetUser(int chapCount)
	{
		DateTime now = DateTime.Now;
		// Each missing date part falls back to the current clock.
		Year = GetInt("Year", now.Year);
		Month = GetInt("Month", now.Month);
		Day = GetInt("Day", now.Day);
		Hour = GetInt("Hour", now.Hour);
		Minute = GetInt("Minute", now.Minute);
		Second = GetInt("Second", now.Second);
		Life = GetInt("Life", NewLife);
		LifeMax = GetInt("LifeMax", NewLifeMax);
		AloneSecond = GetInt("AloneSecond", 300);
		AdSecond = GetInt("AdSecond", 0);
		AdCount = GetInt("AdCount", 0);
		// GetBool compares the stored text with "True". A value that fails to decrypt therefore
		// reads as false whatever the default.
		IncentiveAdFlag = GetBool("IncentiveAdFlag", true);
		Ladderflag = GetBool("Ladderflag", true);
		CouponGetFlag = GetBool("CouponGetFlag", true);
		GoogleReviewFlag = GetBool("GoogleReviewFlag", false);
		GoogleReviewInt = GetInt("GoogleReviewInt", 0);
		Tutorialflag = GetBool("Tutorialflag", false);
		Leftieflag = GetBool("Leftieflag", false);
		LastPick = GetInt("LastPick", 0);
		Class = Get("Class", "Normal");
		BGMVolume = GetFloat("BGMVolume", 0.5f);
		BGMSound = GetFloat("BGMSound", 0.5f);
		CharKind = new List<int>();
		// One Char element per owned character. A value that is not a number throws and fails the
		// whole load.
		foreach (string c in GetList("CharKind/Char"))
		{
			CharKind.Add(int.Parse(c));
		}
		// An empty list gets character 0, so after loading the user owns at least one.
		if (CharKind.Count == 0)
		{
			CharKind.Add(0);
		}
		// Codes this user already redeemed, which SetCouponInfor checks.
		UsedCoupon = GetList("UsedCoupon/Num");

		Chapter = new ChapterClearInfor[chapCount];
		for (int i = 0; i < chapCount; i++)
		{
			string node = "Chapter_" + i + "/";
			// Sized BossStage + 1 = 16, so stage indexes 0 to 15 fit.
			Chapter[i] = new ChapterClearInfor(BossStage + 1);
			// The first chapter is open from the start.
			Chapter[i].SetChapClearFlag(Get(node + "ChapOnOff", i == 0 ? "On" : "Off"));
			Chapter[i].SetChapStarCount(GetInt(node + "ChapStarCount", 0));
			Chapter[i].SetBossRock(Get(node + "BossRock", "False"));
			// Inclusive bound: Stage_0 to Stage_15, 16 nodes per chapter.
			for (int j = 0; j <= BossStage; j++)
			{
				Chapter[i].SetStageClearFlag(j, Get(node + "Stage_" + j, "Off"));
			}
		}

		// Each saved record belongs to the mission at the same index in StaticUIInfor.DWMission.
		// Reordering that array moves saved progress onto other missions.
		MissionDayWeekInfor[] dw = StaticUIInfor.DWMission;
		MCI = new MissionClearInfor[dw.Length];
		for (int i = 0; i < dw.Length; i++)
		{
			string node = "DWMission_" + i + "/";
			MCI[i].SetMissionNum(dw[i].GetMissionNum());
			MCI[i].SetMissionCount(GetInt(node + "MissionCount", 0));
			MCI[i].SetMissionFlag(Get(node + "MissionFlag", "False"));
			MCI[i].SetRewardFlag(Get(node + "RewardFlag", "False"));
		}

		MissionAchiInfor[] achi = StaticUIInfor.AchiMission;
		MACI = new MissionAchiClearInfor[achi.Length];
		// One Tier_j node per entry in the achievement's count list; the node names follow i and
		// j.
		for (int i = 0; i < achi.Length; i++)
		{
			MACI[i] = new MissionAchiClearInfor(0);
			MACI[i].SetMissionNum(achi[i].GetMissionNum());
			for (int j = 0; j < achi[i].GetMissionCountArr().Count; j++)
			{
				string node = "AchiMission_" + i + "/Tier_" + j + "/";
				MACI[i].SetMissionCount(GetInt(node + "MissionCount", 0));
				MACI[i].SetMissionFlag(Get(node + "MissionFlag", "False"));
				MACI[i].SetRewardFlag(Get(node + "RewardFlag", "False"));
			}
		}

		Achi = new GoogleAchi();
		Achi.SetGoogleWin(GetInt("GoogleAchi/Win", 0));
		Achi.SetGoogleLoss(GetInt("GoogleAchi/Loss", 0));
		Achi.SetGoogleWinItem(GetInt("GoogleAchi/WinItem", 0));
		Achi.SetGoogleBossWin(GetInt("GoogleAchi/BossWin", 0));
		Achi.SetGoogleAttend(GetInt("GoogleAchi/Attend", 0));
	}

	/// <summary>
	/// A clear of the stage just played opens its tile and adds its stars once; enough stars open
	/// the boss stage, and a boss clear opens the next chapter. The missions count each of these;
	/// WorldMapController shows the popups that the flags ask for.
	/// </summary>
	private void SetStageResult()
	{
		int chap = StaticChapterInfor.ChapterIndex;
		int stage = StaticChapterInfor.PuzzleNum;
		// Nothing is recorded unless a clear is pending and both indexes are in range.
		if (!StaticChapterInfor.Clear || chap < 0 || chap >= Chapter.Length || stage < 0 || stage > BossStage)
		{
			return;
		}
		// Cleared before recording, so a second LoadXML does not apply the same clear again.
		StaticChapterInfor.Clear = false;
		WorldMapController WMC = StaticUIInfor.WMC;
		MissionController MSC = StaticUIInfor.MSC;
		// Four chapters share a theme, as LoadGame counts them.
		int theme = chap / 4;
		MSC.MissionChack(3, 1);
		// Only a first clear adds stars. For example, a chapter at 20 stars cleared for the first
		// time with 3 goes to 23, and a replay of that stage leaves it at 23.
		if (Chapter[chap].GetStageClearFlag(stage) != "On")
		{
			Chapter[chap].SetStageClearFlag(stage, "On");
			Chapter[chap].SetChapStarCount(Chapter[chap].GetChapStarCount() + StaticChapterInfor.StageStar);
			MSC.MissionChack(1, StaticChapterInfor.StageStar);
			MSC.MissionChack(7, StaticChapterInfor.StageStar);
			MSC.AchievementChack(1, StaticChapterInfor.StageStar);
			// A first clear finds a puzzle piece; the sixteenth completes the chapter's picture.
			MSC.MissionChack(2, 1);
			// True once all 16 flags, the boss stage's included, are On.
			if (Array.TrueForAll(Chapter[chap].GetStageArr(), flag => flag == "On"))
			{
				MSC.MissionChack(11, 1);
				MSC.ChapterAchiChack(5, theme);
			}
		}
		// A boss clear, first or repeated, opens the next chapter. The last chapter has no next,
		// so only the popup flag is raised.
		if (stage == BossStage)
		{
			MSC.MissionChack(9, 1);
			MSC.ChapterAchiChack(7, theme);
			WMC.BossClaer(true);
			if (chap + 1 < Chapter.Length)
			{
				Chapter[chap + 1].SetChapClearFlag("On");
				WMC.NextChapter(true);
			}
		}
		else
		{
			WMC.StageClear(true);
		}
		// Checked after the stars are added: 23 + 3 = 26 reaches 25 and opens the boss on this
		// clear. BossRock then stays true, so this fires once per chapter.
		if (!Chapter[chap].GetBossRock() && Chapter[chap].GetChapStarCount() >= BossStar)
		{
			Chapter[chap].SetBossRock(true);
			WMC.BossRockClaer(true);
			MSC.ChapterAchiChack(6, theme);
		}
		// Saved at once, so the result is on disk even if no later save happens.
		xmlSave();
	}

	/// <summary>
	/// The time since the previous save (the one read from the file, or the pause's), unit by
	/// unit, as TimeReSet expects; GetHour and GetSecond then give that save's hour and second.
	/// </summary>
	private void SetElapsed()
	{
		TimeReSet TRS = StaticUIInfor.TRS;
		TRS.SetTime();
		TRS.SetMonth(Year);
		TRS.SetDay(Month);
		TRS.SetHour(Day);
		TRS.SetMinute(Hour);
		TRS.SetSecond(Minute);
		// Kept apart because SetNowTime overwrites Hour and Second on the next save.
		SavedHour = Hour;
		SavedSecond = Second;
	}

	public void xmlSave()
	{
		// SetElapsed runs before SetNowTime, so TimeReSet gets the time since the previous save
		// and the fields then move to now.
		SetElapsed();
		SetNowTime();
		// Built from scratch each time, so anything not written below is dropped from the file.
		XmlDocument XmlDoc = new XmlDocument();
		XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		XmlNode root = XmlDoc.CreateNode(XmlNodeType.Element, "User", string.Empty);
		XmlDoc.AppendChild(root);
		SetAttribute(XmlDoc, root, "Year", Year.ToString());
		SetAttribute(XmlDoc, root, "Month", Month.ToString());
		SetAttribute(XmlDoc, root, "Day", Day.ToString());
		SetAttribute(XmlDoc, root, "Hour", Hour.ToString());
		SetAttribute(XmlDoc, root, "Minute", Minute.ToString());
		SetAttribute(XmlDoc, root, "Second", Second.ToString());
		SetAttribute(XmlDoc, root, "Life", Life.ToString());
		SetAttribute(XmlDoc, root, "LifeMax", LifeMax.ToString());
		SetAttribute(XmlDoc, root, "AloneSecond", AloneSecond.ToString());
		SetAttribute(XmlDoc, root, "AdSecond", AdSecond.ToString());
		SetAttribute(XmlDoc, root, "AdCount", AdCount.ToString());
		SetAttribute(XmlDoc, root, "IncentiveAdFlag", IncentiveAdFlag.ToString());
		SetAttribute(XmlDoc, root, "Ladderflag", Ladderflag.ToString());
		SetAttribute(XmlDoc, root, "CouponGetFlag", CouponGetFlag.ToString());
		SetAttribute(XmlDoc, root, "GoogleReviewFlag", GoogleReviewFlag.ToString());
		SetAttribute(XmlDoc, root, "GoogleReviewInt", GoogleReviewInt.ToString());
		SetAttribute(XmlDoc, root, "Tutorialflag", Tutorialflag.ToString());
		SetAttribute(XmlDoc, root, "Leftieflag", Leftieflag.ToString());
		SetAttribute(XmlDoc, root, "LastPick", LastPick.ToString());
		SetAttribute(XmlDoc, root, "Class", Class);
		// Invariant culture writes 0.5 with a dot, which GetFloat's invariant parse reads back on
		// any locale.
		SetAttribute(XmlDoc, root, "BGMVolume", BGMVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		SetAttribute(XmlDoc, root, "BGMSound", BGMSound.ToString(System.Globalization.CultureInfo.InvariantCulture));

		// Repeated Char elements under one CharKind node, which GetList reads back in order.
		XmlNode node = SetNode(XmlDoc, root, "CharKind");
		foreach (int c in CharKind)
		{
			SetAttribute(XmlDoc, node, "Char", c.ToString());
		}
		node = SetNode(XmlDoc, root, "UsedCoupon");
		foreach (string c in UsedCoupon)
		{
			SetAttribute(XmlDoc, node, "Num", c);
		}
		for (int i = 0; i < Chapter.Length; i++)
		{
			node = SetNode(XmlDoc, root, "Chapter_" + i);
			SetAttribute(XmlDoc, node, "ChapOnOff", Chapter[i].GetChapClearFlag());
			SetAttribute(XmlDoc, node, "ChapStarCount", Chapter[i].GetChapStarCount().ToString());
			SetAttribute(XmlDoc, node, "BossRock", Chapter[i].GetBossRock().ToString());
			for (int j = 0; j < Chapter[i].GetStageArr().Length; j++)
			{
				SetAttribute(XmlDoc, node, "Stage_" + j, Chapter[i].GetStageClearFlag(j));
			}
		}
		for (int i = 0; i < MCI.Length; i++)
		{
			node = SetNode(XmlDoc, root, "DWMission_" + i);
			SetAttribute(XmlDoc, node, "MissionCount", MCI[i].GetMissionCount().ToString());
			SetAttribute(XmlDoc, node, "MissionFlag", MCI[i].GetMissionFlag().ToString());
			SetAttribute(XmlDoc, node, "RewardFlag", MCI[i].GetRewardFlag().ToString());
		}
		for (int i = 0; i < MACI.Length; i++)
		{
			XmlNode group = SetNode(XmlDoc, root, "AchiMission_" + i);
			for (int j = 0; j < MACI[i].GetMissionCount().Count; j++)
			{
				node = SetNode(XmlDoc, group, "Tier_" + j);
				SetAttribute(XmlDoc, node, "MissionCount", MACI[i].GetMissionCount(j).ToString());
				SetAttribute(XmlDoc, node, "MissionFlag", MACI[i].GetMissionFlag(j).ToString());
				SetAttribute(XmlDoc, node, "RewardFlag", MACI[i].GetRewardFlag(j).ToString());
			}
		}
		node = SetNode(XmlDoc, root, "GoogleAchi");
		SetAttribute(XmlDoc, node, "Win", Achi.GetGoogleWin().ToString());
		SetAttribute(XmlDoc, node, "Loss", Achi.GetGoogleLoss().ToString());
		SetAttribute(XmlDoc, node, "WinItem", Achi.GetGoogleWinItem().ToString());
		SetAttribute(XmlDoc, node, "BossWin", Achi.GetGoogleBossWin().ToString());
		SetAttribute(XmlDoc, node, "Attend", Achi.GetGoogleAttend().ToString());

		// Replaces the whole file. An IO failure throws out of this method, which does not catch
		// it.
		XmlDoc.Save(FilePath());
		// Later Get calls read the values just written.
		Doc = XmlDoc;
	}

	private XmlNode SetNode(XmlDocument xmlFile, XmlNode parent, string name)
	{
		XmlNode node = xmlFile.CreateElement(name);
		parent.AppendChild(node);
		return node;
	}

	private void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value)
	{
		XmlElement Element = xmlFile.CreateElement(Attribute);
		// Each value becomes a child element holding encrypted text, not an XML attribute. An
		// empty value is stored as empty text.
		Element.InnerText = Crypto.Encrypt(Value);
		OBJNode.AppendChild(Element);
	}

	private string Get(string path, string def)
	{
		// Paths are relative to /User, for example "Chapter_2/Stage_15"; the first match is used.
		XmlNode node = Doc == null ? null : Doc.SelectSingleNode("/User/" + path);
		// A missing node gives the default, unencrypted. A node that is present but fails to
		// decrypt gives an empty string, not the default.
		return node == null ? def : Crypto.Decrypt(node.InnerText);
	}

	private int GetInt(string path, int def)
	{
		// An empty string from a failed decrypt makes int.Parse throw; LoadXML catches that.
		return int.Parse(Get(path, def.ToString()));
	}

	private float GetFloat(string path, float def)
	{
		return float.Parse(Get(path, def.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
	}

	private bool GetBool(string path, bool def)
	{
		return Get(path, def.ToString()) == "True";
	}

	private List<string> GetList(string path)
	{
		List<string> list = new List<string>();
		if (Doc != null)
		{
			// Every matching node, in document order, each decrypted separately.
			foreach (XmlNode node in Doc.SelectNodes("/User/" + path))
			{
				list.Add(Crypto.Decrypt(node.InnerText));
			}
		}
		return list;
	}

	/// <summary>
	/// The time that this save writes and that the next one measures from.
	/// </summary>
	public void SetNowTime()
	{
		DateTime now = DateTime.Now;
		Year = now.Year;
		Month = now.Month;
		Day = now.Day;
		Hour = now.Hour;
		Minute = now.Minute;
		Second = now.Second;
	}

	/// <summary>
	/// Looks the code up among the coupons: an unknown code or one outside its dates gives
	/// "CouponNumErr", a code this user already took gives "CouponGetErr", otherwise the code's
	/// lives as text; a coupon taken ends the day's coupon.
	/// </summary>
	public string SetCouponInfor(string code)
	{
		// Surrounding spaces are ignored, so " ABC " matches the code ABC.
		code = code.Trim();
		DateTime today = DateTime.Now.Date;
		foreach (CouponInfor coupon in StaticUIInfor.CPInfor)
		{
			// An empty code never matches, even a coupon whose number is empty.
			if (coupon.GetCouponNum() != code || code == string.Empty)
			{
				continue;
			}
			DateTime start, end;
			// Both dates are parsed with the invariant culture, and an unparsable date reads as an
			// unknown code. Both ends are inclusive, so a coupon that ends today still works.
			if (!DateTime.TryParse(coupon.GetStartDay(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out start)
				|| !DateTime.TryParse(coupon.GetEndDay(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out end)
				|| today < start.Date || today > end.Date)
			{
				return "CouponNumErr";
			}
			if (UsedCoupon.Contains(code))
			{
				return "CouponGetErr";
			}
			// Recorded in memory only; this method never saves.
			UsedCoupon.Add(code);
			CouponGetFlag = false;
			// The life count as text, exactly as the coupon holds it.
			return coupon.GetLife();
		}
		return "CouponNumErr";
	}

	public void ReSetDayMission()
	{
		ReSetMission(MissionState.Day);
	}

	public void ReSetWeekMission()
	{
		ReSetMission(MissionState.Week);
	}

	/// <summary>
	/// Matches mission records to StaticUIInfor.DWMission by index, as SetUser does.
	/// </summary>
	private void ReSetMission(MissionState state)
	{
		for (int i = 0; i < MCI.Length; i++)
		{
			if (StaticUIInfor.DWMission[i].GetMissionState() == state)
			{
				MCI[i].SetMissionCount(0);
				MCI[i].SetMissionFlag(false);
				MCI[i].SetRewardFlag(false);
			}
		}
		StaticUIInfor.MSC.SetMissionIcon();
	}

	/// <summary>
	/// Counts the day and week mission events that the achievements record: clears, fails,
	/// clears with items, boss clears and attendance.
	/// </summary>
	public void GoogleAchi(int i)
	{
		// Any other number is ignored.
		switch (i)
		{
		case 3: Achi.AddGoogleWin(); break;
		case 4: Achi.AddGoogleLoss(); break;
		case 5: Achi.AddGoogleWinItem(); break;
		case 9: Achi.AddGoogleBossWin(); break;
		case 10: Achi.AddGoogleAttend(); break;
		}
	}

	public void SetCharacterAdd(int num)
	{
		// Adding a character already owned changes nothing, so the list never holds duplicates.
		if (!CharKind.Contains(num))
		{
			CharKind.Add(num);
		}
	}

	public int GetChapStarCount(int chap)
	{
		// chap must lie within the chapters loaded by LoadXML.
		return Chapter[chap].GetChapStarCount();
	}

	public List<int> GetCharKind() { return CharKind; }
	public int GetLife() { return Life; }
	public void SetLife(int life) { Life = life; }
	public int GetLifeMax() { return LifeMax; }
	public int GetSecond() { return SavedSecond; }
	public int GetHour() { return SavedHour; }
	public int GetAloneSecond() { return AloneSecond; }
	public void SetAloneSecond(int second) { AloneSecond = second; }
	public int GetAdSecond() { return AdSecond; }
	public void SetAdSecond(int second) { AdSecond = second; }
	public int GetAdCount() { return AdCount; }
	public void SetAdCount(int count) { AdCount = count; }
	public bool GetIncentiveAdFlag() { return IncentiveAdFlag; }
	public void SetIncentiveAdFlag(bool flag) { IncentiveAdFlag = flag; }
	public bool GetLadderflag() { return Ladderflag; }
	public void SetLadderflag(bool flag) { Ladderflag = flag; }
	public bool GetCouponGetFlag() { return CouponGetFlag; }
	public void SetCouponGetFlag(bool flag) { CouponGetFlag = flag; }
	public bool GetGoogleReviewFlag() { return GoogleReviewFlag; }
	public void SetGoogleReviewFlag(bool flag) { GoogleReviewFlag = flag; }
	public int GetGoogleReviewInt() { return GoogleReviewInt; }
	public void SetGoogleReviewInt(int count) { GoogleReviewInt = count; }
	public bool GetTutorialflag() { return Tutorialflag; }
	public void SetTutorialflag(bool flag) { Tutorialflag = flag; }
	public bool GetLeftieflag() { return Leftieflag; }
	public void SetLeftieflag(bool flag) { Leftieflag = flag; }
	public int GetLastPick() { return LastPick; }
	public void SetLastPick(int pick) { LastPick = pick; }
	public void SetClass(string userClass) { Class = userClass; }
	public float GetBGMVolume() { return BGMVolume; }
	public void SetBGMVolume(float volume) { BGMVolume = volume; }
	public float GetBGMSound() { return BGMSound; }
	public void SetBGMSound(float sound) { BGMSound = sound; }
}
