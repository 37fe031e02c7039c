using UnityEngine;
using System.Collections;

public class FlipTile : MonoBehaviour {
	public FlipState FS;
	
	private bool TripleFlag;
	
	private GameController GC;
	
	private TileController TC;
	
	private PlayerController PC;
	
	private Item IC;
	
	private Button BT;
	
	private tk2dSprite ChildTile;
	
	private TileParent TP;
	
	public string[] TileTexture;
	
	private AniMatorController AC;

	private string AnimTreege;

	private bool AnimFlag;

	private int TripleAnim;
	
	private bool FixTileFlag;
	
	private bool FixStateFlag;
	
	public void SetStart (int theme) {
		SetScript(theme);
		
		TripleFlag = true;

		TripleAnim = 0;
	}
	
	public void SetStart(int theme, string trigger){
		SetScript(theme);
		
		AC.SetClipName(trigger);

		if(FS == FlipState.BossTile){
			TChangeBossTile();
		}else if(FS == FlipState.EndTile){
			TChangeEndTile();
		}
	}
	
	void SetScript(int theme){
		TP = gameObject.GetComponent<TileParent>();
		
		PC = StaticGameInfor.PC;
		
		TC = StaticGameInfor.TC;

		BT = StaticGameInfor.BT;
		
		GC = StaticGameInfor.GC;
		
		IC = StaticGameInfor.IC;
		
		ChildTile = TP.GetSprite(theme);
		ChildTile.SetSprite(TileTexture[0]);
		
		AC = TP.GetAnimCtrl();
		AC.SetAnimator();
		AC.SetTheme1Anim(theme);
	}

	public void SetFixTileFlag(){
		FixTileFlag = true;
	}
	
	public bool GetFixTileFlag(){
		return FixTileFlag;
	}

	//일반 타일로 바꾸는 함수
	public void TChangeNorTile(){
		ChildTile.SetSprite(TileTexture[0]);
		
		SetFlipState("NorTile");
		
		SetFlipCount(-1);
	}
	
	//끝나는 타일로 바꾸는 함수
	public void TChangeEndTile(){
		if(GC != null && gameObject.tag != "EndTile"){			
			SetFlipCount(1);
		}
		
		
		ChildTile.SetSprite(TileTexture[3]);
	
		SetFlipState("EndTile");
	}
	
	//보스 타일로 바꾸는 함수
	public void TChangeBossTile(){
		SetStpoAnim();
		
		ChildTile.SetSprite(TileTexture[4]);

		SetFlipState("BossTile");
		
		SetTileAnim();
		
	}
	
	//열지는 타일로 바꾸는 함수
	public void TChangeChoTile(){
		// Once the triple sequence reached 3 the tile can no longer become a locked tile.
		if(TripleAnim < 3){
			ChildTile.SetSprite(TileTexture[1]);
		
		
			SetFlipState("ChoTile");
		}
	}
	
	//멈추는 타일로 바꾸는 함수
	public void TChangeStaTile(){		
		ChildTile.SetSprite(TileTexture[2]);
		
		SetFlipState("StnTile");
	}
	
	//연결된 타일로 바꾸는 함수
	public void TChangeTriTile(){
		// Each call plays the next Triple clip; the third call also counts the flip (in a game)
		// and marks the tile done.
		if(TripleAnim < 3){
			
			BGMManager.Instance.PlayOnShotBGM("Sound_TileRot");
			AC.SetClipName("Triple_" + TripleAnim++);
			StartCoroutine("SetTriple");
		}
		
		
		if(TripleAnim == 3){//3번이 되면 
			if(GC != null)
				SetFlipCount(1);
			
			SetFlipState("TripleTile");
		}
	}
	
	
	//타일 애니 메이션 도중에 새로운 타일에 들어 왔을 경우 애님 끊기를 위한 함수
	IEnumerator SetTriple(){
		while(FS != FlipState.NorTile && FS != FlipState.TripleTile){
			yield return new WaitForSeconds (0);
			if(TripleAnim < 3 && FixStateFlag){
				FS = FlipState.NorTile;
			}
		}
	}
	
	/// <summary>
	/// Counts toward the all-tiles goal, or else only for fixed tiles.
	/// </summary>
	void SetFlipCount(int i){
		if(GC.GM3 == GameMode3.AllTileFlipMode){
			GC.SetFlipTileCount(i);
		}else if(FixTileFlag){
			GC.FlipFixTileCount(i);
		}

	}
	
