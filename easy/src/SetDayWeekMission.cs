/*
 * Provides an in-game editing window for the day and week mission table, which is stored as XML
 * under Resources. Start loads every existing entry, decrypting each field, into an array one slot
 * longer than the entry count, so a new mission can go into the spare slot. The window's fields
 * are typed in by hand or filled by RESET from the entry that RSMSNum chooses. Save then appends
 * the fields as a new entry or overwrites the chosen one, rebuilds the whole document with each
 * field encrypted, and writes it back. A plain Count element tells the loader how many Mission_n
 * elements follow.
 */
using UnityEngine;
using System;
using System.Xml;

public class SetDayWeekMission :MonoBehaviour
{
	TextAsset textAsset;

	MissionDayWeekInfor[] Mission;
	string MissionName;

	int MissionCount;
	int Life;
	string MSS;

	int RSMSNum;

	//SaveSet
	bool LoadFlag;
	/// <summary>
	/// Set by RESET so that the next Save overwrites entry RSMSNum instead of appending; Save
	/// clears it again.
	/// </summary>
	bool ReSetFlag;
	/// <summary>
	/// Number of stored entries; while the editor runs, Mission holds count + 1 slots.
	/// </summary>
	int count;

	void Awake()
	{
		MissionCount = 0;
		Life = 0;
		MissionName = string.Empty;
		MSS = string.Empty;
		RSMSNum = 0;

		Debug.Log("SetStart");
	}

	void Start()
	{
		xmlLoad();
	}
	
