using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 쿠폰정보를 읽어 오는 클래스
/// </summary>

public class UpdateCoupon : MonoBehaviour {

	CouponInfor[] CPInfor;	// 쿠폰인포 CPInfor 구조체 배열로 만든다.

	TextAsset textAsset;

	int count;

	private string COUPONKIND;
	
	static Dictionary<string, int> iq;
	
	/// <summary>
	/// Loads the coupon XML.
	/// 쿠폰 정보 XML을 읽어옴.
	/// </summary>
	/// <returns>
	/// True if the coupon XML was loaded.
	/// </returns>
	public bool CouponLoadXML() {

		try
		{
			textAsset = Resources.Load ("Xml/Coupon", typeof(TextAsset)) as TextAsset;

			// XMLReader : 일정 경로의 XML을 파싱하는 리더
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(textAsset.ToString()));

			int i = 0;
			while(xmlReader.Read()) {

				if(xmlReader.NodeType==XmlNodeType.Element){

					// CouponKind_0 keeps i at 0 and CouponKind_1 moves it to 1, so records must
					// appear in order.
					COUPONKIND = "COUPONKIND_" + (i + 1);

					if(xmlReader.Name.ToUpper().Trim() == COUPONKIND) {
						i++;
					}

					switch(xmlReader.Name.ToUpper().Trim()) {

					case "COUNT":
						// COUNT has to precede the coupon fields, because it allocates CPInfor.
						count = int.Parse(xmlReader.ReadString());
						SetAchiMissionIndex(count);
						break;
					case "COUPONNUM":
						CPInfor[i].SetCouponNum(SetDecrypt(xmlReader.ReadString()));
						break;
					case "STARTDAY":
						CPInfor[i].SetStartDay(SetDecrypt(xmlReader.ReadString()));
						break;
					case "ENDDAY":
						CPInfor[i].SetEndDay(SetDecrypt(xmlReader.ReadString()));
						break;
					case "LIFE":
						CPInfor[i].SetLife(SetDecrypt(xmlReader.ReadString()));
						break;
					}
				}
			}

			xmlReader.Close();

			StaticUIInfor.CPInfor= CPInfor;

			return true;
		}
		catch (System.Exception e) {
			Debug.Log(e.Message);
			return false;
		}

	}

	/// <summary>
	/// Sets the achi mission index.
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	private void SetAchiMissionIndex(int count) {
		// Exactly count slots. More CouponKind records than Count throws and makes CouponLoadXML
		// return false.
		CPInfor = new CouponInfor[count];

		for(int i = 0; i < CPInfor.Length; i++){
			CPInfor[i] = new CouponInfor();
		}
	}

	//Decrypt String(쉬운암호화 풀기)
	private string SetDecrypt(string Value) {
		return easy.Crypto.Decrypt(Value);
	}
}
