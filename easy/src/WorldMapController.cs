/*
 * Runs the world map scene. Start takes shared controllers from StaticUIInfor, loads chapter,
 * character, mission and coupon data only when no static copy exists, and restores the user. It
 * then recharges lives for the time spent away and opens the popup that StaticChapterInfor.WMView
 * names. Each frame, Update counts down the 300-second life timer and the ad cooldown. LifeCount,
 * Second and AdSecond are held here and written back to UC by SaveUser. OnApplicationPause saves
 * on pause and recharges on resume. The stage and boss flags set from outside decide which result
 * popup PuzzleClaer or BossRockOn shows.
 */
using UnityEngine;
using System.Collections; // To handle ArrayLists

/// ----------[MSC]----------
/// 0 : 스테이지 플레이개수
/// 1 : 스테이지 사망개수
/// 2 : 그래들 그네 실행횟수
/// 3 : 아이템 루팅횟수
/// 4 : 플레이 중 점프 횟수
/// 5 : 아이템 사용 횟수
/// 6 : 정해진 스테이지 플레이, 달성하면 코인획득
/// 7 : 도토리모으기
/// 8 : 정해진 보스 스테이지 개수 플레이, 달성하면 코인획득
/// 9 : 구매한 비행기로 시작, 달성하면 코인획득
/// 10 : 일일미션, 자동지급
/// <summary>
/// 월드맵 관리.
/// - 메인
/// - User정보 저장.
/// </summary>

public class WorldMapController : MonoBehaviour {
    /// <summary>
    /// These private references, together with LB, are filled from StaticUIInfor in Start, so every
    /// method that uses them depends on Start having run.
    /// </summary>
    private TimeReSet TRS;    //  시간 리셋
    private PopUpOnOff UI;    //  팝업 객체.
    private MissionController MSC;  // 미션 객체.
    private UpDateUser UC;    //  유저 정보.
    private UpDateChapter UDC;//  챕터 정보.
    private CameraController WCC;//  줌 & 드레그 객체.

    public UpDateCharacter UDChar;    //  캐릭터 정보.  Object
    public UpDateMission UDMiss;    //  미션 정보.    Object
    public UpdateCoupon CPI;  // 쿠폰 정보 팝업 오브젝트
    private LablePrint LB; //  라벨   정보.

    public ItemSlot IS; // 아이템 슬롯.

    public GameObject[] Chapter;  // 챕터 개수.

    public ChapterPuzz[] PuzzleCS;
    /// <summary>
    /// Set by SetChapterInfor to the chapter index that was last looked up.
    /// </summary>
    private int ChapIndex; // 현재 들어간 챕터의 Index.

    private bool StageClaerFlag;  // 스테이지 클리어시 다시플레이 막기위한 Flag.
    private bool NextChapterFlag; // 다음챕터 모드시 넘어가기위한 Flag
    private bool BossClaerFlag;   // 보스 클리어시 확인 Flag
    private bool BossRockClaerFlag; // 보스 클리어시 봉인해제를 위한 Flag

    private string LifeTime;
    /// <summary>
    /// Seconds left until the next life arrives. It counts down in Update and restarts at 300.
    /// </summary>
    private float Second;
    /// <summary>
    /// Seconds left before the incentive ad can be used again; AdClickPopUp refuses while it is
    /// above 0.
    /// </summary>
    private float AdSecond;
    private int LifeCount,LifeMax;

    public GameObject TutorialObj;

    /// <summary>
    /// Set on pause so that a resume recharges lives only after a pause this object has seen.
    /// </summary>
    private bool HomeBtnflag;
    private bool homeflag;

    public UIInput Coupon;  // 쿠폰 입력창.
    public TapJoyManager tapjoymanager;
    public UnityAdsHelper UAH;

