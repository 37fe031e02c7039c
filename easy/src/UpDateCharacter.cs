/*
 * Reads the character resource with a forward-only XML reader, decrypts each field into a
 * CharacterInfor array and assigns the array to StaticUIInfor.Character. LoadXML logs the message
 * of any exception and returns false. That includes a missing resource, since textAsset.ToString()
 * is then called on null.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 정보 XML을 읽어 오는 클래스
/// </summary>

public class UpDateCharacter : MonoBehaviour {
	
	CharacterInfor[] Character;
	
	TextAsset textAsset;
	
	int count;
	
	static Dictionary<string, int> ip;
	
	public bool LoadXML() {
		
		try{
			textAsset = Resources.Load ("Xml/CharInfor", typeof(TextAsset)) as TextAsset;
			
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(textAsset.ToString()));
			
			int i = 0;
			while(xmlReader.Read()) {
				
				if(xmlReader.NodeType==XmlNodeType.Element){
					
					// Tracks the current entry: fields after Character_0 go to index 0, and
					// reaching Character_1 moves i to 1. Names are compared upper-cased.
					string nextCharacterTag = "CHARACTER_" + (i + 1);
					
					if(xmlReader.Name.ToUpper().Trim() == nextCharacterTag) {
						i++;
					}
					
					switch(xmlReader.Name.ToUpper().Trim()) {
						
					case "COUNT":
						// Count must come before any character element, because it creates the
						// array the other cases write into. That array holds exactly count
						// entries, with no spare slot.
						count = int.Parse(xmlReader.ReadString());
						SetCharacterIndex(count);
						break;
					case "CHARNUM":
						Character[i].SetCharNum(int.Parse(SetDecrypt(xmlReader.ReadString())));
						break;
					case "CHARNAME":
						Character[i].SetCharName(SetDecrypt(xmlReader.ReadString()));
						break;
					case "CHARATTRIBUTE":
						Character[i].SetCharAttribute(SetDecrypt(xmlReader.ReadString()));
						break;
					case "CHARVALUE":
						Character[i].SetCharValue(SetDecrypt(xmlReader.ReadString()));
						break;
					}
				}
			}
			
			xmlReader.Close();
			
			StaticUIInfor.Character = Character;
			return true;
		}
		catch (System.Exception e) {
			Debug.Log(e.Message);
			return false;
		}
	}
	
	//Decrypt String(쉬운암호화 풀기)
	private string SetDecrypt(string Value) {
		return easy.Crypto.Decrypt(Value);
	}
	

	
	/// <summary>
	/// Sets the character index.
	/// Character 배열의 공간을 만듦
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	private void SetCharacterIndex(int count) {
		Character = new CharacterInfor[count];
		
		for(int i = 0 ; i < Character.Length; i++) {
			Character[i] = new CharacterInfor();
		}
	}
	
}
