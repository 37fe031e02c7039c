/*
 * Reads chapter and stage data from the XML text asset "Xml/WM" into ChapterVariableClass objects
 * and publishes them through StaticChapterInfor. It then copies names, descriptions and star
 * counts into the Cinfor display objects. The COUNT element has to appear before any chapter data,
 * since it allocates the Chapter array with 16 stages per chapter. The remaining methods pass
 * on/off and star values to Cinfor entries, ignoring chapter indices at or beyond Cinfor.Length.
 */
using UnityEngine;
using System.Xml;
using System.IO;
public class UpDateChapter : MonoBehaviour {
	
	public ChapterVariableClass[] Chapter;
	int ChapIndex;
	string _ChapterName;
	TextAsset textAsset;
	//Chapter 정보 가지고 있는 것의 배열
	public ChapterInformation[] Cinfor;
	void Awake(){
		StaticUIInfor.UDC = this.gameObject.GetComponent<UpDateChapter>();
		ChapIndex = 0;
	}
	
	//스테이지 XML의 정보를 가지고 있는 것을 불러옴(완.)
	public bool LoadXML()
	{
		try{
			//내용을 읽어올 xml 파일을 로드한다.
			textAsset = (TextAsset)Resources.Load("Xml/WM", typeof(TextAsset));
			// Parses the asset's text through a StringReader; a null XmlResolver stops external
			// resources from being resolved.
			XmlTextReader reader = new XmlTextReader(new StringReader(textAsset.ToString()));
			reader.XmlResolver = null;
			
			// Only the next expected name advances a counter. A CHAPTER_1 tag sets chapIndex to 1
			// and resets stageIndex to 0, so a CHAPNAME read after it fills Chapter[1], and a
			// following STAGE_1 makes stage fields go to Stage[1].
			int chapIndex = 0;
			int stageIndex = 0; 
			while (reader.Read()) 
			{
				if (reader.NodeType == XmlNodeType.Element) 
				{	
					string chapStr = "CHAPTER_" + ( chapIndex + 1 );
					string stageStr = "STAGE_" + ( stageIndex + 1 );
					//청크가 바뀌었다면 stage는 다시 0으로
					if( reader.Name.ToUpper().Trim() == chapStr){
						chapIndex++;
						stageIndex = 0;
					}
					if( reader.Name.ToUpper().Trim() == stageStr){
						stageIndex++;
					}
					// Reading stops once chapIndex reaches Cinfor.Length, but only after Chapter
					// has been allocated.
					if(( Chapter != null ) &&(chapIndex == Cinfor.Length))
						break;
					//load the value
					switch (reader.Name.ToUpper().Trim()) 
					{
					//Chapter 인덱스를 받아옴.
					case "COUNT":
						// ReadString returns the element's text content, which is parsed here as
						// the chapter count.
						ChapIndex = int.Parse(reader.ReadString());
						SetChapterIndex(ChapIndex);
						break;
					case "CHAPNAME":
						Chapter[chapIndex].ChapterName = reader.ReadString().ToString().Trim();
						break;
					case "STAGEXMLNAME":
						Chapter[chapIndex].Stage[stageIndex].StageXmlName = reader.ReadString().ToString().Trim();
						break;
					case "STAGEXMLEX":
						Chapter[chapIndex].Stage[stageIndex].StageEx = reader.ReadString().ToString().Trim();
						break;
					case "STAGESTARCOUNT":
						Chapter[chapIndex].Stage[stageIndex].StageStarCount = int.Parse(reader.ReadString());
						break;
					}
				}		
							
			
			}
			reader.Close();
			
			StaticChapterInfor.Chapter = Chapter;
			SetChapterInformation();
			return true;
		}
		catch ( System.Exception e ) {
			Debug.Log (e.Message);
			return false;
		}
	}
	void SetChapterIndex( int ChapIndex){
		// Replaces any earlier Chapter array; the 16 stages match the fixed loops in
		// SetChapterInformation.
		Chapter = new ChapterVariableClass[ChapIndex];
		for( int i = 0 ; i < Chapter.Length ; i++){
			ChapterVariableClass CVC = new ChapterVariableClass();
			Chapter[i] = CVC;
			for(int j = 0 ; j < 16; j++){
				StageVariableClass SVC = new StageVariableClass();
				Chapter[i].Stage[j] = SVC;
			}
		}
	}
	public void SetChapter(){
		Chapter = StaticChapterInfor.Chapter;
	}
	public void SetChapOnOff(int i, string onff){
		if(i < Cinfor.Length){
			Cinfor[i].SetChapOnOff(onff);
		}
	}
	public void SetChapterStartCount(int i, int count){
		if(i < Cinfor.Length){
			Cinfor[i].SetChapterStartCount( count);
		}
	}
	
	public void SetStageOnOff(int i, int j, string onoff){
		if( i < Cinfor.Length){
			Cinfor[i].SetStageOnOff(j, onoff);
		}
	}
	
	/// <summary>
	/// Copies data for the first Cinfor.Length chapters, with all 16 stages each.
	/// </summary>
	public void SetChapterInformation(){	
		for( int i = 0 ; i < Cinfor.Length; i++){
			Cinfor[i].SetChapterName(Chapter[i].ChapterName);
			for( int j = 0 ; j < 16 ; j++){
				Cinfor[i].SetStageXmlName(j, Chapter[i].Stage[j].StageXmlName);
				Cinfor[i].SetStageEx(j, Chapter[i].Stage[j].StageEx);
				Cinfor[i].SetStageStarCount(j, Chapter[i].Stage[j].StageStarCount);
			}
		}
	}
	
	private void SetAttribute(XmlDocument xmlFile,XmlNode OBJNode, string Attribute, string Value){
		XmlElement xmlAttribute = xmlFile.CreateElement(Attribute);
		xmlAttribute.InnerText = Value;
		OBJNode.AppendChild(xmlAttribute);
	}
	/// <summary>
	/// An index beyond Cinfor returns false instead of throwing.
	/// </summary>
	public bool GetChapOnOff(int i){
		if(i < Cinfor.Length){
			return Cinfor[i].GetChapOnOffFlag();
		}
		return false;
	}
	
	public int GetChapCount(){
		return Chapter.Length;
		
	}
	public int GetStageStar(int i, int j){
		if(i < Cinfor.Length){
			return Chapter[i].Stage[j].StageStarCount;
		}
		return 0;
	}
	
	public bool GetBossStage(int i){
		if( i < Cinfor.Length){
			// Stage index 15 is the last of the 16 stages.
			return Cinfor[i].GetStageIMG(15);
		}
		return false;
	}
	
}