    void Awake() {
        // Publishes this instance through StaticUIInfor so that other objects can reach it once
        // Awake has run.
        StaticUIInfor.WMC = this.gameObject.GetComponent<WorldMapController>();
    }
    /// <summary>
    /// 월드맵 리셋
    /// </summary>
    public void SetStaticInfor() {
        // -1 means nothing is selected: PuzzleChake treats a PuzzleNum of -1 as an error, and
        // SetPuzzle skips it.
        StaticChapterInfor.ChapterIndex = -1;
        StaticChapterInfor.ChapterName = null;
        StaticChapterInfor.PuzzleNum = -1;
        StaticChapterInfor.StageStar = 0;
        StaticChapterInfor.StageRock = false;
        StaticChapterInfor.StageInfor = null;
        StaticChapterInfor.StageXML = null;
        StaticChapterInfor.Clear = false;
    }
    /// <summary>
    /// 초기 세팅.
    /// </summary>
    void Start () {
        //  static에서 가져오기
        UDC  = StaticUIInfor.UDC;
        UC   = StaticUIInfor.UC;
        LB   = StaticUIInfor.LB;
        UI   = StaticUIInfor.UI;
        WCC  = StaticUIInfor.WCC;
        MSC  = StaticUIInfor.MSC;
        TRS  = StaticUIInfor.TRS;
        // Integer division sets a 16:9 height: width 1280 gives 80*9 = 720, and width 1000 gives
        // 62*9 = 558.
        Screen.SetResolution(Screen.width, Screen.width/16*9, true);

        // When static chapter data already exists, as after returning from a stage, the map is
        // rebuilt from it instead of reloading XML.
        if (StaticChapterInfor.Chapter == null) {
            //  챕터 정보 불러오기.
            UDC.LoadXML();
        } else {
            UDC.SetChapter();
            UDC.SetChapterInformation();
        }
        //  캐릭터 정보 불러오기.
        if(StaticUIInfor.Character == null)
            UDChar.LoadXML();

        // 미션정보 불러오기
        if (StaticUIInfor.AchiMission == null) {
            UDMiss.AchiLoadXML();
        }
        if (StaticUIInfor.DWMission == null) {
            UDMiss.DWLoadXML();
        }


        GPGSManager.Instance.LogIn();
        MSC.SetMission();

        // 쿠폰정보 불러오기
        if (StaticUIInfor.CPInfor == null)
        {
            CPI.CouponLoadXML();
        }

        // Everything in this block depends on a successful user load. If the load fails, LifeCount
        // and LifeMax keep their earlier values, which are still passed to UI.SetLife below.
        if (UC.LoadXML(UDC.GetChapCount())) {
            string str;
            str = StaticChapterInfor.WMView;

            LifeCount = UC.GetLife();
            LifeMax   = UC.GetLifeMax();
            // LifeMax has to be read before this call, because SetLifeCharge caps against it.
            LifeCount = SetLifeCharge(LifeCount);

            SetAdSecond();

            // Each in-game mission flag is reported once with a count of 1 and then cleared, so
            // reloading the scene does not count it again.
            if(StaticUIInfor.InGameDWMission[4]){
                MSC.MissionChack(4,1);
                StaticUIInfor.InGameDWMission[4] = false;
            }
            if(StaticUIInfor.InGameAchiMission[4]){
                MSC.AchievementChack(4,1);
                StaticUIInfor.InGameAchiMission[4] = false;
            }
            // Any other WMView value opens no popup. ReadyPopUp and PuzzlePopUp set WMView back to
            // "WorldMap" so that the next load is a plain one. Random.Range(0, 100) returns 0 to
            // 99, so "< 28" succeeds in 28 of 100 cases.
            switch (str) {
            case "WorldMap":
                SetStaticInfor();

                // Ad Random 팝업 ( 28% )
                if (UnityEngine.Random.Range(0, 100) < 28) {
                    UI.OnYesNoPopup("UnityAds");
                }
                UI.SetLoading();
                break;
            case "ReadyPopUp":
                SetChapterPopUp(SetChapterInfor(StaticChapterInfor.ChapterIndex));
                PuzzleChake();
                // Ad Random 팝업 ( 28% )
                if (UnityEngine.Random.Range(0, 100) < 28) {
                    UI.OnYesNoPopup("UnityAds");
                }
                StaticChapterInfor.WMView = "WorldMap";
                UI.SetLoading();
                break;
            case "PuzzlePopUp":
                // 일일미션 5번, 스테이지 플레이 횟수.
                if(StaticUIInfor.InGameDWMission[5]){
                    MSC.MissionChack(5,1);
                    StaticUIInfor.InGameDWMission[5] = false;
                }
                SetChapterPopUp(SetChapterInfor(StaticChapterInfor.ChapterIndex));
                PuzzleClaer();
                StaticChapterInfor.WMView = "WorldMap";
                UI.SetLoading();
                break;
            }

            // 구글 리뷰: 씬로드 완료시. 실행할 수 있는 움직임이 있으면.
            if (!UC.GetGoogleReviewFlag() && UC.GetGoogleReviewInt() >= 0)
            {
                MSC.CallGoogle("GoogleReview", UC.GetGoogleReviewInt());
            }
        }
        // A true flag hides the tutorial object.
        StaticGameInfor.FTutorialOnOffFlag = UC.GetTutorialflag();
        if(StaticGameInfor.FTutorialOnOffFlag)
        {
            TutorialObj.SetActive(false);
        }
        else
        {
            TutorialObj.SetActive(true);
        }

        UI.SetLife(LifeCount, LifeMax);
        UI.UpdateLifeLB(LifeCount);
        BGMManager.Instance.SetStart();
        BGMManager.Instance.SoundStop();
        BGMManager.Instance.Stop();
        BGMManager.Instance.PlayBGM("FLIPFLIP_WORLDMAP");
        UI.SetSecnePopUpOnFlag(true);
    }
    /// <summary>
    /// 스테이지 진입
    /// </summary>
    private ChapterInformation SetChapterInfor(int Index) {
        ChapIndex = Index;

        for (int i = 0; i < Chapter.Length; ++i) {
            if (Chapter[i].GetComponent<ChapterInformation>().ChapIndex == ChapIndex)
                return Chapter[i].GetComponent<ChapterInformation>();
        }
        return null;
    }


