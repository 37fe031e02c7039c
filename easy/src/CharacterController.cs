/*
 * Drives a character-card selection screen, showing one card at a time by CharacterNum.
 * SetCharCenter must run first: through SetStart it fetches the shared controllers from
 * StaticUIInfor and copies each character entry into a CharacterState card that tracks an owned
 * flag and a chosen flag. It then marks the owned kinds reported by UC and shows the requested
 * card. A click runs SetChoice. For an owned card this toggles the choice; for an unowned card it
 * records the index and price with SetBuy and opens a "CharBuy" yes/no popup. SetCharBuy later
 * pays the price and saves, and the current choice is mirrored into StaticGameInfor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain record for one character; the value string holds the purchase price, which SetChoice
/// parses as an int.
/// </summary>
public struct CharacterInfor{
	private int CharNum;
	private string CharName;
	private string CharAttribute;
	private string CharValue;
	public void SetCharNum(int i){ CharNum = i;}
	public int  GetCharNum(){ return CharNum;}
	public void SetCharName(string flag){ CharName = flag;}
	public string GetCharName(){ return CharName;}
	public void SetCharAttribute(string ex){ CharAttribute = ex;}
	public string GetCharAttribute(){ return CharAttribute;}
	public void SetCharValue(string value){ CharValue = value; }
	public string GetCharValue(){ return CharValue;}
}
/// <summary>
/// Pairs a character record with its owned flag (HaveFlag) and chosen flag (ChoiceFlag).
/// </summary>
public struct CharacterState{
	private CharacterInfor Character;
	private bool HaveFlag;
	private bool ChoiceFlag;
	public CharacterState(int i){
		HaveFlag = false; ChoiceFlag = false;
		this.Character = new CharacterInfor();
	}
	public void SetCharacter(CharacterInfor charinfor){
		this.Character = charinfor;
	}
	public CharacterInfor GetCharInfor(){ return this.Character; }
	public void SetChoiceFlag(bool flag){ this.ChoiceFlag = flag;}
	public bool GetChoiceFlag(){ return this.ChoiceFlag;}
	public void SetHaveFlag(bool flag){ this.HaveFlag = flag;}
	public bool GetHaveFlag(){ return this.HaveFlag;}
}


public class CharacterController : MonoBehaviour {
		
	private WorldMapController WMC;
	private PopUpOnOff UI; 
	private LablePrint LB;
	private UpDateUser UC;
	
	/// <summary>
	/// Indices of owned characters from UC.GetCharKind; each is used directly as an index into
	/// CharCardArr.
	/// </summary>
	List<int> CharKind;
	
	CharacterState[] CharCardArr;
	
	CharacterInfor[] Character;
	
	//[SYSTEM]현재 카드 이미지 번호
	int CharacterNum;
	//현재 개체 선택
	int ChoiceIndex;
	int ChoiceValue;
	//[GUI] 개체 이미지
	public GameObject Rook;
	//[GUI] 캐릭터 이미지
	public UISprite CharImg;
	//[GUI] 선택용 버튼
	public UISprite Button;
	public GameObject ChoiceButton;
	
	string CharName;
	void OnClick(){
		SetChoice();
	}
	void Awake () {
		StaticUIInfor.CC = this.gameObject.GetComponent<CharacterController>();
	}
	
	
	////////////////////////////
	
	public void SetCharCenter(int index, bool flag){
		SetStart();
		
		// With flag false, only SetStart runs, so the cards are rebuilt with every flag cleared
		// and the shown card is not refreshed.
		if(flag){
			for( int i = 0 ; i < CharKind.Count ; i++){
				CharCardArr[CharKind[i]].SetHaveFlag(true);
			}
			
			this.CharacterNum = index;
			SetCardChoice(true);
			SetStaticChoice(true);
			SetCardInfor();
			CharName = "";
			
			StaticGameInfor.CharNum = this.CharacterNum;
			StaticGameInfor.CharName = CharCardArr[this.CharacterNum].GetCharInfor().GetCharName();
		}
	}
	
	void SetStart(){
		UC = StaticUIInfor.UC;
		LB = StaticUIInfor.LB;
		WMC = StaticUIInfor.WMC;
		UI = StaticUIInfor.UI;
		UC = StaticUIInfor.UC;
		Character = StaticUIInfor.Character;
		
		SetStaticChoice(false);
		SetCharacterInfor();
		CharKind = UC.GetCharKind();
	}
	
	//[SYSTEM] 시스템에 개체 정보 저장용(캐릭터 선택창 갯수에 맞게)
	void SetCharacterInfor(){
		CharCardArr = new CharacterState[StaticUIInfor.Character.Length];
			
		for( int i = 0 ; i < CharCardArr.Length ; i++){
			CharCardArr[i] = new CharacterState();
			CharCardArr[i].SetCharacter( Character[i] );
		}
	}
	//[GUI]카드 겉모습, 캐릭터 모습, 선택 버튼
	void SetCardInfor(){
		// The sprite name is the character name plus "_Clear"; for example, the name "Cat" selects
		// sprite "Cat_Clear".
		CharName = CharCardArr[this.CharacterNum].GetCharInfor().GetCharName() +"_Clear";
		this.CharImg.spriteName = CharName;
		
		
		
		LB.SetCharName( CharCardArr[CharacterNum].GetCharInfor().GetCharName());
		SetChoiceButton(GetChoiceFlag());
		// The Rook object is shown only over unowned cards, and the price label is updated only
		// for them.
		SetRook(!GetHaveFlag());	
		if(GetHaveFlag()){
			
		}else{	
			LB.SetCharValue(CharCardArr[CharacterNum].GetCharInfor().GetCharValue());
		}
		
	}
	
	//[SYSTEM]카드와 from에 넘겨줌 지금 카드의 고유번호, 제어권부여
	public void SetChoice(){
		// Three cases are handled. Owned and chosen deselects. Owned and unchosen first clears
		// every other choice, so at most one card is chosen. Unowned and unchosen starts a
		// purchase. Unowned but chosen does nothing.
		if(GetHaveFlag() && GetChoiceFlag()){	
			SetCardChoice(false);
			SetStaticChoice(false);
			SetChoiceButton(false);
			
		}else if(GetHaveFlag() && !GetChoiceFlag()){
			CharChoiceChack();
			SetCardChoice(true);
			SetStaticChoice(true);
			SetChoiceButton(true);
		
			StaticGameInfor.CharNum = this.CharacterNum;
			StaticGameInfor.CharName = CharCardArr[ this.CharacterNum].GetCharInfor().GetCharName();
		}
		else if(!GetHaveFlag() && !GetChoiceFlag()){
			// int.Parse throws a FormatException if the stored value is not an integer string.
			SetBuy(CharacterNum, int.Parse(CharCardArr[CharacterNum].GetCharInfor().GetCharValue()));
			UI.OnYesNoPopup( "CharBuy");		
		}
		
		
	}
	
	
	/// <summary>
	/// Because CharCardArr holds structs, calling a setter through the array index changes the
	/// stored element itself, not a copy.
	/// </summary>
	void CharChoiceChack(){
		for(int i = 0 ; i < CharCardArr.Length ; i++){
			if( CharCardArr[i].GetChoiceFlag()){
				CharCardArr[i].SetChoiceFlag(false);
			}
		}
	}
	
	public void SetCardChoice(bool flag){
		CharCardArr[this.CharacterNum].SetChoiceFlag(flag);
	}
	public void SetStaticChoice(bool flag){
		StaticGameInfor.CharChoFlag = flag;
	}
	
	//[GUI] 선택 버튼 On Off
	public void SetChoiceButton(bool flag){
			ChoiceButton.SetActive(flag);
			if(flag){
				Button.spriteName = "SelectButton";	
			}else{
				Button.spriteName = "CharChoButton";
			}	
		
	}
	
	//[GUI] 개체 Imange(RooK)를 On Off 해줌
	public void SetRook(bool flag){
		 Rook.SetActive(flag);
	}
	
	//[SYSTEM] 카드 정보에서 값을 돌려줌
	public bool GetHaveFlag(){
		return CharCardArr[CharacterNum].GetHaveFlag();	
	}
	public bool GetChoiceFlag(){
		return CharCardArr[CharacterNum].GetChoiceFlag();	
	}
	
	
	
	//[GUI]
	void SetLeftChange(){
		// The bounds keep CharacterNum within 0 to Length-1; at either end the call does nothing.
		if(CharacterNum - 1 >= 0){
			CharacterNum--;
			SetCardInfor();
		}
	}
	
	void SetRightChange(){
		if(CharacterNum + 1 < CharCardArr.Length ){
			CharacterNum++;
			SetCardInfor();
		}
	}
	
	
	////////////
	
	
	public bool SetCharBuy(){
		
		// The purchase goes ahead only if the remaining fish cover ChoiceValue: 100 fish and a
		// price of 80 succeeds and leaves 20, while a price of 120 returns false with nothing
		// changed.
		if(LB.GetRemainderFish() - ChoiceValue >= 0){
			WMC.LifeAdd(-ChoiceValue);
			LB.UpdateRemainderFish(true,0);
			CharCardArr[ChoiceIndex].SetHaveFlag(true);
			// The bought card now reads as owned and unchosen, so SetChoice takes its select
			// branch for the card at CharacterNum.
			SetChoice();
			SetRook(false);
			WMC.SetCharacterAdd(ChoiceIndex);
			WMC.SaveUser();
			return true;
		}else{
			return false;
		}
		
	}
	
	/// <summary>
	/// Stores the pending purchase; SetCharBuy reads these two values later.
	/// </summary>
	public void SetBuy(int index, int value){
		ChoiceIndex = index;
		ChoiceValue = value;		
	}
}
