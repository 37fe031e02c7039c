/*
 * Tracks the tile-change button for other scripts. During Ready or GamePlaying, and only when the
 * auto flag is off, a press swaps the sprite and sets the click flag. The release clears the flag
 * and calls the tile controller's CollChangeCTA. During ItemInvoke with the player down, a press
 * calls the cash item's Wing(false) instead.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	// UI.
	public UISprite RButton;
	public UISprite JButton;

	private UISprite TileButton;
	private GameController GC;
	private PlayerController PC;
	private TileController TC;
	private CashItem CIC;
	private int GGUCount;
	private bool ButtonFlag;
	private bool AutoFlag;

	void Awake() {
		StaticGameInfor.BT = this.gameObject.GetComponent<Button>();
    }
	
	// Use this for initialization
	void Start () {
		// Start reads references from StaticGameInfor, so their owners must have registered in
		// their own Awake first.
		TC = StaticGameInfor.TC;
		GC = StaticGameInfor.GC;
		CIC = StaticGameInfor.CIC;
		PC = StaticGameInfor.PC;
		
		SetButton(StaticGameInfor.RLJoyStickFlag);
	}


	void SetButton(bool flag){
		if(flag){
			TileButton = JButton;
		}else{
			TileButton = RButton;
		}
	}

	// Tile Change Button
	public void OnPress(bool flag){
		if((GC.GS == GameState.GamePlaying || GC.GS == GameState.Ready) && !AutoFlag){
			if(flag){
				TileButton.spriteName = "FlipButtonD";
				ButtonFlag = true;
			}else{
				TileButton.spriteName = "FlipButtonU";
				ButtonFlag = false;
				TC.CollChangeCTA();
			}
		}else if((GC.GS == GameState.ItemInvoke) && PC.GetPlayerDownflag()){
			ButtonFlag = true;
			CIC.Wing(false);
		}
	}
	public bool GetButClickFlag(){
		return ButtonFlag;
	}

	// effect
	public bool GetAutoClickFlag(){
		return AutoFlag;
	}
	public void SetAutoClickFlag(bool flag){
		AutoFlag = flag;
	}
}