    /// <summary>
    /// 시간 차등 하트 충전.
    /// </summary>
    private int SetLifeCharge(int life) {
        ReSetChack();

        if (life < LifeMax) {
            if (TRS.GetSecond() - UC.GetSecond() > UC.GetAloneSecond()) {
                Second = TRS.GetSecond() - UC.GetSecond() - UC.GetAloneSecond();
                life += ((int)Second / 300) + 1;
                Second = 300.0f - (Second % 300);
            }
            else {
                Second = UC.GetAloneSecond() - (TRS.GetSecond() - UC.GetSecond());
            }
            if (life > LifeMax) {
                life = LifeMax;
            }

        }

        return life;
    }
    //Ad오브젝트 시간 계산.
    private void SetAdSecond() {
        if(UC.GetAdSecond() > 0) {
            if (TRS.GetSecond() - UC.GetSecond() > UC.GetAdSecond()) {
                AdSecond = 0;
                UC.SetAdSecond(0);
            }
            else {
                AdSecond = UC.GetAdSecond() - (TRS.GetSecond() - UC.GetSecond());
                UC.SetAdSecond((int)AdSecond);
            }
        }

    }
    /// <summary>
    /// Restores the once-a-day allowances. The ad counter is reset too, so AdClick starts its
    /// reward ladder again.
    /// </summary>
    private void ReSetDay() {
        UC.SetLadderflag(true);
        UC.SetCouponGetFlag(true);
        UC.SetIncentiveAdFlag(true);
        UC.SetAdCount(0);
        UC.SetAdSecond(0);
        UC.ReSetDayMission();

        // 일일 미션 체크
        MSC.MissionChack(10, 1);
    }
    private void ReSetWeek() {
        UC.ReSetWeekMission();
    }

