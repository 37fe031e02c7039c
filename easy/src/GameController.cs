using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	public Camera CAMERA;
	public GameMode1 GM1;
	public GameMode2 GM2;
	public GameMode3 GM3;
	public GameState GS;

	private TileController TC;
	private PlayerController PC;
	private LablePrint LB;
	private List<FlipTile> FTL;

	// bar UI
	public PopUpOnOff UI;
	public UnityEngine.GameObject ClockUI;
	public UnityEngine.GameObject ScoreUI;
	public UnityEngine.GameObject PoolingUI;

	public UISprite ClockBar;
	public UISprite ScoreBar;
	public UISprite PoolingBar;

	public TweenScale StartScale;

	public UISpriteAnimation BarBGAnim;
	public UISpriteAnimation BarStAnim;
	public UISpriteAnimation BarAnim;

	public BuffList BL;

	private GameObject EnPOP;

	// play mode
	public float LimitTime;
	private int AllTileCount;
	public int AllOBJCount;
	public int FixOBJCount;
	public float PoolingRegenTime;
	public float RegenPoolingSpeed;
	public float RegenPoolingHoldTime;
	
	// button count
	private int ButtonCount;
	public UnityEngine.GameObject Infinite;
	public UnityEngine.GameObject StopButton;

	// game result text
	private string FailText;

	// result
	private int GetScore;
	private int multiple;
	private int MyScore;
	private int AdversaryScore;
	private bool ClearFlag;
	private float GameTime;
	private int FlipTileCount;
	private int DleOBJCount;
	private int tempFixOBJCount;
	private int tempGetScore;

	//Pooling
	public GameObject PoolingPrefab;

	// active bar;
	private float BarPersent;
	
	// Pooling Regen
	public GameObject Map;
	public GameObject[] FixTile;
	public GameObject[] ReJenIcon;
	private int ReJenIndex;

	// cash icon
	public UISprite[] CashItemSlot;

	// Notic
	public GameObject ReadyText;
	public GameObject GoText;
	private bool NoticeFlag;

	// GameUpEffect
	public GameObject[] GGUEffect;

	// FlagList
	private bool LimitTime10Flag;
	private bool ReadyFlag;
	private bool GoFlag;

	void Awake() {
		// Other scripts fetch this through StaticGameInfor in their Start. GS stays None until
		// SetStartGS, so Update does nothing before then.
		StaticGameInfor.GC = this.gameObject.GetComponent<GameController>();
		GS = GameState.None;
    }

	/// <summary>
	/// Picks a notice popup from PuzzleNum and ChapterIndex. When a popup is shown, NoticeFlag is
	/// left unchanged, so the Ready intro waits until a caller sets it through SetNoticeFlag. When
	/// nothing matches, the flag is set at once.
	/// </summary>
	void SetNotice(){
		switch(StaticChapterInfor.PuzzleNum){
		case 0:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("LimitTime");
			}else if(StaticChapterInfor.ChapterIndex == 2){
				UI.OnNoticePopup("Pooling1");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else if(StaticChapterInfor.ChapterIndex == 10){
				UI.OnNoticePopup("Mole");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 1:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("ItemTile");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 2:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Fail2");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 3:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Broken");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 4:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Fail2");
			}else if(StaticChapterInfor.ChapterIndex == 2){
				UI.OnNoticePopup("Pooling1");
			}else if(StaticChapterInfor.ChapterIndex == 11){
				UI.OnNoticePopup("Sticky");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 5:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("LimitTime");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 6:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Fail1");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 7:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Count");
			}else if(StaticChapterInfor.ChapterIndex == 3){
				UI.OnNoticePopup("Cannon");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 8:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Triple");
			}else if(StaticChapterInfor.ChapterIndex == 2){
				UI.OnNoticePopup("Pooling2");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else if(StaticChapterInfor.ChapterIndex == 11){
				UI.OnNoticePopup("Sticky");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 9:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Fail1");
			}else if(StaticChapterInfor.ChapterIndex == 2){
				UI.OnNoticePopup("Pooling2");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 10:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Score");
			}else if(StaticChapterInfor.ChapterIndex == 10){
				UI.OnNoticePopup("Mole");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 11:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("ItemTile");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 12:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Score");
			}else if(StaticChapterInfor.ChapterIndex == 11){
				UI.OnNoticePopup("Sticky");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 13:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Teleport");
			}else if(StaticChapterInfor.ChapterIndex == 8){
				UI.OnNoticePopup("Trap");
			}else if(StaticChapterInfor.ChapterIndex == 11){
				UI.OnNoticePopup("Sticky");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 14:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("LimitTime");
			}else if(StaticChapterInfor.ChapterIndex == 2){
				UI.OnNoticePopup("Pooling2");
			}else if(StaticChapterInfor.ChapterIndex == 3){
				UI.OnNoticePopup("Cannon");
			}else{
				SetNoticeFlag(true);
			}
			break;
		case 15:
			if(StaticChapterInfor.ChapterIndex == 0){
				UI.OnNoticePopup("Boss");
			}else{
				SetNoticeFlag(true);
			}
			break;
		default:
			SetNoticeFlag(true);
			break;
		}
	}

	public void SetNoticeFlag(bool flag){
		NoticeFlag = flag;
	}

	/// <summary>
	/// Turns on the bar for a mode given by name; an unknown name does nothing. LimitTimeMode's bar
	/// animations start frozen at zero frames per second until the intro sets them to 1.
	/// </summary>
	public void SetBarUI(string gs) {
		switch(gs){
		case "LimitTimeMode":
			ClockUI.SetActive(true);
			BarBGAnim.enabled = true;
			BarAnim.enabled = true;
			BarStAnim.enabled = true;
			SetBarAnimFrame(0);
			break;
		case "PoolingRegen":
			PoolingUI.SetActive(true);
			ReJenIndex = 0;
			break;
		case "GetScoreMode":
			ScoreUI.SetActive(true);
			ScoreBar.fillAmount = 0;
			break;
		}
	}
		
	/// <summary>
	/// Fetches TC, PC and LB, which Update, SetButtonCount and CatchButtonCount use, so those must
	/// already be registered in the static holders.
	/// </summary>
	public void SetStartGS(int mapsize, int count){
		TC = StaticGameInfor.TC;
		PC = StaticGameInfor.PC;
		LB = StaticUIInfor.LB;
		
		GS = GameState.Ready;
		
		FTL = StaticGameInfor.FlipTileList;
		
		SetButtonCount(count);
		LB.SetButtonCountLB(ButtonCount);
		
		// Sizes the orthographic camera to the map, e.g. mapsize 9 gives a half-height of 4 world
		// units.
		CAMERA.orthographicSize = (mapsize - 1) * 0.5f;
		EnPOP = UI.EnvironmentPopUp;

		UI.SetSecnePopUpOnFlag(false);

		SetNotice();

		// Copies one sprite name per cash slot, so ItemName needs at least as many entries as
		// CashItemSlot.
		if(StaticGameInfor.ItemName != null){
			for(int i=0; i<CashItemSlot.Length;i++)
				CashItemSlot[i].spriteName = StaticGameInfor.ItemName[i];
		}
	}

	/// <summary>
	/// Only the limits for the current GM2 are stored. In PoolingRegen, LimitTime becomes the
	/// interval between regenerations rather than a deadline for the whole round.
	/// </summary>
	public void SetStartTime(float LT, float O3T, float O3S, float O3HT){
		switch(GM2){
		case GameMode2.LimitTimeMode:
			LimitTime = LT;
			break;
		case GameMode2.PoolingRegen:
			LimitTime = O3T;
			RegenPoolingSpeed = O3S;
			RegenPoolingHoldTime = O3HT;
			PoolingRegenTime = O3T;
			break;
		}
	}

	public void SetStartCount(int AOC, int FOC){
		AllOBJCount = AOC;
		FixOBJCount = FOC;
	}
	
	public void SetNorTileCount(int count){
		// With '>' in CheckGM3, the round is won on the count-th flip: 10 tiles give AllTileCount
		// 9, and the win comes at FlipTileCount 10.
		if(GM3 == GameMode3.AllTileFlipMode){
			AllTileCount = count-1; // start tile index 0
			FlipTileCount = 0;
		}else if(GM3 == GameMode3.FixTileFlipMode){
			SetFixTileFlipMode();
			FlipTileCount = 0;
		}else if(GM3 == GameMode3.GetScoreMode){
			// The score goal is twice the tile count, e.g. 30 tiles need 60 points.
			GetScore = count * 2;
			FlipTileCount = 0;
		}else if(GM3 == GameMode3.AllOBJDeleteMode){
			SetOBJCount();
		}
	}
	void SetOBJCount(){
		// Counts the four object lists at setup time. Pooling objects added later by regeneration
		// do not raise this goal.
		AllOBJCount = StaticGameInfor.Mole.Count + StaticGameInfor.Tachi.Count + StaticGameInfor.Mongchi.Count + StaticGameInfor.Pooling.Count;
	}

	void SetFixTileFlipMode(){
		// Every FixTile object is marked through SetFixTileFlag, and their number becomes the
		// goal.
		AllTileCount = FixTile.Length;
		for(int i=0; i<AllTileCount;i++){
			FixTile[i].GetComponent<FlipTile>().SetFixTileFlag();
		}
	}

	void SetBarAnimFrame(int i){
		BarBGAnim.framesPerSecond = i;
		BarAnim.framesPerSecond = i;
		BarStAnim.framesPerSecond = i;
	}

	void SetBarUI(){
		switch(GM2){
		case GameMode2.GetScoreMode:
			// Integer division happens before the float product, so the bar moves in whole percents,
			// e.g. 7*100/40 = 17 gives 0.17.
			BarPersent = (tempGetScore*100) / GetScore * 0.01f;
			ScoreBar.fillAmount = BarPersent;
			break;
		case GameMode2.LimitTimeMode:
			// Fraction of time left, e.g. LimitTime 60 and GameTime 57 give 0.05. Below 0.1, the
			// bar animations speed up to 15 frames per second.
			BarPersent = (LimitTime-GameTime)*100 / LimitTime * 0.01f;
			if(BarPersent < 0.1f){
				SetBarAnimFrame(15);
			}
			ClockBar.fillAmount = BarPersent;
			break;
		case GameMode2.PoolingRegen:
			// Progress within the current regen interval. With LimitTime 20, ReJenIndex 1 and
			// GameTime 25, 15 of 20 seconds remain, so BarPersent is 0.75 and the bar shows 0.25,
			// filling as the next spawn nears.
			BarPersent = (LimitTime-(GameTime-(LimitTime*ReJenIndex)))*100 / LimitTime * 0.01f;
			PoolingBar.fillAmount = 1 - BarPersent;
			break;			
		}
	}

	// button count
	public int GetButtonCount(){
		return ButtonCount;
	}
	public void SetButtonCount(int count){
		// Zero or less means unlimited presses: the count is stored as -1 and the Infinite marker
		// is shown.
		if(count > 0){
			ButtonCount = count;
		}else{
			ButtonCount = -1;
			Infinite.SetActive(true);
		}
		LB.SetButtonCountLB(ButtonCount);
	}
	public void CatchButtonCount(){
		// From -1 the count only moves further from zero, so Update's out-of-presses check never
		// fires in unlimited mode.
		ButtonCount = ButtonCount - 1;
		LB.SetButtonCountLB(ButtonCount);
	}

	// Update is called once per frame
	void Update () {
		// Escape and Q both open the popup through UI.GetPopUp, whatever the state.
		if(Input.GetKeyDown(KeyCode.Escape)){
			// android back button
			UI.GetPopUp();
		}
		if(Input.GetKeyDown(KeyCode.Q)){
			// keyboard skip button
			UI.GetPopUp();
		}

		switch(GS){
		case GameState.None:
			break;

		case GameState.Ready:
			// Text
			if(NoticeFlag && !EnPOP.activeInHierarchy){
				GameTime += Time.deltaTime;
				if(!ReadyFlag){
					BGMManager.Instance.PlayOnShotBGM("VoiceReady");
					ReadyFlag = true;
				}
				if(GameTime > 1){
					ReadyText.SetActive(false);
					GoText.SetActive(true);
					if(!GoFlag){
						BGMManager.Instance.PlayOnShotBGM("VoiceGo");
						GoFlag = true;
					}
					if(GameTime > 2){
						GameTime = 0;
						GoText.SetActive(false);
						SetBarAnimFrame(1);
						PC.SetCharacterAttribute();
						SetGamePlaying();
					}
				}
			}
		break;

		case GameState.GamePlaying:
			GameTime += Time.deltaTime;

			CheckGM2();
			CheckGM3();

			// Pausing freezes both the bar animations and GameTime. The GamePause case resumes
			// play once the popup closes.
			if(EnPOP != null && EnPOP.activeInHierarchy){
				SetBarAnimFrame(0);
				SetGamePause();
			}

			// Out of presses: the first matching mode decides whether its goal is unmet. The tile
			// loops may call SetGameResult once per unflipped tile, each time with the same
			// arguments.
			if(ButtonCount == 0){
				if(GM3 == GameMode3.AllTileFlipMode){
					for(int i=0; i<FTL.Count;i++){
						if(FTL[i].FS == FlipState.NorTile)
							SetGameResult(false,"Button");
					}
				}else if(GM2 == GameMode2.GetScoreMode){
					if(tempGetScore < GetScore)
						SetGameResult(false,"Button");
				}else if(GM3 == GameMode3.FixTileFlipMode){
					for(int i=0; i<FTL.Count; i++){
						if(FTL[i].GetFixTileFlag())
							if(FTL[i].FS == FlipState.NorTile)
								SetGameResult(false,"Button");
					}
				}
			}
			break;
		case GameState.GamePause:
			if(EnPOP != null && !EnPOP.activeInHierarchy){
				SetGamePlaying();
				SetBarAnimFrame(1);
			}
			break;
		case GameState.ItemInvoke:
			break;
		case GameState.GameResult:
			// Environment PopUp Off
			UI.OffEnvironmentPopUp();
			StopButton.SetActive(false);

			if(StaticUIInfor.InGameDWMission != null){
				// Mission slot 5 stays true only if it already was and the round was cleared; any
				// failure clears it.
				if(StaticUIInfor.InGameDWMission[5] && ClearFlag){
					StaticUIInfor.InGameDWMission[5] = true;
				}else{
					StaticUIInfor.InGameDWMission[5] = false;
				}
			}
			
			if(ClearFlag){
				// SetGameResult zeroed GameTime, so the popup waits at least half a second and
				// until the tile controller reports no running animation.
				if(GameTime > 0.5f && !TC.GetAnimFlag()){
					GameTime = 0;
					if(GM1 == GameMode1.MissionMode){
						UI.OnGameResultPopup(ClearFlag, PC.GetSpriteName(), FailText);
						BGMManager.Instance.PlayOnShotBGM("UI_Clear");
						BGMManager.Instance.Stop();
					}else if(GM1 == GameMode1.PVCMode){
						UI.OnGameResultPopup(PC.GetSpriteName(), MyScore, "Boss", AdversaryScore);
						// Achievement slot 4 is set when MyScore beats AdversaryScore by exactly
						// one.
						if(MyScore - AdversaryScore == 1 && StaticUIInfor.InGameAchiMission != null)
							StaticUIInfor.InGameAchiMission[4] = true;
					}
					GS = GameState.None;
				}else{
					GameTime += Time.deltaTime;
				}
			}else{
				if(GameTime > 0.5f && !TC.GetAnimFlag()){
					GameTime = 0;
					UI.OnGameResultPopup(ClearFlag, PC.GetSpriteName(), FailText);

					// A failed round sets mission slot 4.
					if(StaticUIInfor.InGameDWMission != null)
						StaticUIInfor.InGameDWMission[4] = true;
					GS = GameState.None;

					BGMManager.Instance.PlayOnShotBGM("UI_Fail");

					BGMManager.Instance.Stop();
				}else{
					GameTime += Time.deltaTime;
				}
			}
			break;
		}
	}

	public void SetGamePlaying(){
		GS = GameState.GamePlaying;
	}

	public bool GetGamePlaying(){
		if(GS == GameState.GamePlaying){
			return true;
		}else{
			return false;
		}
	}

	public void SetGamePause(){
		GS = GameState.GamePause;
	}

	/// <summary>
	/// Showing index 0 falls back to slot 1 when slot 0 is already showing, so two effects can run
	/// at once. A negative index is ignored.
	/// </summary>
	public void SetGGUEffect(int i, bool flag){
		if(i >= 0){
			if(flag && i == 0 && GGUEffect[0].activeInHierarchy){
				i = 1;
			}
			if(flag)
				GGUEffect[i].transform.position = PC.GetStartTilePosition();
			GGUEffect[i].SetActive(flag);
		}
	}
	
	/// <summary>
	/// PVC scoring. EndTile and StnTile count for the player, and BossTile and ChoTile for the
	/// adversary. The result is always reported as cleared with text "Boss", and the two scores
	/// passed to the popup show the winner.
	/// </summary>
	void CheckGM1(){
		switch(GM1){
		case GameMode1.MissionMode:
			break;
		case GameMode1.PVCMode:
			for(int i=0; i<FTL.Count;i++){
				if(FTL[i].FS == FlipState.EndTile || FTL[i].FS == FlipState.StnTile){
					MyScore++;
				}else if(FTL[i].FS == FlipState.BossTile || FTL[i].FS == FlipState.ChoTile){
					AdversaryScore++;
				}
			}
			SetGameResult(true, "Boss");
			break;
		}
	}
	
	void CheckGM2(){
		switch(GM2){
		case GameMode2.LimitTimeMode:
			if(GetGamePlaying()){
				// The switch to LimitTime10BGM happens once, since LimitTime10Flag is never reset
				// in this class.
				if((LimitTime - GameTime) <= 10 && !LimitTime10Flag){
					BGMManager.Instance.Stop();
					BGMManager.Instance.PlayBGM("LimitTime10BGM");
					LimitTime10Flag = true;
				}
				// AddLimitTime lowers GameTime, which pushes this deadline back.
				if(GameTime > LimitTime){
					if(GM1 == GameMode1.MissionMode){
						SetGameResult(false,"LimitTime");
					}else if(GM1 == GameMode1.PVCMode){
						CheckGM1();
					}
				}else{
					SetBarUI();
				}
			}
			break;
		case GameMode2.GetScoreMode:
			if(tempGetScore >= GetScore){
				SetGameResult(true,"true");
			}
			break;
		case GameMode2.PoolingRegen:
			// A Pooling spawns each time GameTime passes another multiple of LimitTime, one per
			// regen icon. With LimitTime 20 and three icons, spawns come after 20, 40 and 60
			// seconds; after that, only the bar keeps updating. Each spawn hides its icon, is
			// parented to Map and joins StaticGameInfor.Pooling.
			if(GameTime > LimitTime*(ReJenIndex+1) && ReJenIndex < ReJenIcon.Length){
				BGMManager.Instance.PlayOnShotBGM("PoolingRejen");
				GameObject PP = Instantiate(PoolingPrefab, this.transform.position, Quaternion.identity) as GameObject;
				PP.GetComponent<Pooling>().SetStart(RegenPoolingSpeed, RegenPoolingHoldTime, 1);
				PP.transform.parent = Map.transform;
				StaticGameInfor.Pooling.Add(PP);
				ReJenIcon[ReJenIndex].SetActive(false);
				ReJenIndex = ReJenIndex + 1;
			}else{
				SetBarUI();
			}
			break;
		}
	}
	
	void CheckGM3(){
		switch(GM3){
		case GameMode3.None:
			break;
		case GameMode3.GetScoreMode:
			break;
		case GameMode3.AllTileFlipMode:
			if(FlipTileCount > AllTileCount){
				SetGameResult(true,"true");
			}
			break;
		case GameMode3.FixTileFlipMode:
			if(FlipTileCount >= AllTileCount){
				SetGameResult(true,"true");
			}
			break;
		case GameMode3.AllOBJDeleteMode:
			if(DleOBJCount >= AllOBJCount){
				SetGameResult(true,"true");
			}
			break;
		case GameMode3.FixOBJDeleteMode:
			// FixOBJCount comes from SetStartCount, and tempFixOBJCount grows only through
			// DeleteFixOBJCount.
			if(tempFixOBJCount >= FixOBJCount){
				SetGameResult(true,"true");
			}
			break;
		case GameMode3.GetItemMode:
			break;
		}
	}

	public void AddLimitTime(float time){
		// Subtracting from elapsed time adds time: AddLimitTime(5) at GameTime 50 leaves GameTime
		// 45.
		GameTime = GameTime - time;
	}

	/// <summary>
	/// SetFlipTileCount and FlipFixTileCount both add to the counter CheckGM3 compares with
	/// AllTileCount; SetFlipTile overwrites it.
	/// </summary>
	public void SetFlipTileCount(int i){
		FlipTileCount = FlipTileCount + i;
	}
	public void SetFlipTile(int i){
		FlipTileCount = i;
	}
	public int GetTileCount(){
		return FlipTileCount;
	}

	public void FlipFixTileCount(int i){
		FlipTileCount = FlipTileCount + i;
	}

	public void DeleteOBJCount(int i){
		DleOBJCount = DleOBJCount + i;
	}

	public void DeleteFixOBJCount(int i){
		tempFixOBJCount = tempFixOBJCount + i;
	}
	
	//------------------- GetScore -------------------//
	public void SetScore(int Count){
		// Scoring applies only in GetScoreMode. Count picks a multiplier: under 5 gives 1, then 2,
		// 3 and 4 for each next band of five, and 20 or more gives 5, so Count 7 adds 14. Zero or
		// less plays no animation and keeps the last multiplier, so zero adds nothing.
		if(GM2 == GameMode2.GetScoreMode){
			if(Count <= 0){
			}else if(Count < 5){
				multiple = 1;
				ScoreAnim();
			}else if(Count < 10){
				multiple = 2;
				ScoreAnim();
			}else if(Count < 15){
				multiple = 3;
				ScoreAnim();
			}else if(Count < 20){
				multiple = 4;
				ScoreAnim();
			}else if(Count >= 20){
				multiple = 5;
				ScoreAnim();
			}
			
			tempGetScore += Count * multiple;
			SetBarUI();
		}
	}
	
	void ScoreAnim(){
		BGMManager.Instance.PlayOnShotBGM("Sound_Score");
		// Started by name so that a newer score stops the running one, which would turn the
		// tween off early.
		StopCoroutine("StarTween");
		StartCoroutine("StarTween");
	}
	
	IEnumerator StarTween()
	{
		// Runs the StartScale tween for 0.8 seconds, then turns it off.
		StartScale.enabled = true;
		yield return new WaitForSeconds(0.8f);
		StartScale.enabled = false;
	}


	//------------------- Game Over -------------------//
	public void SetGameResult(bool flag, string text){
		// Zeroing GameTime starts the GameResult delay, and text becomes the popup's fail text. A
		// later call in the same frame overwrites an earlier one.
		GameTime = 0;
		ClearFlag = flag;
		GS = GameState.GameResult;
		FailText = text;
	}
	
	//.............................................//
	public void OnBuffList(string ItemName){
		BL.SetBuffListOn(ItemName);
	}
	public void OffBuffList(string ItemName){
		BL.SetBuffListOff(ItemName);
	}
		
	public float GetGameTime(){
		return GameTime;
	}
	
	/// <summary>
	/// Pausing the app closes any notice and opens the environment popup, which makes Update pause
	/// play; resuming leaves them as they are.
	/// </summary>
	public void OnApplicationPause(bool pause){
		if(pause){
			if(UI.NoticePopup.activeInHierarchy){
				UI.OffNoticePopup();
			}
			UI.OnEnvironmentPopUp();
		}
	}
}
