/*
 * Runs a scripted world-map tutorial as a numbered sequence of tip steps held in LabelCount. Taps
 * call SetTouchNext, and OnReady, OnStart and ChoisePuzz advance the same counter from other UI
 * events. Every advance runs SetTipLabel, which picks the step's text and, for some steps, calls
 * SetTutorial to change sprite depths, move the pointing finger and toggle backdrops. Start caches
 * the shared controllers from StaticUIInfor and opens at step 1, or at step 16 when
 * StaticGameInfor.FTutorialflag is set. Step 40 calls TutorialEnd, which restores input, updates
 * the user and saves.
 */
using UnityEngine;
using System.Collections;

public class WMTutorial : MonoBehaviour {
    UpDateUser UC;
    WorldMapController WMC;
    PopUpOnOff UI;
    LablePrint LB;
    /// <summary>
    /// Gate for SetTouchNext; it is cleared for 0.3 seconds after each accepted tap, so quick
    /// repeated taps do not skip steps.
    /// </summary>
    bool Nextflag;

    /// <summary>
    /// Current tutorial step, running up to 40; steps 14 and 15 have no case in SetTipLabel and
    /// show an empty tip.
    /// </summary>
    int LabelCount;
    public GameObject TutorialObj;
    public CameraController CCM;

    public GameObject TChapIcon;
    public UISprite TChapSprite;
    public UILabel TChapLabel;
    /// <summary>
    /// Index 1 is disabled while the tutorial runs and re-enabled by TutorialEnd; index 0 is
    /// enabled only in TutorialEnd.
    /// </summary>
    public Collider[] ChapIconCol;

    public UILabel TipLabel;
    public UISprite Character;
    public UISprite fingers;
    public GameObject Tipobj;
    public GameObject charicobj;
    public GameObject fingersobj;
    public GameObject Twmbg;
    public GameObject TBG;
    public GameObject UIBG;

    public GameObject Tip5Obj;
    public UILabel TipLabel5;

    public GameObject TRedayUI;
    public UISprite puzzle;
    public UISprite puzzelBoss;
    public UISprite Rock;
    public UISprite chopuzzle;
    public UISprite puzzleex;
    public UILabel startext;
    public UISprite[] star;
    public UISprite bstar;
    public UISprite Reday;

    public GameObject TStartUI;
    public UISprite Go;

    public UISprite ItemBG;
	public UISprite[] ItemIcon;
	public UISprite[] ItemImage;
	public UILabel[] ItemLabel;
	public UISprite[] ItemImage2;
    public UISprite LifeBG;
    public UILabel Life;
    public UISprite LifeImage;
    /// <summary>
    /// Colliders of the world map's UI icons; they are turned off at start so taps on them are
    /// ignored until TutorialEnd turns them back on.
    /// </summary>
    public Collider[] UIIconCol;
    public UISprite[] UIIconSprite;


    public UISprite gift;
    public UISprite mission;
    public UISprite envior;
    public UISprite shop;
    /// <summary>
    /// Caches the shared controllers from StaticUIInfor before SetStartObjOn shows the first step;
    /// TutorialEnd and StartGame use them later.
    /// </summary>
    void Start() {
        UC = StaticUIInfor.UC;
        UI = StaticUIInfor.UI;
        WMC = StaticUIInfor.WMC;
        LB = StaticUIInfor.LB;
        Nextflag = true;

        SetStartObjOn();
    }

    public void SetTouchNext() {
        // StartCoroutine runs NextCoroutine up to its first yield at once, so Nextflag is already
        // false before the counter moves.
        if (Nextflag) {
            StartCoroutine(NextCoroutine());
            LabelCount++;

            // SetTopObj is called only on this path, so steps reached through OnReady, OnStart or
            // ChoisePuzz keep whichever tip box was shown last.
            SetTopObj(LabelCount);
            SetTipLabel(LabelCount);
        }
    }