    /// <summary>
    /// 6 AM is the reset boundary. For the weekday with index d (Monday 0 to Sunday 6), the week
    /// resets when TRS.GetDay() &gt; d, or when it equals d and the saved hour UC.GetHour() is
    /// before 6. On Monday this also requires the current hour to be 6 or later. For example, on
    /// Wednesday a day value of 3 resets the week, and 2 resets it only if the saved hour is below
    /// 6.
    /// </summary>
    private void ReSetChack() {
        switch (System.DateTime.Now.DayOfWeek.ToString()) {
            case "Monday":
                if(System.DateTime.Now.Hour >= 6){
                    if (TRS.GetDay() > 0) {
                        ReSetWeek();
                    }
                    else if(TRS.GetDay() == 0 && UC.GetHour() < 6) {
                        ReSetWeek();
                    }
                }
                break;
            case "Tuesday":
                if(TRS.GetDay() > 1) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 1 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;	
            case "Wednesday":
                if(TRS.GetDay() > 2) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 2 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;
            case "Thursday":
                if(TRS.GetDay() > 3) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 3 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;
            case "Friday":
                if(TRS.GetDay() > 4) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 4 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;
            case "Saturday":
                if(TRS.GetDay() > 5) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 5 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;
            case "Sunday":
                if(TRS.GetDay() > 6) {
                    ReSetWeek();
                }
                else if(TRS.GetDay() == 6 && UC.GetHour() < 6) {
                    ReSetWeek();
                }
                break;    
        }
        // Daily reset: with a day value of 0, it happens only when the 6 AM boundary was crossed
        // today. With 1, it happens if it is now past 6 or the save was before 6; at 5 AM with a
        // save at 8, nothing resets. With more than 1, it always resets.
        if(TRS.GetDay() == 0){
            if(System.DateTime.Now.Hour >= 6 && UC.GetHour() < 6) {
            ReSetDay();
            }
        }
        else if(TRS.GetDay() == 1) {
            if(System.DateTime.Now.Hour >= 6 || UC.GetHour() < 6) {
                ReSetDay();
            }
        }
        else if(TRS.GetDay() > 1) {
            ReSetDay();
        }

    }

	void Update () {
        // The Escape key, which is the Android back button, is handed to the popup controller.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UI.GetPopUp();
        }
        // When the timer drops below 0, it restarts at 300 and one life is added. The display
        // splits the seconds: 125.4 shows "2:" and 5.4. At the maximum the timer is held at 300,
        // so the next loss of a life starts a full interval.
        if (LifeCount < LifeMax) {
            Second -= Time.deltaTime;
            if (Second < 0) {
                Second = 300.0f;
                LifeAdd();
            }
            UI.SetTimer((int)(Second / 60) + ":", (Second % 60));
        }
        else {
            Second = 300.0f;
            UI.SetTimer("MAX");
        }

        if (AdSecond > 0) {
            AdSecond -= Time.deltaTime;
        }
        else {
            AdSecond = 0.0f;
            UC.SetAdSecond((int)AdSecond);
        }

