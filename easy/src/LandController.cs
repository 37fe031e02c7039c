/*
 * Sets up a land tile from a state string, sprite name, theme and grid position. The sprite is
 * applied first. When the last underscore-separated part of the sprite name starts with "A", the
 * animator is created and the tile is registered with the land animation controller, using that
 * part as its clip name. Only Multi tiles have their child moved.
 */
using UnityEngine;

public class LandController : MonoBehaviour {
	private TileParent TP;

	//지형 상태
	private LandState LS;
	private AniMatorController AC;
	
	private tk2dSprite Child;
	
	private string SpriteName;
	
	private string[] SplitName;
	
	public void SetStart(int theme, string ls, string sprite, int x, int z){	
		TP = gameObject.GetComponent<TileParent>();
		AC = TP.GetAnimCtrl();
		SpriteName = sprite;
		
		if(SetLandState(ls, sprite, theme)){
			// x and z are shifted by −1 and scaled by 0.5. For example, x=3 and z=1 give local
			// (1.0, y, 0), and the child's y is kept.
			Vector3 trans = new Vector3((x-1) * 0.5f,
										TP.GetChild().transform.localPosition.y, 
										(z-1) * 0.5f);
			TP.GetChild().transform.localPosition = trans;
		}
		
	}
	
	public LandState GetLandState(){
		return LS;
	}
	
	bool SetLandState(string ls, string sprite, int theme){
		Child = TP.GetSprite(theme);
		Child.SetSprite(sprite);
		switch(ls){
		case "Single": //단면일 경우
			LS = LandState.Single;
			if(GetAnimFlag(sprite)){
				AC.SetAnimator();
				AC.SetTheme1Anim(theme);
				SetLandArr();
			}
			return false;
		case "Multi": //멀티 일 경우
			LS = LandState.Multi;
			if(GetAnimFlag(sprite)){
				AC.SetAnimator();
				AC.SetTheme1Anim(theme);
				SetLandArr();
			}
			return true;
		case "Fence": //펜스 일 경우
			LS = LandState.Fence;
			return false;
		default:
			return false;
		}
	}
	
	bool GetAnimFlag(string trigger){
		SplitName = trigger.Split('_');
		
		// For "X_A2" the last part "A2" starts with A, so the tile animates. A name with no
		// underscore is checked as a whole.
		if(SplitName[SplitName.Length-1].IndexOf("A") == 0){
			return true;
		}else{
			return false;
		}
	}
	
	void SetLandArr(){
		AC.SetClipName(GetClip(SpriteName));
		// Uses the LandAnimController registered in its Awake, so that object must already exist.
		StaticGameInfor.LC.SetListAdd(TP.GetAnimCtrl());
	}
	
	string GetClip(string clipname){
		string[] tempname = clipname.Split('_');
		return tempname[tempname.Length-1];
	}
}
