/*
 * During play, hands this slot's sprite name to the cash item controller, then sets the slot
 * sprite to "Alpha".
 */
using UnityEngine;

public class GetCashItem : MonoBehaviour {
	private GameController GC;
	private CashItem CIC;
	public UISprite My;

	// Use this for initialization
	void Start () {
		GC = StaticGameInfor.GC;
		CIC = StaticGameInfor.CIC;
	}

	public void CallItem(){
		if(GC.GetGamePlaying()){
			CIC.BeArousedCashItem(My.spriteName);
			My.spriteName = "Alpha";
		}
	}
}