        // 1초마다 바뀌지는 값 Food Label 처리
        if (UI.GameStartPopup.activeInHierarchy)
        {
            UI.UpdateFoodLB();
            UI.SetScrollLock();
        }
	}



    /// <summary>
    /// 하는 충전
    /// </summary>
    public void LifeAdd() {
        LifeCount++;
        UC.SetLife(LifeCount);
        UI.UpdateLifeLB(LifeCount);
    }
    public void LifeAdd(int reward) {
        LifeCount += reward;
        UC.SetLife(LifeCount);
        UI.UpdateLifeLB(LifeCount);
    }
    /// <summary>
    /// This replaces LifeCount with reward instead of adding to it. The second check reads the
    /// stored life after the first may have set it, so a reward larger than the maximum runs both
    /// branches. A stored life exactly at the maximum runs neither.
    /// </summary>
    public void InAppClassAdd(int reward) {
        if (UC.GetLife() < UC.GetLifeMax())
        {
            LifeCount = reward;
            UC.SetLife(LifeCount);
            LB.SetLifeLB(LifeCount, LifeCount);
        }
        if (UC.GetLife() > UC.GetLifeMax())
        {
            LB.UpdateFishMax(reward);
        }
    }
    /// <summary>
    /// 하트 Get
    /// </summary>
    public int GetLifeCount() {
        return LifeCount;
    }
    /// <summary>
    /// 인앱 팝업
    /// </summary>
    public void SetInAppPopUp(string msg) {
        UI.OnOKPopup(msg);
    }
    /// <summary>
    /// 좌표체크.
    /// </summary>
    public void SetLeftieflagChange() {
        UC.SetLeftieflag(!UC.GetLeftieflag());
        LB.SetLeftieLB(UC.GetLeftieflag());
    }
    /// <summary>
    /// 좌표체크.
    /// </summary>
    public bool GetLeftieflag() {
        return UC.GetLeftieflag();
    }

    /// <summary>
    /// 챕터 눌렀을 경우, 팝업 켜주기. 
    /// </summary>
    public bool SetChapterPopUp(ChapterInformation myCI) {
        if (myCI != null) {
            UI.OnChapterPopUp(myCI.GetChapName(), myCI.GetStarCount());
            SetPuzzle(myCI);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 퍼즐 설정
    /// </summary>
    private void SetPuzzle(ChapterInformation myCI) {
        for (int i=0;i<PuzzleCS.Length;++i) {
            PuzzleCS[i].SetStart(myCI);
        }
        if (StaticChapterInfor.PuzzleNum >= 0) {
            PuzzleCS[StaticChapterInfor.PuzzleNum].SetChoice();
        }
    }
    /// <summary>
    /// 보스 체크.
    /// </summary>
    public void PuzzleChake() {
        if (!GetBossClaer() && !GetStageClear()) {
            bool Error = true;
            int Num;
            Num = StaticChapterInfor.PuzzleNum;
            if (Num == 15)
                Error = StageCheck();
            if (Error && Num != -1) {
                LifeMax = UC.GetLifeMax();
                UI.OnGameStartPopUp(UC.GetLastPick(), StaticChapterInfor.StageStar, Num + 1, LifeCount, LifeMax);
            }
            else if (Error)
                UI.OnOKPopup("StageChakeErr");
        }	
    }
    /// <summary>
    /// The chapter needs at least 25 stars; 24 shows BossErr and returns false.
    /// </summary>
    private bool StageCheck() {// 스테이지 체크

        if (UC.GetChapStarCount(StaticChapterInfor.ChapterIndex) < 25) {
            UI.OnOKPopup("BossErr");
            return false;
        }
        return true;
    }
    /// <summary>
    /// 퍼즐 눌렀을 때 강제로 껐을 때 처리.
    /// </summary>
    public void PuzzleChoiceErr() {
        // SetChoice is called again only on puzzles that report themselves as chosen.
        for (int i = 0; i < PuzzleCS.Length; ++i) {
            if(PuzzleCS[i].GetPuzzleChoice())
                PuzzleCS[i].SetChoice();
        }
    }
    /// <summary>
    /// 스테이지 입장.
    /// - 먼저 하트 체크.
    /// - 최종 다듬고. 저장.
    /// </summary>
    public void SetGameStart() {
        int Life;
        Life = UI.GetFish();
        Life -= 2;
        if (Life >= 0) {
            if (StaticGameInfor.CharChoFlag == true) {
                StaticGameInfor.RLJoyStickFlag = UC.GetLeftieflag();
                //  오늘의 미션 1번
                MSC.MissionChack(0, 1);

                MSC.MissionChack(6, 1);
                MSC.AchievementChack(0, 1);

                // 일일 미션 3번
                if (StaticChapterInfor.PuzzleNum == 15)
                    MSC.MissionChack(8, 1);

                // 누른 아이템 불러오기.
                IS.SetSelectItem();

                LifeCount = Life;           //  남은 피쉬
                UC.SetLastPick(StaticGameInfor.CharNum);    //  마지막으로 플레이 한 캐릭터 저장.
                SaveUser();                 //  저장.
                UI.SetLoadGame();           //  스테이지 입장.
            }
            else {
                UI.OnOKPopup("CharChoErr");
            }
        }
        else {
            UI.OnYesNoPopup("LifeZero");
        }
    }
    /// <summary>
    /// 스테이지 Clear
    /// </summary>
    private void PuzzleClaer() {
        if (StageClaerFlag) {
            // Ad Random 팝업 ( 33% )
            if (UnityEngine.Random.Range(0, 100) < 33) {
                UI.OnOKPopup("FacebookShareAds");
            }
            else {
                UI.OnOKPopup("StageClear");
            }
        }
        else if(BossClaerFlag){
            UI.OnOKPopup("BossClear");
        }
    }
    /// <summary>
    /// 보스 클리어 & 다이아몬드 슬롯 열기
    /// </summary>
    public void BossRockOn() {

        // The stage flag is cleared first so that PuzzleChake can open the start popup again.
        StageClear(false);
        if (BossRockClaerFlag) {
            UI.OnOKPopup("BossRockOn");
        }
        else
        {
            // Ad Random 팝업 ( 28% )
            if (UnityEngine.Random.Range(0, 100) < 28)
            {
                UI.OnYesNoPopup("UnityAds");
            }
        }

    }


    /// <summary>
    /// 겜 플레이 상황 확인 함수.
    /// </summary>
    public void StageClear(bool flag) {
        StageClaerFlag = flag;
    }
    public void BossRockClaer(bool flag) {
        BossRockClaerFlag = flag;
    }
    public void BossClaer(bool flag) {
        BossClaerFlag = flag;
    }
    public void NextChapter(bool flag) {
        NextChapterFlag = flag;
    }
    public bool GetStageClear() {
        return StageClaerFlag;
    }
    public bool GetBossClaer() {
        return BossClaerFlag;
    }
    private bool GetNextChapter() {
        return NextChapterFlag;
    }

    /// <summary>
    /// 유저 정보 저장.
    /// </summary>
    public void SaveUser() {

        UC.SetLife(LifeCount);
        UC.SetAloneSecond((int)Second);
        UC.SetAdSecond((int)AdSecond);
        BGMManager.Instance.SetUserSound();
        WCC.SetCameraPos();
        UC.xmlSave();
    }

    /// <summary>
    /// 쿠폰 입력 처리.
    /// </summary>
    private void GetMessage() {
        // The coupon allowance is renewed once a day by ReSetDay.
        if (!UC.GetCouponGetFlag()) {
            UI.OnOKPopup("CouponEnd");
            return;
        }
        // SetCouponInfor returns a reward amount or an error key. Any other string shows no popup.
        switch (UC.SetCouponInfor(Coupon.label.text)) {
            case "5":
                LifeAdd(5);
                SaveUser();
                UI.OnOKPopup("Coupon5");
                break;
            case "10":
                LifeAdd(10);
                SaveUser();
                UI.OnOKPopup("Coupon10");
                break;
            case "20":
                LifeAdd(20);
                SaveUser();
                UI.OnOKPopup("Coupon20");
                break;
            case "30":
                LifeAdd(30);
                SaveUser();
                UI.OnOKPopup("Coupon30");
                break;
            case "40":
                LifeAdd(40);
                SaveUser();
                UI.OnOKPopup("Coupon40");
                break;
            case "CouponGetErr":
                UI.OnOKPopup("CouponGetErr");
                break;
            case "CouponNumErr":
                UI.OnOKPopup("CouponNumErr");
                break;
        }
    }
    /// <summary>
    /// 캐릭터 추가.
    /// </summary>
    public void SetCharacterAdd(int CharNum) {
        UC.SetCharacterAdd(CharNum);
        // CharNum - 1 suggests character numbers start at 1, with achievement slots starting at 0.
        MSC.ChapterAchiChack(3, CharNum - 1);
    }
    /// <summary>
    /// 보스 클리어 연출.
    /// </summary>
    public void BossClaerAnim() {
        BossClaer(false);
        UI.OffChapterPopUp(false);
        if (NextChapterFlag) {
            UI.OnOKPopup("BossClearAnim");
        }
        else {
            UI.OnNoticePopup("ToBeC");
        }
    }
    /// <summary>
    /// 다음 챕터 팝업.
    /// </summary>
    public void NextPopUp() {
        // ChapterIndex is used both as a position in the Chapter array for the camera and as the
        // ChapIndex that SetChapterInfor searches for.
        StaticChapterInfor.ChapterIndex++;
        WCC.SetCameraUpdate(Chapter[StaticChapterInfor.ChapterIndex].transform.position);
        SetChapterPopUp(SetChapterInfor(StaticChapterInfor.ChapterIndex));
    }
    public void CafeURL() {
        Application.OpenURL("https://community.example/flipflip");
    }
    public void HomPageURL() {
        Application.OpenURL("https://notice.example/flipflip/notice");
    }
    public void CoummunityURL() {
        Application.OpenURL("https://community.example/flipflip");
    }
    public void GoogleReviewURL() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.flipflip");
    }
    /// <summary>
    /// 홈 버튼 처리.
    /// </summary>
    public void OnApplicationPause(bool pause) {
        // The pause branch records the current time and saves. On resume, the save stores the
        // timer as it was at pause, and SetLifeCharge then credits the lives earned while away.
        if (pause) {
            UC.SetNowTime();
            SaveUser();
            HomeBtnflag = true;
        }
        else if (!pause && HomeBtnflag) {
            SaveUser();
            LifeCount = SetLifeCharge(LifeCount);
            UC.SetLife(LifeCount);
            UI.UpdateLifeLB(LifeCount);
            HomeBtnflag = false;
        }
    }
    /// <summary>
    /// 튜토리얼 시작.
    /// </summary>
    public void StartGame() {
        // Stage XML "100" is the stage that SetTutorial loads.
        StaticChapterInfor.StageXML = "100";
        UC.SetLastPick(StaticGameInfor.CharNum);
        SaveUser();
        UI.SetTutorial();
    }
    public void TBPopUp(string missiontext) {
        UI.OnThreeButtonPopup(missiontext);
    }
    /// <summary>
    /// 구글 리뷰 처리.
    /// </summary>
    public void SetGoogleReview(bool flag, bool intflag) {
        // Accepting the review grants 10 lives and opens the store page. Otherwise the next prompt
        // is delayed by adding 10 to the counter, or stopped for good with -1, which Start's ">=
        // 0" check skips.
        UC.SetGoogleReviewFlag(flag);
        if (flag) {
            LifeAdd(10);
            GoogleReviewURL();
        }
        if (intflag) {
            UC.SetGoogleReviewInt(UC.GetGoogleReviewInt() + 10);
        }
        else {
            UC.SetGoogleReviewInt(-1);
        }
        SaveUser();
    }
    /// <summary>
    /// 광고 버튼 팝업.
    /// </summary>
    private void AdClickPopUp() {
        // A running cooldown shows its remaining seconds. Without one, the once-a-day flag
        // decides.
        if (AdSecond <= 0) {
            if (UC.GetIncentiveAdFlag()) {
                UI.OnYesNoPopup("IncentiveAd");
            }
            else {
                UI.OnOKPopup("IncentiveAdErr");
            }
        }
        else {
            UI.OnOKPopup("IncentiveAdErr", (int)AdSecond);
        }
    }
    /// <summary>
    /// 광고 보상 지급.
    /// </summary>
    public void AdClick() {
        // Rewards escalate with each view: 5 lives, a ladder, 10 lives, a ladder, then 15 lives.
        // The cooldowns are 300, 900, 1800 and 3600 s. The fifth view uses up the day's allowance.
        // Once the count reaches 5, no case matches, but the user is still saved.
        switch (UC.GetAdCount()) {
            case 0:
                UI.OnOKPopup("IncentiveAd5");
                LifeAdd(5);
                AdSecond = 300.0f;
                break;
            case 1:
                UI.OnOKPopup("IncentiveAdLadder");
                UC.SetLadderflag(true);
                AdSecond = 900.0f;
                break;
            case 2:
                UI.OnOKPopup("IncentiveAd10");
                LifeAdd(10);
                AdSecond = 1800.0f;
                break;
            case 3:
                UI.OnOKPopup("IncentiveAdLadder");
                UC.SetLadderflag(true);
                AdSecond = 3600.0f;
                break;
            case 4:
                UI.OnOKPopup("IncentiveAd15");
                LifeAdd(15);
                AdSecond = 0.0f;
                UC.SetIncentiveAdFlag(false);
                break;
        }
        if (UC.GetAdCount() < 5) {
            UC.SetAdCount(UC.GetAdCount() + 1);
        }
        SaveUser();
    }
    private void GoogleAchivement() {
        GPGSManager.Instance.Showachevement();
    }
    public void GoogleAchi(int i) {
        UC.GoogleAchi(i);
    }
    private void OpenOffewal() {
        UI.OnOKPopup("Offewall");
    }
    public void TapJoySpend() {
        tapjoymanager.TapJoySpenDCurrency();
    }
}