	void SetTag(string tag){
		gameObject.tag = tag;
	}
	
	//타일 상태 입력 함수
	void SetFlipState(string fs){
		switch(fs) {
		case "NorTile" : FS = FlipState.NorTile;
			SetTag("NorTile");
			break;
		case "EndTile" : FS = FlipState.EndTile;
			SetTag("EndTile");
			break;
		case "BossTile" : FS = FlipState.BossTile;
			SetTag("BossTile");
			break;
		case "TripleTile" : FS = FlipState.TripleTile;
			break;
		case "ChoTile" : FS = FlipState.ChoTile;
			break;
		case "StnTile" : FS = FlipState.StnTile;
			break;
		default: break;
		}
	}

	/// <summary>
	/// Raising the tile keeps the effect visible above the ground; the matching clip lowers it
	/// again.
	/// </summary>
	public void SetTileAnim(){
		//애니메이션 오프셋 만들기 위한 그 뭐냐 x축 적으로 0 y축 적으로 1.0가량 올림 이팩트 나타나는 부분 잡기 힘든 문제 해결
		//오프셋 더함
		AC.AddPos(true);
				
		if(FS == FlipState.BossTile){
			if(!TripleFlag){
				AC.AnimPlay("BossTileAnim");
			}
		}else{
			if(!TripleFlag){
				TChangeEndTile();
			}else{
				TChangeTriTile();
			}
			AC.AnimPlay();
		}
	}	
	
	/****잠긴 타일***/
	//플레이어 가 타일 위에 있으면 자동으로 잠김
	//잠그기 버튼 클릭시 플레이어가 있는 타일의 주변 타일 잠김
	//잠금 타일
	void OnTriggerStay(Collider other){
		if(GC != null && GC.GetGamePlaying() && BT != null){
			if(other.gameObject.CompareTag("Player")){//플레이어 가 있으면
				if(FS == FlipState.NorTile ||  FS == FlipState.BossTile){//일반 타일이거나 보스 타일이면
					if(!BT.GetAutoClickFlag()){//자동 클릭 플래그가 false이면
						if(BT.GetButClickFlag()){//버튼 클릭 됬으면 
							TChangeChoTile();
							TC.SetAddCTA(this);
						}//아닐 경우 딜레이
					}else{
						// Under auto click the change is applied at once so the player's frame is
						// not skipped.
						TChangeChoTile();
						TC.SetAddCTA(this);
						
						//한프래임 씹히는 문제 해결 용
						TC.CollChangeCTA();
					}//자동 클릭 플래그가 true이면
				}
			}
		}
	}
	
	//도돌이 껌 클릭 OR 땅가르기 동효 획득
	void OnTriggerEnter(Collider other){
		//자식이 있을 경우 null이 아닐 경우 포탈에서도 호출되서 타일 갱신 오류 발생
		if(GC == null){
			SetTileAnim();
		}
		if(GC != null && GC.GetGamePlaying()){//게임 상태가 플레이 시
			if(FS == FlipState.ChoTile){//타일이 열지는 타일일 경우
				if(other.gameObject.CompareTag("Tachi") || other.gameObject.CompareTag("Mongchi")){//타치 혹은 몽치 일경우
					if(!IC.GetHideItemFlag()){//무적 상태가 아니면
						PC.PlayerDestroy("TileEnemy");
					}
				}
			}else if(FS == FlipState.EndTile){
				if(other.gameObject.CompareTag("Pooling")){
					TChangeNorTile();
				}
			}
			
			if( FS != FlipState.BossTile && !TripleFlag){
				if(other.gameObject.CompareTag("CooCoo")){//쿠쿠 와 충돌하면
					TChangeBossTile();
				}
			}
			
			// FixStateFlag is cleared on enter and set on exit, so it marks that something left
			// the tile.
			if(FixStateFlag){
				FixStateFlag = false;
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(GC != null && GC.GetGamePlaying()){//트리거가 빠지고 플레이 중이면
			if(!FixStateFlag){
				FixStateFlag = true;
			}
		}
	}

	public void SetStpoAnim(){
		AC.AnimFilpStop();
	}
}
