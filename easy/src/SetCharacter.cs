/*
 * Runs an on-screen form for adding characters to the CharInfor.xml resource or editing one
 * already there. Start loads the count under FlipFlip/CharacterCount/Count and decrypts each
 * Character_i element into an array one larger than the count. RESET copies a chosen character
 * into the form fields and switches Save from appending to overwriting that entry. Save then
 * rewrites the whole file with every value encrypted, while count, LoadFlag and ReSetFlag carry
 * the state between the load, reset and save steps.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class SetCharacter : MonoBehaviour {
	TextAsset textAsset;	// xml에서의 TextAsset변수 이름

	CharacterInfor[] Character;

	private int CharNum;
	private string CharName;
	private string CharAttribute;
	private string CharValue;
	private string ReSetCharNum;

	private bool LoadFlag;
	private bool ReSetFlag;

	private int count;

	private void Awake() {
		CharNum = 0;
		CharName = string.Empty;
		CharAttribute = string.Empty;
		CharValue = string.Empty;
		ReSetCharNum = string.Empty;

		Debug.Log("SetStart");
	}

	private void Start() {
		xmlLoad();
	}

	private void OnGUI() {
		GUI.Window(0, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 350, 400, 400), Set, "SET");
	}

	private void Set(int stageNum) {
		GUI.Label(new Rect(50, 20, 100, 20), "CharacterName :");
		CharName = GUI.TextField(new Rect(150, 20, 200, 20), CharName);
		
		GUI.Label(new Rect(50, 50, 100, 20), "CharacterAttribute :");
		CharAttribute = GUI.TextField(new Rect(150, 50, 200, 20), CharAttribute);

		GUI.Label(new Rect(50, 80, 100, 20), "CharacterValue :");
		CharValue = GUI.TextField(new Rect(150, 80, 200, 20), CharValue);
		
		GUI.Label(new Rect(30, 200, 80, 20), "CharacterNum :");
		ReSetCharNum = GUI.TextField(new Rect(130, 200, 120, 20), ReSetCharNum);

		if (GUI.Button(new Rect(275, 200, 80, 30), "RESET")) {
			xmlReSet();
		}
		
		if (GUI.Button(new Rect(160, 150, 80, 30), "Save")) {
			xmlSave();
		}
	}

	private void SetCharacterInfor() {
		// The extra slot past count receives the next appended character; with count 2 the array
		// has length 3.
		Character = new CharacterInfor[count + 1];
		
		for (int i = 0; i < Character.Length; i++) {
			Character[i] = new CharacterInfor();
		}
	}

	//XML 데이터 파일을 불러와서 화면상에 뿌려줌
	private void xmlLoad() {
		textAsset = Resources.Load("Xml/CharInfor", typeof(TextAsset)) as TextAsset;
		
		// Without a resource the array has one empty slot, and the first save writes Count 1.
		if (textAsset == null) {
			Debug.Log("textAsset == null");
			count = 0;
			SetCharacterInfor();
			LoadFlag = false;
		}
		else {
			XmlDocument xmlDoc = new XmlDocument ();
			
			xmlDoc.LoadXml (textAsset.text);
			LoadFlag = true;
			
			//쉬운 암호화를 사용하여 데이터의 출력값을 다르게 출력함.
			XmlNodeList LoadChapIndex = xmlDoc.SelectNodes("/FlipFlip/CharacterCount/Count");
			
			if (LoadChapIndex[0].InnerText != null) {
				count = int.Parse(LoadChapIndex[0].InnerText);
				SetCharacterInfor();
				
				for(int i =0; i < count; i++) {
					XmlNodeList LoadCharNum = xmlDoc.SelectNodes("/FlipFlip/Character_" + i + "/CharNum");
					XmlNodeList LoadCharName = xmlDoc.SelectNodes("/FlipFlip/Character_" + i + "/CharName");
					XmlNodeList LoadCharAttribute = xmlDoc.SelectNodes("/FlipFlip/Character_" + i + "/CharAttribute");
					XmlNodeList LoadCharValue = xmlDoc.SelectNodes("/FlipFlip/Character_" + i + "/CharValue");
					
					// CharNum is stored as encrypted text, so it is decrypted before being parsed
					// to an int.
					Character[i].SetCharNum(int.Parse(SetDecrypt(LoadCharNum[0].InnerText)));
					Character[i].SetCharName(SetDecrypt(LoadCharName[0].InnerText));
					Character[i].SetCharAttribute(SetDecrypt(LoadCharAttribute[0].InnerText));
					Character[i].SetCharValue(SetDecrypt(LoadCharValue[0].InnerText));
				}
			}
			else {
				Debug.Log("LoadChapIndex[0] != null && LoadChapIndex[0] != 0");
			}
		}
	}

	private void xmlReSet() {
		// The field holds a 1-based number: entering 1 loads Character[0] into the form.
		int reSetCharNum = int.Parse(ReSetCharNum);

		// CharNum keeps the 0-based position, which xmlReSetIndex later writes back as the entry's
		// number.
		CharNum = reSetCharNum - 1;
		CharName = Character[reSetCharNum - 1].GetCharName();
		CharAttribute = Character[reSetCharNum - 1].GetCharAttribute();
		CharValue = Character[reSetCharNum - 1].GetCharValue();
		ReSetFlag = true;
	}

	//XML 리셋 작업
	private void xmlReSetIndex() {

		// The text field is parsed again at save time, so the entry overwritten is the one whose
		// number the field holds when Save is pressed.
		int reSetCharNum = int.Parse(ReSetCharNum);
		
		Character[reSetCharNum - 1].SetCharNum(CharNum);
		Character[reSetCharNum - 1].SetCharName(CharName);
		Character[reSetCharNum - 1].SetCharAttribute(CharAttribute);
		Character[reSetCharNum - 1].SetCharValue(CharValue);
	}

	//xml 데이터 셋팅 작업
	private void xmlSave() {
		//xml 문서 생성		
		XmlDocument xmlFile = new XmlDocument();
		xmlFile.AppendChild(xmlFile.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		
		XmlNode ChapNode = xmlFile.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty);
		xmlFile.AppendChild(ChapNode);
		XmlNode Editor = xmlFile.CreateNode(XmlNodeType.Element, "CharacterCount", string.Empty);
		ChapNode.AppendChild(Editor);
		XmlElement ChapElement = xmlFile.CreateElement("Count");
		
		//ReSetFlag == false Index++ 해주는 쿠간
		if (!ReSetFlag) {
			// A new character takes the spare slot at count, and its number is that same 0-based
			// position.
			Character[count].SetCharNum(count);
			Character[count].SetCharName(CharName);
			Character[count].SetCharAttribute(CharAttribute);
			Character[count].SetCharValue(CharValue);
		}
		else {
			xmlReSetIndex();
		}
		
		// Appending raises the count by one, editing leaves it unchanged, and with no loaded file
		// the single new entry gives 1. With a loaded count of 2, appending gives 3 and editing
		// gives 2.
		if (LoadFlag) {
			if(!ReSetFlag) {
				ChapElement.InnerText = (count + 1).ToString();
			}
			else {
				ChapElement.InnerText = (count).ToString();
			}
		}
		else {
			ChapElement.InnerText = "1";
		}
		
		Editor.AppendChild(ChapElement);
		// count now matches what the file states, so the loop below writes exactly that many
		// Character_i entries.
		count = int.Parse(ChapElement.InnerText);
		
		for(int i = 0; i < count; i++) {
			XmlNode CharacterNode = xmlFile.CreateNode(XmlNodeType.Element, "Character_" + i, string.Empty);
			ChapNode.AppendChild(CharacterNode);
			
			SetAttribute(xmlFile, CharacterNode, "CharNum", Character[i].GetCharNum().ToString());
			SetAttribute(xmlFile, CharacterNode, "CharName", Character[i].GetCharName());
			SetAttribute(xmlFile, CharacterNode, "CharAttribute", Character[i].GetCharAttribute());
			SetAttribute(xmlFile, CharacterNode, "CharValue", Character[i].GetCharValue());
		}
		
		xmlFile.Save(Application.dataPath + "/Resources/" + "Xml/CharInfor" + ".xml");

		// An added character now counts as loaded, and a new spare slot takes the next one.
		if (Character.Length == count) {
			System.Array.Resize(ref Character, count + 1);
		}
		LoadFlag = true;
		
		Debug.Log("SaveEnd");
	}

	//Encrypt String(쉬운암호화 암호)
	private string SetEncrypt(string Value) {
		return easy.Crypto.Encrypt(Value);
	}

	//Decrypt String(쉬운암호화 풀기)
	private string SetDecrypt(string Value) {
		return easy.Crypto.Decrypt(Value);
	}
	
	//SetAttribute값 셋팅 함수
	private void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value) {
		XmlElement item = xmlFile.CreateElement(Attribute);
		Value = SetEncrypt(Value);
		item.InnerText = Value;
		OBJNode.AppendChild(item);
	}
}
