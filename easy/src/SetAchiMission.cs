/*
 * Runs an in-game OnGUI window for writing achievement mission definitions and saves them as an
 * XML resource in which every value is encrypted with Crypto. On Start, xmlLoad reads the existing
 * file into Mission, sized with one spare slot at index count for a new group. ADD adds a tier to
 * pending lists for that new group, or, after RESET, writes the fields into group RSMSNum. Save
 * places the pending lists in the spare slot or applies the edit, writes every group and then
 * prepares a new spare slot. RESET must be pressed before ADD or Save to switch to editing an
 * existing group.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml;
using easy;
using System.Collections.Generic;

public class SetAchiMission : MonoBehaviour {
	//XML
	private	TextAsset	textAsset;
	/// <summary>
	/// Number of groups in the file; Mission[count] is the spare slot for a new group.
	/// </summary>
	private	int			count	= 0;
	/// <summary>
	/// True once the file exists or has been saved; it decides how the saved Count is worked out.
	/// </summary>
	private	bool		LoadFlag	= false;
	//XML Setting
	private MissionAchiInfor[]		Mission;
	/// <summary>
	/// Tiers collected by ADD for the new group: the name, goal count and life at the same index
	/// make up one tier.
	/// </summary>
	private List<string>			MissionNameArr;
	private string					MissionName;
	private List<int>				MissionCountArr;
	private int						MissionCount;
	private List<int>				LifeArr;
	private int						Life;
	private int						RSMSNum;
	private int						RSMSIndex;
	/// <summary>
	/// Set by RESET for the rest of the session; from then on ADD and Save edit group RSMSNum
	/// instead of adding a group.
	/// </summary>
	private bool					ReSetFlag;
	/// <summary>
	/// Set when ADD in edit mode has already written the group, so xmlReSetIndex skips its per-tier
	/// write.
	/// </summary>
	private bool					ReSetAddFlag;
	// Use this for initialization
	void Awake () 
	{
		MissionCount		= 0;
		Life				= 0;
		MissionName			= string.Empty;
		MissionNameArr		= new List<string>();
		MissionCountArr		= new List<int>();
		LifeArr				= new List<int>();
		RSMSNum				= 0;
		RSMSIndex			= 0;
		
		Debug.Log("SetStart");
	}
	
	void Start()
	{
		xmlLoad();
	}

	void OnGUI () 
	{
		// Fixed 400x400 window; GUI.Window calls Set every GUI pass, passing the window ID.
		GUI.Window(0, new Rect(Screen.width/2 -200, Screen.height/2 - 350, 400f, 400f), Set, "SET");
	}

	//GUI///////////////////////////////
	void Set(int stageNum)
	{
		GUI.Label(new Rect(50f, 50f, 100f, 20f), "MissionName :");
		MissionName	= GUI.TextField(new Rect(150f, 50f, 200f, 20f), MissionName);
	
		GUI.Label(new Rect(50f, 80f, 100f, 20f), "MissionCount :");
		// Text that is not an integer, e.g. "12a", keeps the previous value instead of failing.
		MissionCount	= ParseField(GUI.TextField(new Rect(150f, 80f, 200f, 20f), MissionCount.ToString()), MissionCount);

		GUI.Label(new Rect(50f, 110f, 100f, 20f), "Life :");
		Life			= ParseField(GUI.TextField(new Rect(150f, 110f, 200f, 20f), Life.ToString()), Life);

		if(GUI.Button(new Rect(250f, 150f, 80f,30f), "ADD"))
		{
			ADD();
		}

		GUI.Label(new Rect(30f, 200f, 80f, 20f), "RSMSNum :");
		RSMSNum	= ParseField(GUI.TextField(new Rect(130f, 200f, 120f, 20f), RSMSNum.ToString()), RSMSNum);

		GUI.Label(new Rect(30f, 230f, 80f, 20f), "RSMSIndex :");
		RSMSIndex= ParseField(GUI.TextField(new Rect(130f, 230f, 120f, 20f), RSMSIndex.ToString()), RSMSIndex);
	
		
		if(GUI.Button(new Rect(275f, 200f, 80f,30f), "RESET"))
		{
			xmlReSet();
		}
		if(GUI.Button(new Rect(160f, 300f, 80f,30f), "Save"))
		{
			xmlSave();
		}
	}
	
	private int ParseField(string text, int current)
	{
		int value;
		return int.TryParse(text, out value) ? value : current;
	}

	private void ADD()
	{
		if(!ReSetFlag)
		{
			MissionNameArr.Add(MissionName);
			MissionCountArr.Add(MissionCount);
			LifeArr.Add(Life);
		}
		else
		{
			// Edit mode writes the fields to the selected group through its setters that take no
			// tier index.
			Mission[RSMSNum].SetMissionName(MissionName);
			Mission[RSMSNum].SetMissionCount(MissionCount);
			Mission[RSMSNum].SetLife(Life);
			
			ReSetAddFlag = true;
		}
		
		Debug.Log("ADD");
	}
	
	private void SetCharacterInfor()
	{
		// The loaded groups plus one empty group at index count for the next addition.
		Mission = new MissionAchiInfor[count+1];
		for(int i = 0; i < Mission.Length; i++)
		{
			Mission[i]	= new MissionAchiInfor(0);
		}
	}
	
	//XML LOAD//////////////////////////
	private void xmlLoad()
	{
		textAsset	= (TextAsset)Resources.Load("Xml/AchiMissionInfor", typeof(TextAsset));
		if(textAsset == null)
		{
			Debug.Log("textAsset == null");
			
			count = 0;
			SetCharacterInfor();
			LoadFlag	= false;
		}
		else
		{
			XmlDocument	loadData	= new XmlDocument();
			// Resolves no external entities while the resource is parsed.
			loadData.XmlResolver	= null;
			loadData.LoadXml(textAsset.text);
			
			LoadFlag	= true;
			// The header Count gives the number of groups; group i is the element Mission_i,
			// holding one MissionNum and repeated MissionName, MissionCount and Life entries,
			// matched by position into tiers.
			XmlNodeList	LoadCount		= loadData.SelectNodes("/FlipFlip/Mission/Count");
			if(!(LoadCount[0].InnerText == null))
			{
				count = int.Parse(LoadCount[0].InnerText);
				SetCharacterInfor();
				
				XmlNodeList	LoadMissionNum;
				XmlNodeList	LoadMissionName;
				XmlNodeList	LoadMissionCount;
				XmlNodeList	LoadLife;
				for(int i = 0; i < count; i++)
				{
					LoadMissionNum	= loadData.SelectNodes("/FlipFlip/Mission_" + i + "/MissionNum");
					LoadMissionName	= loadData.SelectNodes("/FlipFlip/Mission_" + i + "/MissionName");
					LoadMissionCount= loadData.SelectNodes("/FlipFlip/Mission_" + i + "/MissionCount");
					LoadLife		= loadData.SelectNodes("/FlipFlip/Mission_" + i + "/Life");
					
					// Every value is stored encrypted, so it is decrypted before int.Parse, which
					// throws on text that is not a number.
					Mission[i].SetMissionNum(int.Parse(SetDecrypt(LoadMissionNum[0].InnerText)));
					for(int j = 0; j < LoadMissionName.Count; j++)
					{
						Mission[i].SetMissionName(SetDecrypt(LoadMissionName[j].InnerText));
						Mission[i].SetMissionCount(int.Parse(SetDecrypt(LoadMissionCount[j].InnerText)));
						Mission[i].SetLife(int.Parse(SetDecrypt(LoadLife[j].InnerText)));
					}
				}
			}
			else
			{
				Debug.Log("LoadChapIndex[0] != null && LoadChapIndex[0] != 0");
			}
		}//Load End
	}
	
	//XML ReSet////////////////////////
	private void xmlReSet()
	{
		// Copies tier RSMSIndex of group RSMSNum into the edit fields for changing.
		MissionName			= Mission[RSMSNum].GetMissionName(RSMSIndex);
		MissionCount		= Mission[RSMSNum].GetMissionCount(RSMSIndex);
		Life				= Mission[RSMSNum].GetLife(RSMSIndex);
		
		ReSetFlag			= true;
	}
	
	private void xmlReSetIndex()
	{
		if(!ReSetAddFlag)
		{
			Mission[RSMSNum].SetMissionName(RSMSIndex, MissionName);
			Mission[RSMSNum].SetMissionCount(RSMSIndex, MissionCount);
			Mission[RSMSNum].SetLife(RSMSIndex, Life);
		}
	}
	
	//XML SAVE/////////////////////////
	private void xmlSave()
	{
		XmlDocument	saveData	= new XmlDocument();
		saveData.AppendChild(saveData.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		
		if(!ReSetFlag)
		{
			// The new group takes the next number, count, and is given the pending tier lists.
			Mission[count].SetMissionNum(count);
			for(int i = 0; i < MissionNameArr.Count; i++)
			{
				Mission[count].SetMissionNameArr(MissionNameArr);
				Mission[count].SetMissionCountArr(MissionCountArr);
				Mission[count].SetLifeArr(LifeArr);
			}
		}
		else
		{
			xmlReSetIndex();
		}
		
		XmlNode		root	= saveData.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty);
		saveData.AppendChild(root);
		
		XmlNode		rootChild= saveData.CreateNode(XmlNodeType.Element, "Mission", string.Empty);
		root.AppendChild(rootChild);
		
		XmlElement	CountChild	= saveData.CreateElement("Count");
		// Example: 4 groups loaded plus a new group gives "5"; an edit keeps "4"; with no file the
		// first save writes "1".
		if(LoadFlag)
		{
			if(!ReSetFlag)
			{	CountChild.InnerText	= (count+1).ToString();			}
			else
			{	CountChild.InnerText	= count.ToString();				}
		}
		else
		{	CountChild.InnerText	= 1.ToString();						}
		rootChild.AppendChild(CountChild);
		
		// count follows the value written, so the loop below writes exactly that many groups.
		count	= int.Parse(CountChild.InnerText);
		
		for(int i = 0; i < count; i++)
		{
			XmlNode	ChapterChild	= saveData.CreateNode(XmlNodeType.Element, ("Mission_" + i), string.Empty);
			root.AppendChild(ChapterChild);
			
			SetAttribute(saveData, ChapterChild, "MissionNum",	Mission[i].GetMissionNum().ToString());
			
			for(int j = 0; j < Mission[i].GetMissionNameArr().Count; j++)
			{
				SetAttribute(saveData, ChapterChild, "MissionName",	Mission[i].GetMissionName(j));
				SetAttribute(saveData, ChapterChild, "MissionCount",Mission[i].GetMissionCount(j).ToString());
				SetAttribute(saveData, ChapterChild, "Life",		Mission[i].GetLife(j).ToString());
			}
		}
		
		// Saves to the resource path that xmlLoad reads.
		saveData.Save(Application.dataPath + "/Resources/Xml/AchiMissionInfor.xml");

		// An added group now counts as loaded: a new spare slot and new tier lists take the next.
		if(Mission.Length == count)
		{
			System.Array.Resize(ref Mission, count + 1);
			Mission[count]	= new MissionAchiInfor(0);
			MissionNameArr	= new List<string>();
			MissionCountArr	= new List<int>();
			LifeArr			= new List<int>();
		}
		LoadFlag	= true;
		
		Debug.Log("SaveEnd");
	}
	
	private string SetEncrypt(string Value)				{	return Crypto.Encrypt(Value);			}
	private string SetDecrypt(string Value)				{	return Crypto.Decrypt(Value);			}
	/// <summary>
	/// Each value is encrypted before it becomes the text of a new child element, matching what
	/// xmlLoad decrypts.
	/// </summary>
	private void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value)
	{
		XmlElement Player	= xmlFile.CreateElement(Attribute);
		
		Value				= SetEncrypt(Value);
		
		Player.InnerText	= Value;
		
		OBJNode.AppendChild(Player);
	}
}
