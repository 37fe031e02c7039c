/*
 * Sets up a breakable tile's sprite and animator. When the player or a Mongchi-tagged object
 * leaves its trigger during play, it plays a sound, clears its slot in the TileController grid and
 * plays BrokenAnim, whose completion deactivates the parent. SetStart must run first, since GC, TC
 * and AC are only set there.
 */
using UnityEngine;

public class BrokenTile : MonoBehaviour {
	//타일, 타일 컨트롤러 타일 인덱스
	private TileParent TP;
	
	private TileController TC;
	
	private AniMatorController AC;
	
	//게임 컨트롤러
	private GameController GC;
	
	//타일 인덱스
	private int ThisIndexI, ThisIndexJ;
	
	public void SetStart(int theme, string sprite, int i, int j){
		SetScript();
		
		
		TP.GetSprite(theme).SetSprite(sprite);
		
		AC = TP.GetAnimCtrl();
		AC.SetAnimator();
		AC.SetTheme1Anim(theme);
		
		ThisIndexI = i;
		
		ThisIndexJ = j;
	}
	
	void SetScript(){
		TP = gameObject.GetComponent<TileParent>();
		
		TC = StaticGameInfor.TC;

		GC = StaticGameInfor.GC;
	}
	

	void OnTriggerExit(Collider other){
		if(GC.GetGamePlaying()){//게임 상태가 플레이 경우
			if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Mongchi")){
				BGMManager.Instance.PlayOnShotBGM("Sound_Broken");
				
				TC.SetTileArray(null, ThisIndexI, ThisIndexJ);
				AC.AnimPlay("BrokenAnim");
			}
		}
	}
}