	/// <summary>
	/// Draws the editing window, 400 by 400 pixels and centred horizontally, on every GUI pass;
	/// window id 0 is passed to Set.
	/// </summary>
	void OnGUI()
	{
		GUI.Window(0, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 350, 400, 400),
			Set, "SET");
	}

	/// <summary>
	/// Window function. Each field writes its returned text back into its variable, which is how
	/// typed values persist between GUI passes.
	/// </summary>
	void Set(int stageNum)
	{
		GUI.Label(new Rect(50, 20, 100, 20), "MissionState :");
		MSS = GUI.TextField(new Rect(150, 20, 200, 20), MSS);

		GUI.Label(new Rect(50, 50, 100, 20), "MissionName :");
		MissionName = GUI.TextField(new Rect(150, 50, 200, 20), MissionName);

		GUI.Label(new Rect(50, 80, 100, 20), "MissionCount :");
		// Text that is not a number, such as "" or "-" while typing, reads as 0.
		int.TryParse(GUI.TextField(new Rect(150, 80, 200, 20), MissionCount.ToString()), out MissionCount);

		GUI.Label(new Rect(50, 110, 100, 20), "Life :");
		int.TryParse(GUI.TextField(new Rect(150, 110, 200, 20), Life.ToString()), out Life);

		GUI.Label(new Rect(30, 200, 80, 20), "RSMSNum :");
		int.TryParse(GUI.TextField(new Rect(130, 200, 120, 20), RSMSNum.ToString()), out RSMSNum);
		if(GUI.Button(new Rect(275, 200, 80, 30), "RESET"))
		{
			xmlReSet();
		}

		if(GUI.Button(new Rect(160, 300, 80, 30), "Save"))
		{
			xmlSave();
		}
	}

	/// <summary>
	/// Allocates count + 1 default entries: indices 0 to count - 1 receive the loaded missions, and
	/// index count is the spare slot that Save writes a new mission into.
	/// </summary>
	void SetCharacterInfor()
	{
		Mission = new MissionDayWeekInfor[count + 1];
		for(int i = 0; i < Mission.Length; i++)
		{
			Mission[i] = new MissionDayWeekInfor();
		}
	}

	void xmlLoad()
	{
		textAsset = Resources.Load("Xml/DayWeekMissionInfor", typeof(TextAsset)) as TextAsset;

        // Without the asset the table starts empty, with one spare slot, and LoadFlag false makes
        // Save write Count 1.
        if (textAsset == null)
		{
			Debug.Log("textAsset == null");
			count = 0;

			SetCharacterInfor();

			LoadFlag = false;
        }
		else
		{
            XmlDocument xd = new XmlDocument();
            // Clears the resolver so the parser does not fetch external resources named in the
            // text.
            xd.XmlResolver = null;
            xd.LoadXml(textAsset.text);

			LoadFlag = true;
			
			// Layout read here: /FlipFlip/Mission/Count holds the entry count as plain text, and
			// /FlipFlip/Mission_0 through Mission_(count-1) each hold five encrypted child
			// elements.
			XmlNodeList LoadChapIndex = xd.SelectNodes("/FlipFlip/Mission/Count");

            if (LoadChapIndex[0].InnerText != null)
            {
				count = int.Parse(LoadChapIndex[0].InnerText);
				
				SetCharacterInfor();

				for (int i = 0; i < count; i++)
				{
					XmlNodeList LoadMissionNum = xd.SelectNodes("/FlipFlip/Mission_" + i + "/MissionNum");
					XmlNodeList LoadMissionState = xd.SelectNodes("/FlipFlip/Mission_" + i + "/MissionState");
					XmlNodeList LoadMissionName = xd.SelectNodes("/FlipFlip/Mission_" + i + "/MissionName");
					XmlNodeList LoadMissionCount = xd.SelectNodes("/FlipFlip/Mission_" + i + "/MissionCount");
					XmlNodeList LoadLife = xd.SelectNodes("/FlipFlip/Mission_" + i + "/Life");

					// Each field is decrypted before it is parsed; a missing element or
					// non-numeric text throws and stops the load.
					Mission[i].SetMissionNum(int.Parse(SetDecrypt(LoadMissionNum[0].InnerText)));
					Mission[i].SetMissionState(SetDecrypt(LoadMissionState[0].InnerText));
					Mission[i].SetMissionName(SetDecrypt(LoadMissionName[0].InnerText));
					Mission[i].SetMissionCount(int.Parse(SetDecrypt(LoadMissionCount[0].InnerText)));
					Mission[i].SetLife(int.Parse(SetDecrypt(LoadLife[0].InnerText)));
				}
            }
            else
            {
                Debug.Log("LoadChapIndex[0] != null && LoadChapIndex[0] != 0");
            }
        }
	}

	/// <summary>
	/// Copies entry RSMSNum into the edit fields so it can be changed; RSMSNum must be a valid
	/// index into Mission.
	/// </summary>
	void xmlReSet()
	{
		MSS = Mission[RSMSNum].GetMissionState().ToString();
		MissionName = Mission[RSMSNum].GetMissionName();
		MissionCount = Mission[RSMSNum].GetMissionCount();
		Life = Mission[RSMSNum].GetLife();

		ReSetFlag = true;
	}

	void xmlReSetIndex()
	{
		Mission[RSMSNum].SetMissionNum(RSMSNum);
		Mission[RSMSNum].SetMissionState(MSS);
		Mission[RSMSNum].SetMissionName(MissionName);
		Mission[RSMSNum].SetMissionCount(MissionCount);
		Mission[RSMSNum].SetLife(Life);
	}
	
	void xmlSave()
	{
		XmlDocument xmlFile = new XmlDocument();

		xmlFile.AppendChild(xmlFile.CreateXmlDeclaration("1.0", "utf-8", "yes"));

		// A new entry goes into the spare slot at index count and takes count as its MissionNum.
		// After RESET, the chosen entry is overwritten instead, with RSMSNum as its MissionNum.
		if(!ReSetFlag)
		{
			Mission[count].SetMissionNum(count);
			Mission[count].SetMissionState(MSS);
			Mission[count].SetMissionName(MissionName);
			Mission[count].SetMissionCount(MissionCount);
			Mission[count].SetLife(Life);
		}
		else 
		{
			xmlReSetIndex();
		}

		XmlNode FlipFlip = xmlFile.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty);
		xmlFile.AppendChild(FlipFlip);

		XmlNode Mission_Count = xmlFile.CreateNode(XmlNodeType.Element, "Mission", string.Empty);
		FlipFlip.AppendChild(Mission_Count);

		XmlElement CountIndex = xmlFile.CreateElement("Count");
		// Example: with 3 loaded entries, an append writes Count 4 and entries 0 to 3, while an
		// overwrite writes Count 3. With nothing loaded, Count is 1.
		if(LoadFlag)
		{
			if(!ReSetFlag)
			{
				CountIndex.InnerText = (count + 1).ToString();
			}
			else
			{
				CountIndex.InnerText = count.ToString();
			}
		}
		else
		{
			CountIndex.InnerText = "1";
		}
		Mission_Count.AppendChild(CountIndex);

		// count now equals the number of entries written, so the loop below emits exactly those
		// entries.
		count = int.Parse(CountIndex.InnerText);

		for(int i = 0; i < count; i++)
		{
			XmlNode Mission_Index = xmlFile.CreateNode(XmlNodeType.Element, "Mission_" + i, string.Empty);
			FlipFlip.AppendChild(Mission_Index);
			
			SetAttribute(xmlFile, Mission_Index, "MissionNum", Mission[i].GetMissionNum().ToString());
			SetAttribute(xmlFile, Mission_Index, "MissionState", Mission[i].GetMissionState().ToString());
			SetAttribute(xmlFile, Mission_Index, "MissionName", Mission[i].GetMissionName());
			SetAttribute(xmlFile, Mission_Index, "MissionCount", Mission[i].GetMissionCount().ToString());
			SetAttribute(xmlFile, Mission_Index, "Life", Mission[i].GetLife().ToString());
		}

		// Writes under Application.dataPath + /Resources/Xml, the folder that matches the resource
		// name xmlLoad passes to Resources.Load.
		xmlFile.Save(Application.dataPath + "/Resources/Xml/DayWeekMissionInfor.xml");

		// An appended entry now counts as loaded, and a new spare slot takes the next one. An
		// overwrite applies to this save only.
		if(Mission.Length == count)
		{
			Array.Resize(ref Mission, count + 1);
		}
		LoadFlag = true;
		ReSetFlag = false;

		Debug.Log("SaveEnd");
	}

	string SetEncrypt(string Value)
	{
		return easy.Crypto.Encrypt(Value);
	}

	string SetDecrypt(string Value)
	{
		return easy.Crypto.Decrypt(Value);
	}

	/// <summary>
	/// Stores the value as the encrypted text of a child element, which xmlLoad and UpDateMission
	/// decrypt when reading.
	/// </summary>
	void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value)
	{
		XmlElement Element = xmlFile.CreateElement(Attribute);
		Value = SetEncrypt(Value);
		Element.InnerText = Value;
		OBJNode.AppendChild(Element);
	}
}
