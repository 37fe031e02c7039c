/*
 * Loads the achievement mission table and the day/week mission table from XML resources into
 * arrays. It publishes them through StaticUIInfor together with per-mission bool arrays. Both
 * loaders read the document element by element, size their arrays when Count appears, and send
 * each field to the mission whose Mission_n element was seen last. The day/week loader then sorts
 * mission numbers into day and week lists by each entry's state. Each loader logs any exception
 * and returns false instead of throwing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

public class UpDateMission : MonoBehaviour
{
	MissionAchiInfor[] AchiMission;
	MissionDayWeekInfor[] DWMission;

	public List<int> DayMissionList;
	public List<int> WeekMissionList;

	TextAsset textAsset;

	int count;

	#region GetXMLData
	/// <summary>
	/// Returns true only if the whole read succeeds. A missing resource leaves textAsset null,
	/// which ends in the catch and returns false.
	/// </summary>
	public bool AchiLoadXML()
	{
		try
		{
			textAsset = Resources.Load("Xml/AchiMissionInfor", typeof(TextAsset)) as TextAsset;
			XmlTextReader reader = new XmlTextReader(new StringReader(textAsset.ToString())); 
			reader.XmlResolver = null;

			int i = 0;

			// i is the current mission index. It starts at 0 and rises when an element named
			// MISSION_(i+1) appears, so Mission_0 fields go to index 0 and Mission_1 moves i to 1.
			// Names are compared after upper-casing and trimming.
			while(reader.Read())							// 읽을 수 있을 때 까지
			{
				if (reader.NodeType == XmlNodeType.Element)	// type의 element를 만난 경우
				{
					string MissionDepth = "MISSION_" + (i + 1);

					if(reader.Name.ToUpper().Trim() == MissionDepth)
					{
						i++;
					}
					
					switch (reader.Name.ToUpper().Trim()) 
					{
						// Count must come before any mission field, because it creates the arrays
						// those fields are written into.
						case "COUNT":
							count = int.Parse(reader.ReadString());
						
							SetAchiMissionIndex(count);

							break;
						
						case "MISSIONNUM":
							AchiMission[i].SetMissionNum(int.Parse(SetDecrypt(reader.ReadString())));
							break;
						
						case "MISSIONNAME":
							AchiMission[i].SetMissionName(SetDecrypt(reader.ReadString()));
							break;
						
						case "MISSIONCOUNT":
							AchiMission[i].SetMissionCount(int.Parse(SetDecrypt(reader.ReadString())));
							break;
						
						case "LIFE":
							AchiMission[i].SetLife(int.Parse(SetDecrypt(reader.ReadString())));
							break;
					}
				}
			}
			
			reader.Close();

			// Published only after the whole read succeeds. On an exception StaticUIInfor keeps
			// its earlier mission array, although its in-game flag array may already have been
			// replaced.
			StaticUIInfor.AchiMission = AchiMission;

			return true;
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
			return false;
		}
	}

	/// <summary>
	/// Replaces both the entry array and the matching in-game bool array with count fresh entries.
	/// </summary>
	void SetAchiMissionIndex(int count)
	{
		AchiMission = new MissionAchiInfor[count];
		StaticUIInfor.InGameAchiMission = new bool[count];
	
		for(int i = 0; i < AchiMission.Length; i++)
		{
			AchiMission[i] = new MissionAchiInfor(0);
		}
	}

	/// <summary>
	/// Uses the same reading scheme as AchiLoadXML plus a MissionState field; the element names
	/// match those that SetDayWeekMission writes.
	/// </summary>
	public bool DWLoadXML()
	{
		try
		{
			textAsset = Resources.Load("Xml/DayWeekMissionInfor", typeof(TextAsset)) as TextAsset;
			XmlTextReader reader = new XmlTextReader(new StringReader(textAsset.ToString())); 
			reader.XmlResolver = null;
			
			int i = 0;
			
			while(reader.Read())							// 읽을 수 있을 때 까지
			{
				if (reader.NodeType == XmlNodeType.Element)	// type의 element를 만난 경우
				{
					string MissionDepth = "MISSION_" + (i + 1);

					if(reader.Name.ToUpper().Trim() == MissionDepth)
					{
						i++;
					}

					switch (reader.Name.ToUpper().Trim()) 
					{
						case "COUNT":
							count = int.Parse(reader.ReadString());

							SetDWMissionIndex(count);
							break;
						
						case "MISSIONNUM":
							DWMission[i].SetMissionNum(int.Parse(SetDecrypt(reader.ReadString())));
							break;
						
						case "MISSIONNAME":
							DWMission[i].SetMissionName(SetDecrypt(reader.ReadString()));
							break;
						
						case "MISSIONSTATE":
							DWMission[i].SetMissionState(SetDecrypt(reader.ReadString()));
							break;
						
						case "MISSIONCOUNT":
							DWMission[i].SetMissionCount(int.Parse(SetDecrypt(reader.ReadString())));
							break;
						
						case "LIFE":
							DWMission[i].SetLife(int.Parse(SetDecrypt(reader.ReadString())));
							break;
					}
				}
			}

			reader.Close();

			// The lists are built before publishing so that StaticUIInfor receives the lists from
			// this load.
			SetDWList();

			StaticUIInfor.DWMission = DWMission;
			StaticUIInfor.DayMissionList = DayMissionList;
			StaticUIInfor.WeekMissionList = WeekMissionList;

			return true;
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
			return false;
		}
	}

	string SetDecrypt(string Value)
	{
		return easy.Crypto.Decrypt(Value);
	}

	void SetDWMissionIndex(int count)
	{
		DWMission = new MissionDayWeekInfor[count];
		StaticUIInfor.InGameDWMission = new bool[count];
		
		for(int i = 0; i < DWMission.Length; i++)
		{
			DWMission[i] = new MissionDayWeekInfor();
		}
	}

	/// <summary>
	/// Recreates both lists on each load, in array order. Entries whose state is neither Day nor
	/// Week appear in neither list.
	/// </summary>
	void SetDWList()
	{
		DayMissionList = new List<int>();
		WeekMissionList = new List<int>();

		for(int i = 0; i < DWMission.Length; i++)
		{
			switch(DWMission[i].GetMissionState())
			{
				case MissionState.Day:
					DayMissionList.Add(DWMission[i].GetMissionNum());
					break;

				case MissionState.Week:
					WeekMissionList.Add(DWMission[i].GetMissionNum());
					break;
			}
		}
	}
	#endregion
}