    void SetTopObj(int num) {
        // Step 32 uses the separate Tip5Obj box; every other step uses Tipobj, so stepping past 32
        // switches back.
        if (num == 32) {
            Tip5Obj.SetActive(true);
            Tipobj.SetActive(false);
        } else {
            Tip5Obj.SetActive(false);
            Tipobj.SetActive(true);
        }
    }

    IEnumerator NextCoroutine() {
        Nextflag = false;
        yield return new WaitForSeconds(0.3f);
        Nextflag = true;
    }

    void SetTipLabel(int num) {
        // Steps with no case, such as 14 and 15, fall to default and leave the label blank.
        string tipstr = string.Empty;
        switch (num) {
            case 1:
                tipstr = "Welcome to the flip-flip world";
                break;

            case 2:
                tipstr = "I am Dr. Bud";
                break;

            case 3:
                tipstr = "and I will explain the Flip Flip world";
                break;

            case 4:
                tipstr = "Press the number 0 to start the game!";
                // SetTutorial numbers form their own sequence, separate from the step number. For
                // example, step 7 calls SetTutorial(2), which lifts the puzzle sprite and points
                // the finger at it.
                SetTutorial(1);

                break;

            case 5:
                tipstr = "Good Job!";
                break;

            case 6:
               	tipstr = "This is the window where you can select stage";

                break;

            case 7:
                tipstr = "Puzzle pieces can be found by after you clear the stage. Try to  press the puzzle";
                SetTutorial(2);

                break;

            case 8:
                tipstr = "After selecting a puzzle, you’ll be able to check the brief information of the stages";
                SetTutorial(3);

                break;

            case 9:
                tipstr = "Basically stars is the valuable item to obtain in game";

                break;

            case 10:
                tipstr = "Each Puzzle has 1-3 stars to get, stars signifies stage difficulties.";

                break;

            case 11:
                tipstr = "so I suggest to start from easy stage or with 1 star";

                break;

            case 12:
                tipstr = "Press the ready button";
                // Both run in order: 4 drops the puzzle info sprites back down, then 5 lifts the
                // Ready sprite and moves the finger to it.
                SetTutorial(4);
                SetTutorial(5);

                break;

            case 13:
                tipstr = "Now ,to start the game press the Go Button";
                SetTutorial(6);

                break;

            case 16:
                tipstr = "You found a puzzle piece";
                SetTutorial(7);

                break;

            case 17:
                tipstr = "Collect 25 stars to unlock Boss Stage";
                SetTutorial(8);

                break;

            case 18:
                tipstr = "Collect all the puzzle to challenge Baron Vefres Barreck";

                break;

            case 19:
                tipstr = "Continue to play the game";
                SetTutorial(9);

                break;

            case 20:
                tipstr = "You can purchase useful items using seed before starting the stage";
                SetTutorial(10);

                break;

            case 21:
                tipstr = "You can purchase useful items using seed before starting the stage";
                SetTutorial(11);

                break;

            case 22:
                tipstr = "Seed is the in game currency ";
                SetTutorial(12);

                break;

            case 23:
                tipstr = "You can purchase items and collect friends!";
                SetTutorial(13);
                break;

            case 24:
                tipstr = "Each stage requires seed to start";

                break;

            case 25:
                tipstr = "But don’t worry about it";

                break;

            case 26:
                tipstr = "Every five minutes, you can get 1 seed";

                break;

            case 27:
                tipstr = "How to get the seeds? Let's find out!";
                SetTutorial(14);

                break;

            case 28:
                tipstr = "First, you can obtain seeds on the daily rewards";
                // Depth 6 draws the gift icon over lower-depth widgets while it is described; step
                // 31 lowers it back to 1.
                gift.depth = 6;
                break;

            case 29:
                tipstr = "you can get daily rewards once per day (max 10). Don’t miss it!";

                break;

            case 30:
                tipstr = "Don’t forget to get your Daily Rewards!";

                break;

            case 31:
                tipstr = "Next, you can also obtain seeds on Mission ";
                gift.depth = 1;
                mission.depth = 6;
                break;

            case 32:
                tipstr = "Complete more mission and obtain seeds on daily, weekly mission  and achievement";

                break;

            case 33:
                tipstr = "If collected seeds are not enough, you can also purchase.";
                mission.depth = 0;
                shop.depth = 6;
                break;

            case 34:
                tipstr = "So, don’t worry to much!";
                shop.depth = 2;
                break;

            case 35:
                tipstr = "That’s the basic tutorial of the Flip Flip world";

                break;

            case 36:
                tipstr = "Try to explore more using different game modes and using items in Flip Flip world";
                envior.depth = 6;
                break;

            case 37:
                tipstr = "Enjoy the game and save all friends!";
                envior.depth = 0;
                break;

            case 38:
                tipstr = "So goodbye!";
                break;

            case 39:
                tipstr = "Tutorial Completed! Max Seed increased to 20 and added 20 seeds more.";
                break;
            
            case 40:
                tipstr=string.Empty;
                // Step 40 clears the tip text and ends the tutorial.
                TutorialEnd();
                break;
                
            default:
							break;
        }

        // The label written must match the box that SetTopObj activated for the same step.
        if (num == 32) {
            TipLabel5.text = tipstr;
        } else {
            TipLabel.text = tipstr;
        }
    }


