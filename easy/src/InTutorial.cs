/*
 * Runs a step-by-step tutorial stage from one counter, LabelCount. The counter picks the text that
 * SetTipLabel shows, and SetTipLabel calls SetTutorial to move the pointer and finger, toggle
 * overlays and turn joystick input on or off. The counter advances in two ways: SetTouchNext, on a
 * confirm touch, and Update, which watches the player's position, the GGU count and the tile count
 * and guards each milestone with a flag. Start needs the controllers already stored in
 * StaticGameInfor. While the game is playing, Update adds to the time limit every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class InTutorial : MonoBehaviour
{


    private GameController GC;
    private PlayerController PC;
    private TileController TC;
    private Button BT;

    /// <summary>
    /// Gates SetTouchNext. NextCoroutine clears it for 0.3 s after each accepted touch, so a quick
    /// double tap advances only one step.
    /// </summary>
    bool Nextflag;
    /// <summary>
    /// Current step. Values 1 to 27 normally run in order; 19 is also set directly by the four-tile
    /// branch, and 32 and 33 form the retry branch entered from changeTile. A number with no case
    /// in SetTipLabel shows empty text.
    /// </summary>
    int LabelCount;
    public PopUpOnOff UI;
    public Dir4JoyStick TJ;
    public GameObject UiButton;
    public UISprite UiBtn;
    public GameObject fingers;
    public UISprite _fingers;
    public GameObject BG;
    public GameObject tip;
    public UISprite _tip;
    public UILabel TipLabel;
    public GameObject Aim;
    public UISprite _Aim;
    public GameObject charic;
    public UISprite _charic;
    public GameObject clock;
    public GameObject joyBG;
    public GameObject joystickObj;
    public UISprite joystick;
    public SphereCollider joystickCol;
    public GameObject Alim;
    public GameObject Tip5Obj;
    public UILabel TipLabel5;
    public GameObject charicR;
    public GameObject tipR;
    public UISprite _tipR;
    public UILabel tipRLabel;
    public UISprite clockbg;
    public UISprite clockst;
    public UISprite clockin;
    public GameObject clockBG;
    /// <summary>
    /// Player's local position, refreshed every frame and compared by exact value against the
    /// checkpoints in Update.
    /// </summary>
    Vector3 point;
    public GameObject Player;
    /// <summary>
    /// Each case flag lets its position checkpoint fire at most once.
    /// </summary>
    bool case1flag;
    bool case2flag;
    bool case3flag;
    bool btn1flag;
    bool btn2flag;
    bool btn3flag;
    /// <summary>
    /// Blocks the tile-count check at the end of Update. It is set when four tiles are selected or
    /// while changeTile runs, and changeTile clears it again at its end.
    /// </summary>
    bool btnErrorflag;

    /// <summary>
    /// Tiles scanned by changeTile; each one tagged EndTile gets its FlipTile's TChangeNorTile
    /// called.
    /// </summary>
    public GameObject[] mpatile;

    void Awake()
    {
        StaticGameInfor.ItemName = null;
    }
    // Use this for initialization
    void Start ()
    {
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
        TC = StaticGameInfor.TC;
        BT = StaticGameInfor.BT;
        // Needs PC to be set already; the position is read again every frame in Update.
        point = PC.GetPlayerPosition().transform.localPosition;
        SetStart();
    }

    /// <summary>
    /// LabelCount starts at 0, so this shows step 1 with overlays on and the joystick collider off.
    /// The player can only tap through until a later step enables movement.
    /// </summary>
    void SetStart()
    {
        BG.SetActive(true);
        joyBG.SetActive(true);
        clock.SetActive(false);
        UiButton.SetActive(false);
        joystickCol.enabled = false;
        LabelCount = LabelCount + 1;
        SetTipLabel(LabelCount);
        charicR.gameObject.SetActive(true);
        tipR.gameObject.SetActive(true);
        Nextflag = true;
    }

    // Update is called once per frame
    void Update ()
    {
        // Once the tile count reaches 17, both static flags are set on every later frame.
        if(GC.GetTileCount() >= 17)
        {
            StaticGameInfor.FTutorialflag = true;
            StaticChapterInfor.StageRock = true;
        }
        if(GC.GS == GameState.GamePlaying)
        {
            GC.AddLimitTime(1f);
        }
        point = PC.GetPlayerPosition().transform.localPosition;
        // The collider is first enabled at step 3, so reaching x == -1 normally moves step 3 to 4.
        // The collider is turned off again, so movement stops until a tap step re-enables it.
        if (!case1flag && point.x == -1)
        {
            joystickCol.enabled = false;
            LabelCount ++;
            SetTipLabel(LabelCount);
            joyBG.SetActive(true);
            BG.SetActive(true);
            Aim.SetActive(false);
            case1flag = true;
        }
        // Movement is re-enabled at step 6, so reaching x == 2 normally moves step 6 to 7.
        if (!case2flag && point.x == 2)
        {
            joystickCol.enabled = false;
            LabelCount++;
            SetTipLabel(LabelCount);
            joyBG.SetActive(true);
            BG.SetActive(true);
            Aim.SetActive(false);
            case2flag = true;
        }

        // Case 2 also fires at x == 2, so this step waits for text 8, which asks for this point:
        // a player who first reaches x == 2 at z == -2 sees text 7 before it.
        if (!case3flag && LabelCount == 8 && point.x == 2 && point.z == -2)
        {
            joystickCol.enabled = false;
            UiButton.SetActive(true);
            LabelCount++;
            SetTipLabel(LabelCount);
            joyBG.SetActive(true);
            BG.SetActive(true);
            Aim.SetActive(false);
            case3flag = true;
        }

        // A GGU count of 1 normally moves step 12 to 13, and the button's press state is forced
        // off.
        if (!btn1flag && TC.GetGGUCount() == 1)
        {
            LabelCount++;
            SetTipLabel(LabelCount);
            BT.OnPress(false);
            btn1flag = true;
        }
        // Four selected jumps straight to step 19 from wherever the counter is. It also sets
        // btnErrorflag, so the tile-count check below no longer fires.
        if (!btn2flag && TC.GetGGUCount() == 4)
        {
            joystickCol.enabled = false;
            LabelCount = 19;
            SetTipLabel(LabelCount);
            BT.OnPress(false);
            btnErrorflag = true;
            btn2flag = true;
        }
        // Reaching 17 tiles normally moves step 26 to 27.
        if (!btn3flag && GC.GetTileCount() >= 17)
        {
            LabelCount++;
            SetTipLabel(LabelCount);
            BT.OnPress(false);
            btn3flag = true;
        }

        // A tile count from 2 to 4 while btnErrorflag is false halts play and starts changeTile.
        // Setting the flag here stops later frames from starting a second coroutine during its
        // one-second wait. Counts of 1 or 5 and above pass through.
        if(!btnErrorflag && GC.GetTileCount() >= 2 && GC.GetTileCount() <= 4)
        {
            joystickCol.enabled = false;
            GC.GS = GameState.None;
            StartCoroutine(changeTile());
            btnErrorflag = true;
        }
    }


    /// <summary>
    /// Waits one second with play halted, then resets the EndTile tiles and puts the player back at
    /// (2, 0.08, -2). It restores the overlays and shows step 32. btnErrorflag is cleared only at
    /// the end, so the check in Update is re-armed once play resumes.
    /// </summary>
    IEnumerator changeTile()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < mpatile.Length; i++)
        {
            if (mpatile[i].tag.Equals("EndTile"))
            {
                mpatile[i].GetComponent<FlipTile>().TChangeNorTile();
            }
        }
        PC.SetPCpos(new Vector3(2f, 0.08f, -2));
        SetTutorial(10);
        // The next SetTouchNext gives 33, which calls SetTutorial(9) to hide the overlays and
        // enable movement again, so the four-tile attempt can be retried.
        LabelCount = 32;
        SetTipLabel(LabelCount);
        btnErrorflag = false;
        GC.GS = GameState.GamePlaying;
    }

    /// <summary>
    /// 튜토리얼 이미지 확인을 누르면 다음 이미지가 나옴..
    /// </summary>
    public void SetTouchNext()
    {
        // Ignored while NextCoroutine's 0.3 s lock is active. Otherwise the step goes up by one
        // and both the top panel and the text are refreshed.
        if (Nextflag)
        {
			StartCoroutine(NextCoroutine());
            LabelCount = LabelCount + 1;
            SetTopObj(LabelCount);
            SetTipLabel(LabelCount);
        }
    }

    /// <summary>
    /// Steps 15 and 16 show the Tip5Obj panel in place of tip. Steps 1 to 9 hide tip because
    /// charicR and tipR carry the text then, and they leave Tip5Obj alone. Every other step hides
    /// Tip5Obj and shows tip.
    /// </summary>
    void SetTopObj(int num)
    {
        if (num == 15 || num == 16)
        {
            Tip5Obj.SetActive(true);
            tip.SetActive(false);
        }
        else if (num >= 1 && num <= 9)
        {
            tip.SetActive(false);
        }
        else
        {
            Tip5Obj.SetActive(false);
            tip.SetActive(true);
        }
    }

    IEnumerator NextCoroutine()
    {
        Nextflag = false;
        yield return new WaitForSeconds(0.3f);
        Nextflag = true;
    }

    /// <summary>
    /// 텍스트 정보를 가지고 있음..
    /// </summary>
    /// <param name="num">텍스트 순서</param>
    void SetTipLabel(int num)
    {
        // Steps 1 to 9 fill strLabel for tipRLabel; from step 10 on, endLabel is used and strLabel
        // stays empty.
        string endLabel = string.Empty;
        string strLabel = string.Empty;


        switch (num)
        {
            case 1:
                strLabel = "Lets begin! Now here's your character.";
                break;
            case 2:
                strLabel = "Press the arrow button to move the character.";
				SetTutorial(1);
                break;
			case 3:
				strLabel = "Try to move your locations";
				SetTutorial(2);
				break;
            case 4:
                strLabel = "Good Job!";
                break;
            case 5:
                strLabel = "If you press and hold the arrow button you can move further";
				SetTutorial(3);
                break;
            case 6:
                strLabel = "Lets move now~!";
				SetTutorial(4);
                break;
            case 7:
                strLabel = "Well done!";
                break;
            case 8:
                strLabel = "Can you go there, the last point?";
				SetTutorial(5);
                break;
            case 9:
                strLabel = "Awesome!";
                break;

            case 10:
                endLabel = "Next, Let's try to flip the tiles";
                SetCharicTipPos();
                break;
            case 11:
                endLabel = "Press the button to flip the tiles";
				SetTutorial(6);
                break;
            case 12:
				endLabel = "Try to press once";
				SetTutorial(7);
                break;
            case 13:
                endLabel = "Good Job!";
				SetTutorial(8);
                break;
            case 14:
                endLabel = "After pressing the button, the tile is now flipped!";
                break;
            case 15:
                endLabel = "Some tiles requires to be flipped multiple times depending on the situation";
                break;
            case 16:
                endLabel = "You can select multiple tiles by press and hold the flip button while moving.  And release the button to flip the selected tiles";
                break;
            case 17:
                endLabel = "Try to flip 4 tiles at the same time";
                break;
            case 18:
                endLabel = string.Empty;
				SetTutorial(9);
                break;
            case 19:
                endLabel = "Good Job!";
				SetTutorial(10);
                break;
            case 20:
				endLabel = "There is something you need to know";
				SetTutorial(14);
                break;
            case 21:
                endLabel = "You can select and flip any tiles.";
                break;
            case 22:
                endLabel = "But Never let the enemy step on the select tiles";
                break;
            case 23:
                endLabel = "OK!";
                Alim.SetActive(true);
                break;
            case 24:
                endLabel = "Stage time limit can be found in the top left corner of the screen";
				SetTutorial(11);
                break;
            case 25:
                endLabel = "This stage is a time attack mode";
                break;
            case 26:
                endLabel = "Try to flip all the remaining tile";
				SetTutorial(12);
                break;
            case 27:
                endLabel = "Amazing! You get it quickly ";
				SetTutorial(13);
                break;

            // 출구를 찾아 탈출 하세요.
            case 32:
                endLabel = "Try to move your location using the four Arrow button";
                break;
            case 33:
                endLabel = string.Empty;
				SetTutorial(9);
                break;
        }

        // Steps 15 and 16 write TipLabel5 only, leaving the other two labels as they were. Any
        // other step overwrites both, so tipRLabel is blanked from step 10 on.
        if(num == 15 || num == 16)
        {
            TipLabel5.text = endLabel;
        } else
        {
            TipLabel.text = endLabel;
            tipRLabel.text = strLabel;
        }
    }

    /// <summary>
    /// 실질적인 튜토리얼 파트.. 
    /// </summary>
    void SetTutorial(int num)
    {
        // Each case sets overlay and input state for one step, and that state lasts until a later
        // case changes it. The cases therefore depend on their order: for example, 7 hides BG and
        // 8 shows it again. Depth 4 raises the joystick or button above lower-depth widgets while
        // it is highlighted; depth 1 or 0 drops it back.
        switch (num)
        {
            case 1:
                joystick.depth = 4;
                SetFingersPos(-316, -316, -236, -236);
                break;
            case 2:
                joystick.depth = 1;
                fingers.SetActive(false);
                SetArrowpos(-115, -117, 247 , 333);
                joyBG.SetActive(false);
                BG.SetActive(false);
                joystickCol.enabled = true;
                break;
            case 3:
                joystick.depth = 4;
                fingers.SetActive(true);
                break;
            case 4:
                joystick.depth = 1;
                fingers.SetActive(false);
                SetArrowpos(241, 239 , 247 , 333);
                
                joyBG.SetActive(false);
                BG.SetActive(false);
                joystickCol.enabled = true;
                break;
            case 5:
                SetArrowpos(241, 239, -240, -154);
                joyBG.SetActive(false);
                BG.SetActive(false);
                joystickCol.enabled = true;
                break;
            case 6:
                UiBtn.depth = 4;
                SetFingersPos(575 , 575 , -296, -296);
                break;
            case 7:
                UiBtn.depth = 0;
                fingers.SetActive(false);
                joyBG.SetActive(false);
                BG.SetActive(false);
                joystickCol.enabled = false;
                break;
            case 8:
                joyBG.SetActive(true);
                BG.SetActive(true);
                joystickCol.enabled = false;
                break;
            case 9:
                joyBG.SetActive(false);
                BG.SetActive(false);
                charic.SetActive(false);
                tip.SetActive(false);
                joystickCol.enabled = true;
                break;
            case 10:
                joyBG.SetActive(true);
                BG.SetActive(true);
                charic.SetActive(true);
                tip.SetActive(true);
                break;
            case 11:
                joyBG.SetActive(false);
                clock.SetActive(true);
                clockBG.SetActive(true);
                clockbg.depth = 4;
                clockin.depth = 5;
                clockst.depth = 6;
                break;
            case 12:
                joystickObj.SetActive(true);
                UiButton.SetActive(true);
                clockBG.SetActive(false);
                BG.SetActive(false);
                charic.SetActive(false);
                tip.SetActive(false);
                joystickCol.enabled = true;
                break;
            case 13:
                charic.SetActive(true);
                tip.SetActive(true);
                break;
            case 14:
                joystickObj.SetActive(false);
                UiButton.SetActive(false);
                break;
            case 15:
                Alim.SetActive(true);
                break;
        }
    }

    public void SetAlimPopUp()
    {
        UI.OffNoticePopup();
    }

    void SetCharicTipPos()
    {
        charicR.gameObject.SetActive(false);
        tipR.gameObject.SetActive(false);
        charic.gameObject.SetActive(true);
        tip.gameObject.SetActive(true);
    }

    void SetFingersPos(int left , int right , int bottom, int top)
    {
        _fingers.leftAnchor.absolute = left;
        _fingers.rightAnchor.absolute = right;
        _fingers.bottomAnchor.absolute = bottom;
        _fingers.topAnchor.absolute = top;
        fingers.SetActive(true);
    }

    void SetArrowpos(int left, int right, int bottom, int top)
    {
        _Aim.leftAnchor.absolute = left;
        _Aim.rightAnchor.absolute = right;
        _Aim.bottomAnchor.absolute = bottom;
        _Aim.topAnchor.absolute = top;
        Aim.SetActive(true);
    }
}
