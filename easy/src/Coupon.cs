/*
 * Runs an on-screen form for entering coupon data and appends each saved coupon to the Coupon.xml
 * resource. Start loads the file once: the count under FlipFlip/Coupon/Count sizes the CPI array
 * with one spare slot, and each CouponKind_i element is decrypted into its slot. Save copies the
 * four form fields into the spare slot and rewrites the whole file with every value encrypted. It
 * then grows the array so the next save has a fresh slot, with Count and LoadFlag carrying that
 * state between steps.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class Coupon : MonoBehaviour {
	TextAsset textAsset;	// xml에서의 TextAsset 변수 (XML를 읽어오기 위해 만든 TextAsset 변수 선언)
	
	CouponInfor[] CPI;

	private string CouponNum;
	private string StartDay;
	private string EndDay;
	private string Life;

	private bool LoadFlag;

	private int Count;

	private void Awake() {

		CouponNum = string.Empty;
		StartDay = string.Empty;
		EndDay = string.Empty;
		Life = string.Empty;

		Debug.Log("SetStart");
	}
	
	private void Start() {
		xmlLoad();		// Coupon.xml 문서를 쓰거나 읽을 수 있음.
	}
	
	private void OnGUI() {
		// GUI.Window must be redrawn in every OnGUI call. It centers a 400-pixel window
		// horizontally, puts its top edge 350 pixels above the vertical middle, and lets Set draw
		// its contents.
		GUI.Window(0, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 350, 400, 400), Set, "SET");
	}

	/// <summary>
	/// Unity passes the window id here. Each TextField returns the edited text, so assigning it
	/// back every frame keeps the user's input.
	/// </summary>
	private void Set(int stageNum) {		// 쿠폰 창을 만드는 함수
		
		GUI.Label(new Rect(50, 50, 100, 20), "CouponNum :");
		CouponNum = GUI.TextField(new Rect(150, 50, 200, 20), CouponNum);	// 출력 데이터 값
		
		GUI.Label(new Rect(50, 80, 100, 20), "StartDay :");
		StartDay = GUI.TextField(new Rect(150, 80, 200, 20), StartDay);
		
		GUI.Label(new Rect(50, 110, 100, 20), "EndDay :");
		EndDay = GUI.TextField(new Rect(150, 110, 200, 20), EndDay);
		
		GUI.Label(new Rect(50, 140, 100, 20), "Life :");
		Life = GUI.TextField(new Rect(150, 140, 200, 20), Life);
		
		if (GUI.Button(new Rect(160, 300, 80, 30), "Save")) {
			xmlSave();			// 저장 버튼 구현
		}
	}
	
	//XML 데이터 파일을 불러와서 화면상에 뿌려줌
	private void xmlLoad() {
		
		textAsset = Resources.Load("Xml/Coupon", typeof(TextAsset)) as TextAsset;
		
		// With no resource, Count 0 gives a one-slot array, so the first save writes a single
		// coupon.
		if (textAsset == null) {
			Debug.Log("textAsset == null");
			Count = 0;
			SetCPI();
			LoadFlag = false;
		}
		else {
			XmlDocument xmlDoc = new XmlDocument ();
			
			xmlDoc.LoadXml (textAsset.text);	// 파일명의 .xml과 .text의 문서를 가져와서 변수에 대입
			LoadFlag = true;
			
			// Count sits under FlipFlip/Coupon, while the coupons themselves are CouponKind_0 to
			// CouponKind_(Count-1), siblings of Coupon directly under FlipFlip, matching the
			// layout xmlSave writes.
			XmlNodeList LoadIndex = xmlDoc.SelectNodes("/FlipFlip/Coupon/Count");
			
			if (LoadIndex[0].InnerText != null) {
				Count = int.Parse(LoadIndex[0].InnerText);
				SetCPI();
				
				for(int i = 0; i < Count; i++) {		// Count는 쿠폰데이터의 양
					XmlNodeList LoadCouponNum = xmlDoc.SelectNodes("/FlipFlip/CouponKind_" + i + "/CouponNum");
					XmlNodeList LoadStartDay = xmlDoc.SelectNodes("/FlipFlip/CouponKind_" + i + "/StartDay");
					XmlNodeList LoadEndDay = xmlDoc.SelectNodes("/FlipFlip/CouponKind_" + i + "/EndDay");
					XmlNodeList LoadLife = xmlDoc.SelectNodes("/FlipFlip/CouponKind_" + i + "/Life");

					Debug.Log(SetDecrypt(LoadStartDay[0].InnerText));
					Debug.Log(SetDecrypt(LoadEndDay[0].InnerText));
					Debug.Log(SetDecrypt(LoadLife[0].InnerText));

					CPI[i].SetCouponNum(SetDecrypt(LoadCouponNum[0].InnerText));
					CPI[i].SetStartDay(SetDecrypt(LoadStartDay[0].InnerText));
					CPI[i].SetEndDay(SetDecrypt(LoadEndDay[0].InnerText));
					CPI[i].SetLife(SetDecrypt(LoadLife[0].InnerText));
				}

			}
			else {
				Debug.Log("CouponCount[0] != null");
			}			
		}
	}

	private void SetCPI() {
		// The array holds one slot more than Count: with Count 2, slots 0 and 1 hold loaded
		// coupons and slot 2 waits for the form values of the next save.
		CPI = new CouponInfor[Count + 1];
		
		for (int i = 0; i < CPI.Length; i++) {
			CPI[i] = new CouponInfor();
		}
	}

	//Encrypt String(쉬운암호화 암호)
	private string SetEncrypt(string Value) {
		return easy.Crypto.Encrypt(Value);
	}
	
	//Decrypt String(쉬운암호화 풀기)
	private string SetDecrypt(string Value) {
		return easy.Crypto.Decrypt(Value);
	}

	/// <summary>
	/// Sets the attribute.
	/// </summary>
	private void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value) {
		XmlElement item = xmlFile.CreateElement(Attribute);
		Value = SetEncrypt(Value);
		item.InnerText = Value;
		OBJNode.AppendChild(item);
	}

	//xml 데이터 셋팅 작업
	public void xmlSave() {
		//xml 문서 생성		
		XmlDocument xmlFile = new XmlDocument();
		xmlFile.AppendChild(xmlFile.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		
		XmlNode Node = xmlFile.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty);
		xmlFile.AppendChild(Node);
		XmlNode Editor = xmlFile.CreateNode(XmlNodeType.Element, "Coupon", string.Empty);
		Node.AppendChild(Editor);
		XmlElement Element = xmlFile.CreateElement("Count");
		// A loaded file gains one coupon, so its Count becomes Count + 1; without a file, the
		// single new coupon makes it 1.
		if (LoadFlag) {
			
			if(LoadFlag) {
				
				Element.InnerText = (Count + 1).ToString();
			}
			else {
				
				Element.InnerText = (Count + 1).ToString();
			}
		}
		else {
			Element.InnerText = "1";
		}
		Editor.AppendChild(Element);

		// Count indexes the spare last slot, so the form values become the newest coupon.
		CPI[Count].SetCouponNum(CouponNum);
		CPI[Count].SetStartDay(StartDay);
		CPI[Count].SetEndDay(EndDay);
		CPI[Count].SetLife(Life);
		
		// Writes every slot, including the new one; with Count 2 this produces CouponKind_0 to
		// CouponKind_2 next to a Count of 3.
		for(int i = 0; i < CPI.Length; i++) {
			XmlNode CouponKind = xmlFile.CreateNode(XmlNodeType.Element, "CouponKind_" + i, string.Empty);
			Node.AppendChild(CouponKind);				
			
			SetAttribute(xmlFile, CouponKind, "CouponNum", CPI[i].GetCouponNum());
			SetAttribute(xmlFile, CouponKind, "StartDay", CPI[i].GetStartDay());
			SetAttribute(xmlFile, CouponKind, "EndDay", CPI[i].GetEndDay());
			SetAttribute(xmlFile, CouponKind, "Life", CPI[i].GetLife());
		}
		
		// The target is the same Resources asset that xmlLoad reads through
		// Resources.Load("Xml/Coupon").
		xmlFile.Save(Application.dataPath + "/Resources/" + "Xml/Coupon" + ".xml");

		// The saved coupon now counts as loaded, and a new spare slot takes the next one.
		Count = CPI.Length;
		System.Array.Resize(ref CPI, Count + 1);
		LoadFlag = true;
		
		Debug.Log("SaveEnd");
	}
}