    void SetTutorial(int num) {
        switch (num) {
            case 1:
                // NGUI draws higher-depth widgets over lower ones, so raising depth brings an
                // element forward. Later steps or OnReady lower it again; for example, OnReady
                // drops TChapSprite from 11 to 3.
                TChapSprite.depth = 11;
                TChapLabel.depth = 12;
                // Cases that point the finger at a target also hide TBG; case 10 and OnReady turn
                // it back on.
                SetFingerPos(492, 492, 138, 138);
                TBG.SetActive(false);

                break;

            case 2:
                puzzle.depth = 6;
                TBG.SetActive(false);
                SetFingerPos(537, 537, 174, 174);

                break;

            case 3:

                puzzleex.depth = 6;
                startext.depth = 7;
                star[0].depth = 8;
                star[1].depth = 8;
                bstar.depth = 7;
                fingersobj.SetActive(false);
                break;

            case 4:

                puzzleex.depth = 2;
                startext.depth = 3;
                star[0].depth = 4;
                star[1].depth = 4;
                bstar.depth = 3;
                break;

            case 5:

                Reday.depth = 6;
                TBG.SetActive(false);

                SetFingerPos(974, 974, 42, 42);

                break;

            case 6:

                Go.depth = 11;
                break;

            case 7:

                TRedayUI.SetActive(true);
                // Shows the ready window again with the puzzle icon switched to another sprite
                // name and raised to depth 6.
                puzzle.spriteName = "Puzzle_02_10";
                puzzle.depth = 6;
                break;

            case 8:
                puzzle.depth = 3;
                puzzelBoss.depth = 6;
                Rock.depth = 7;
                break;

            case 9:
                puzzelBoss.depth = 4;
                Rock.depth = 5;
                Reday.depth = 6;
                TBG.SetActive(false);
                SetFingerPos(974, 974, 42, 42);
                break;

            case 10:
                fingersobj.SetActive(false);
                TBG.SetActive(true);
                break;

            case 11:

                // Puts the item background at 11, the icons at 12, and the images and labels at
                // 13; case 12 restores them to 4, 6 and 7.
                SetItemDepth(11, 12, 13);
                break;

            case 12:

                SetItemDepth(4, 6, 7);
                LifeBG.depth = 11;
                Life.depth = 12;
                LifeImage.depth = 12;
                break;

            case 13:
                LifeBG.depth = 3;
                Life.depth = 4;
                LifeImage.depth = 4;
                break;

            case 14:

                TStartUI.SetActive(false);
                Twmbg.SetActive(false);
                UIBG.SetActive(true);
                break;

            case 15:

                break;

            default:
                break;
        }
    }

    void SetStartObjOn() {
        if (!StaticGameInfor.FTutorialflag) {
            // Step 1 starts the full tutorial; when the flag is set, it resumes at step 16, the
            // puzzle-piece message.
            LabelCount = 1;
        } else if (StaticGameInfor.FTutorialflag) {
            LabelCount = 16;
        }

        SetTipLabel(LabelCount);

        Twmbg.SetActive(true);
        charicobj.SetActive(true);
        Tipobj.SetActive(true);
        TChapIcon.SetActive(true);
        TBG.SetActive(true);

        // ChapIconCol[1] is disabled inside this loop, so it is disabled only if UIIconCol has at
        // least one entry.
        for (int i = 0; i < UIIconCol.Length; i++) {
            UIIconCol[i].enabled = false;
            ChapIconCol[1].enabled = false;
        }
        
        // Disabling the CameraController component stops its Update calls until TutorialEnd
        // enables it again.
        CCM.enabled=false;
    }

    /// <summary>
    /// Sets all four anchor offsets of the finger sprite, then activates its object. Callers pass
    /// equal left/right and bottom/top values, for example 974, 974, 42, 42 for the Ready sprite.
    /// </summary>
    void SetFingerPos(int left, int rigt, int bottom, int top) {
        fingers.leftAnchor.absolute = left;
        fingers.rightAnchor.absolute = rigt;
        fingers.bottomAnchor.absolute = bottom;
        fingers.topAnchor.absolute = top;
        fingersobj.SetActive(true);
    }

    void SetItemDepth(int bg, int icon, int num) {
        ItemBG.depth = bg;

        // The loop runs over ItemIcon's length, so ItemImage, ItemLabel and ItemImage2 must have
        // at least as many entries.
        for (int i = 0; i < ItemIcon.Length; i++) {
			ItemIcon[i].depth=icon;
			ItemImage[i].depth=num;
			ItemLabel[i].depth=num;
			ItemImage2[i].depth=num;
        }

    }

    void TutorialEnd() {
        TutorialObj.SetActive(false);
        UIBG.SetActive(false);
        TChapIcon.SetActive(false);
        for (int i = 0; i < UIIconCol.Length; i++) {
            UIIconCol[i].enabled = true;
        }
        ChapIconCol[0].enabled = true;


        // The class is set to Normal, the life label is set to 30 against UC.GetLifeMax(), 20 life
        // is added through WMC, and the tutorial flag is stored. All of this happens before the
        // single save.
        UC.SetClass("Normal");
        LB.SetLifeLB(30, UC.GetLifeMax());
        WMC.LifeAdd(20);
        UC.SetTutorialflag(true);
        WMC.SaveUser();

        ChapIconCol[1].enabled = true;
        CCM.enabled=true;
        // Set last, after the user has been saved.
        StaticGameInfor.FTutorialOnOffFlag = true;

    }

    /// <summary>
    /// Advances the step without SetTouchNext's debounce. It also pushes the chapter icon back from
    /// 11/12 to 3/4 and shows TBG again.
    /// </summary>
    public void OnReady() {
        TRedayUI.SetActive(true);
        LabelCount++;
        SetTipLabel(LabelCount);
        fingersobj.SetActive(false);
        TBG.SetActive(true);
        TChapSprite.depth = 3;
        TChapLabel.depth = 4;
    }

    public void OffReady() {
        TRedayUI.SetActive(false);
    }

    /// <summary>
    /// Hides the ready window before showing the start window and advancing one step.
    /// </summary>
    public void OnStart() {
        OffReady();
        TStartUI.SetActive(true);
        LabelCount++;
        SetTipLabel(LabelCount);
    }

    public void OffStart() {
        TStartUI.SetActive(false);
    }

    /// <summary>
    /// Drops the puzzle sprite to 3, lifts chopuzzle to 4, shows TBG and advances one step.
    /// </summary>
    public void ChoisePuzz() {
        puzzle.depth = 3;
        chopuzzle.depth = 4;
        TBG.SetActive(true);
        LabelCount++;
        SetTipLabel(LabelCount);
    }

    public void StartGame() {
        // Stage id "100" is stored statically, and the last picked character is saved, before
        // UI.SetTutorial runs.
        StaticChapterInfor.StageXML = "100";
        UC.SetLastPick(StaticGameInfor.CharNum);
        WMC.SaveUser();
        UI.SetTutorial();
    }
}
