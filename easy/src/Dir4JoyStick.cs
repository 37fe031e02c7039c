/*
 * Turns touches on an on-screen four-way stick, plus a direction from PlayerController.GetKey,
 * into player moves on a 13 by 13 tile grid. During GamePlaying it resolves the pressed direction
 * to the neighbouring tile. Each frame it passes that target, a start flag and an animation name
 * to PlayerController.ButtonMove. During ItemInvoke it instead records a unit direction and hands
 * it to PlayerController.MoveChack at most once per 0.3-second tick. Direction names pass through
 * two remaps: SetMapRotation turns them a quarter turn and SetDepadReverseFlage swaps opposites.
 * SetJoyStick picks the left- or right-hand stick, whose colliders bound the touch area.
 */
using UnityEngine;

public class Dir4JoyStick : MonoBehaviour
{
    PlayerController PC;
    GameController GC;
    TileController TC;
    Camera myCamera;
    MoveStates MS;
    /// <summary>
    /// StartFlag is true while a move target DP is set, and CheckMove leaves DP alone until it is
    /// cleared; TouchFlag is true while a finger that began on the stick is being tracked.
    /// </summary>
    bool StartFlag, TouchFlag, GamePlayingFlag, GCItemFlag;
    public GameObject RJSBG, RJSBar, LJSBG, LJSBar;
    public UISprite RJoyStick, LJoyStick;//오른손잡이 버튼, 왼손잡이 버튼
    Bounds JSBar, JSBG;
    Collider JSBarColl, JSBGColl;
    /// <summary>
    /// DP is the world position of the target tile; WingDP is a unit step used only during
    /// ItemInvoke.
    /// </summary>
    Vector3 DP, WingDP;
    string AnimDP;
    Vector3 JSBGPos;
    int TouchFingerID;
    /// <summary>
    /// tempWingDelay counts seconds up to WingDelay, and WingFlag marks that a wing step is due.
    /// </summary>
    float WingDelay, tempWingDelay;
    bool WingFlag;
    /// <summary>
    /// These hold the direction names SetMS understands; SetMapRotation reassigns them, so a stick
    /// direction can map to a different MoveStates value.
    /// </summary>
    string RIGHT = "RIGHT";
    string LEFT = "LEFT";
    string UP = "UP";
    string DOWN = "DOWN";
    /// <summary>
    /// Animation names sent to ButtonMove, rotated together with the direction names.
    /// </summary>
    string RMove = "RMove";
    string LMove = "LMove";
    string BMove = "BMove";
    string FMove = "FMove";
    string Wait = "Wait";
    bool DpadReverseFlage;
    void Start()
    {
        myCamera = NGUITools.FindCameraForLayer(RJSBar.layer);
        PC = StaticGameInfor.PC;
        GC = StaticGameInfor.GC;
        TC = StaticGameInfor.TC;
        SetJoyStick(StaticGameInfor.RLJoyStickFlag);
        WingDelay = 0.3f;
        tempWingDelay = 0;
    }

    public void SetJoyStick() //조이스틱 위치 변경(왼손 오른손 변경)
    {
        // Toggles the stored hand choice in StaticGameInfor so it persists, then applies it.
        StaticGameInfor.RLJoyStickFlag = !(StaticGameInfor.RLJoyStickFlag);
        SetJoyStick(StaticGameInfor.RLJoyStickFlag);
    }
    UISprite joy;
    public void SetJoyStick(bool flag)
    {
        // The chosen side's background position and colliders are captured here and used by Update
        // and SetDP, so this must run before the first Update, as Start does.
        if (flag)//왼손
        {
            RJSBG.SetActive(false);
            LJSBG.SetActive(true);
            JSBGPos = LJSBG.transform.position;
            JSBarColl = (SphereCollider)LJSBar.GetComponent("SphereCollider");
            JSBGColl = (SphereCollider)LJSBG.GetComponent("SphereCollider");
            joy = LJoyStick;
        }
        else//오른손
        {
            LJSBG.SetActive(false);
            RJSBG.SetActive(true);
            JSBGPos = RJSBG.transform.position;
            JSBarColl = (SphereCollider)RJSBar.GetComponent("SphereCollider");
            JSBGColl = (SphereCollider)RJSBG.GetComponent("SphereCollider");
            joy = RJoyStick;
        }
    }

    void Update()
    {
        // GamePlayingFlag and GCItemFlag keep their last values in any other state.
        if (GC.GS == GameState.GamePlaying)
        {
            GamePlayingFlag = true;
            GCItemFlag = false;
        }
        else if (GC.GS == GameState.ItemInvoke)
        {
            GCItemFlag = true;
            GamePlayingFlag = false;

            // The timer runs only during ItemInvoke: once it passes 0.3 s it resets and allows one
            // wing step, so steady input gets about three steps per second.
            if (tempWingDelay > WingDelay)
            {
                tempWingDelay = 0;
                WingFlag = true;
            }
            else { tempWingDelay += Time.deltaTime; }
        }

        if (GC.GS == GameState.GameResult)
        {
            RJSBG.SetActive(false);
            RJSBar.SetActive(false);
            LJSBG.SetActive(false);
            LJSBar.SetActive(false);
        }
        else if (GC.GS == GameState.GamePlaying || GCItemFlag)
        {
            // Bounds are read fresh each frame because the stick in use may have been switched.
            SetJoyStickCollider();//변경된 JoyStick 위치 가져오기

            if (Input.touchCount > 0)//터치 했을 때
            {
                for (int i = 0; i < Input.touchCount; i++)//손가락 여러 개의 터치를 인식
                {
                    Touch touch = Input.GetTouch(i);//i번째 손가락 -> touch
                    Vector3 TW = SetTouchPoint(touch);//터치한곳의 월드좌표 가져와서
                    // Only a touch that begins inside the bar or background is captured; after
                    // that, only that finger id is followed.
                    if (!TouchFlag)//터치한번만
                    {
                        if (touch.phase == TouchPhase.Began)//최초의 터치
                        {
                            if (JSBar.Contains(TW) || JSBG.Contains(TW))//JoyStick안에 있는 영역 터치
                            {
                                TouchFingerID = touch.fingerId;
                                SetTouchFlag(true);
                            }
                        }
                    }
                    else if (touch.fingerId == TouchFingerID)//터치한번 됐을때 같은 손가락이면
                    {
                        // A direction is set only when the finger is inside the background but off
                        // the centre bar; on the bar or outside the stick, StartFlag is cleared
                        // instead.
                        if (JSBG.Contains(TW) && !JSBar.Contains(TW))//BG안에 있고 Bar에 없으면
                        {
                            SetDP(TW);//방향 전환
                        }
                        else { SetStartFlag(false); }
                    }
                    // Ending the tracked finger, or lifting all fingers, resets tracking and the
                    // sprite but not StartFlag or DP.
                    if (touch.fingerId == TouchFingerID && touch.phase == TouchPhase.Ended)
                    {
                        ReSet();
                    }
                }
            }
            else//손을 떼면 다시 false
            {
                ReSet();
            }

            // Key input is handled after touch, so in the same frame a key press can replace the
            // MS set by touch.
            SetKeyDP(PC.GetKey());

            if (GamePlayingFlag)
            {
                // The target is resent every frame during play; during ItemInvoke a pending wing
                // step is sent once and then cleared.
                PC.ButtonMove(StartFlag, DP, AnimDP);
            }
            else if (GCItemFlag)
            {
                if (WingFlag)
                {
                    PC.MoveChack(WingDP);
                    WingFlag = false;
                    WingDP = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Only the four exact unit vectors act; any other value, such as zero, leaves the state
    /// unchanged.
    /// </summary>
    public void SetKeyDP(Vector3 TM)
    {
        if (TM == Vector3.left)
        {
            if (GC.GS == GameState.GamePlaying || GCItemFlag)
            {
                SetMS(LEFT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, true);
                }
            }
        }
        else if (TM == Vector3.right)
        {
            if (GC.GS == GameState.GamePlaying || GCItemFlag)
            {
                SetMS(RIGHT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, true);
                }
            }
        }
        else if (TM == Vector3.forward)
        {
            if (GC.GS == GameState.GamePlaying || GCItemFlag)
            {
                SetMS(UP);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, false);
                }
            }
        }
        else if (TM == Vector3.back)
        {
            if (GC.GS == GameState.GamePlaying || GCItemFlag)
            {
                SetMS(DOWN);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, false);
                }
            }
        }
    }

    Vector3 SetTouchPoint(Touch touch)
    {
        // The touch's screen point is converted with depth 0 through the camera that draws the
        // stick.
        Vector3 TW = //터치 위치 World좌표로
                        myCamera.ScreenToWorldPoint(
                        new Vector3(touch.position.x,
                                     touch.position.y, 0));
        return TW;
    }

    void SetDP(Vector3 TW)
    {
        // Offset from the background's centre; the larger absolute axis wins, e.g. (0.3, 0.1) is
        // RIGHT and (-0.2, -0.5) is DOWN. Ties go to RIGHT or LEFT in the upper half and the
        // lower-right quarter, but to DOWN in the lower-left quarter.
        float TWx = TW.x - JSBGPos.x;
        float TWy = TW.y - JSBGPos.y;
        if (TWx >= 0 && TWy >= 0)//오른쪽 윗부분 터치
        {
            if (TWx >= TWy)
            {
                SetMS(RIGHT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, true);
                }
            }
            else if (TWx < TWy)
            {
                SetMS(UP);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, false);
                }
            }
        }
        else if (TWx >= 0 && TWy < 0)//오른쪽 아랫부분 터치
        {
            TWy *= -1;
            if (TWx >= TWy)
            {
                SetMS(RIGHT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, true);
                }
            }
            else if (TWx < TWy)
            {
                SetMS(DOWN);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, false);
                }
            }
        }
        else if (TWx < 0 && TWy >= 0)//왼쪽 윗부분 터치
        {
            TWx *= -1;
            if (TWx >= TWy)
            {
                SetMS(LEFT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, true);
                }
            }
            else if (TWx < TWy)
            {
                SetMS(UP);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(1, false);
                }
            }
        }
        else if (TWx < 0 && TWy < 0)//왼쪽 아랫부분 터치
        {
            // Both offsets stay negative here, so TWx >= TWy means the vertical part is at least
            // as large, which gives DOWN.
            if (TWx >= TWy)
            {
                SetMS(DOWN);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, false);
                }
            }
            else if (TWx < TWy)
            {
                SetMS(LEFT);
                if (GamePlayingFlag)
                {
                    CheckMove();
                }
                else if (GCItemFlag)
                {
                    WingChackPoint(-1, true);
                }
            }
        }
    }

    void CheckMove()
    {
        // A new target is worked out only when none is pending; the sprite is updated either way.
        if (!StartFlag)
        {
            Vector3 PP = PC.GetPlayerPosition().transform.localPosition;
            // Local coordinates are shifted by 6 and truncated to indices 0 to 12, e.g. a player
            // at (-0.5, y, 2.5) is cell (5, 8), so UP checks tile[5][9].
            int Px = (int)(PP.x + 6);
            int Pz = (int)(PP.z + 6);
            switch (MS)
            {
                case MoveStates.UP:
                    // AnimDP is set even when the move is refused. UP pairs with the BMove field,
                    // whose value SetMapRotation may have changed.
                    AnimDP = BMove;
                    // A step is allowed only inside the grid and onto a non-null tile; otherwise
                    // StartFlag stays false.
                    if ((Pz + 1 < 13) && (TC.tiles[Px].tile[Pz + 1] != null))
                    {
                        DP = TC.tiles[Px].tile[Pz + 1].transform.position;
                        SetStartFlag(true);
                    }
                    else
                    {
                        SetStartFlag(false);
                    }
                    break;
                case MoveStates.DOWN:
                    AnimDP = FMove;
                    if ((Pz - 1 >= 0) && (TC.tiles[Px].tile[Pz - 1] != null))
                    {
                        DP = TC.tiles[Px].tile[Pz - 1].transform.position;
                        SetStartFlag(true);
                    }
                    else
                    {
                        SetStartFlag(false);
                    }
                    break;
                case MoveStates.LEFT:
                    AnimDP = LMove;
                    if ((Px - 1 >= 0) && (TC.tiles[Px - 1].tile[Pz] != null))
                    {
                        DP = TC.tiles[Px - 1].tile[Pz].transform.position;
                        SetStartFlag(true);
                    }
                    else
                    {
                        SetStartFlag(false);
                    }
                    break;
                case MoveStates.RIGHT:
                    AnimDP = RMove;
                    if ((Px + 1 < 13) && (TC.tiles[Px + 1].tile[Pz] != null))
                    {
                        DP = TC.tiles[Px + 1].tile[Pz].transform.position;
                        SetStartFlag(true);
                    }
                    else
                    {
                        SetStartFlag(false);
                    }
                    break;
                default:
                    SetStartFlag(false);
                    AnimDP = Wait;
                    break;
            }

        }
        SetJoyStickColor();
    }

    void WingChackPoint(int p, bool flag)
    {
        // Unlike CheckMove, this tests only the grid bounds, not whether the tile exists. flag
        // picks the x axis (true) or the z axis, and p gives the sign; a step off the grid, e.g.
        // Px = 12 with p = 1, gives zero.
        Vector3 PP = PC.GetPlayerPoint();
        int Px = (int)(PP.x + 6);
        int Pz = (int)(PP.z + 6);
        if (flag)
        {
            if((Px + p >= 0)&&(Px + p < 13))
            {
                if (p > 0)
                {
                    WingDP = Vector3.right;
                }
                else
                {
                    WingDP = Vector3.left;
                }
            }
            else
            {
                WingDP = Vector3.zero;
            }
        }
        else
        {
            if ((Pz + p >= 0) && (Pz + p < 13))
            {
                if (p > 0)
                {
                    WingDP = Vector3.forward;
                }
                else
                {
                    WingDP = Vector3.back;
                }
            }
            else
            {
                WingDP = Vector3.zero;
            }
        }
    }

    public void SetDepadReverseFlage(bool flag)
    {
        DpadReverseFlage = flag;
    }

    void SetMS(string ms)
    {
        // With the reverse flag set, each name maps to its opposite, e.g. the RIGHT name gives
        // MoveStates.LEFT; unknown names give NONE.
        if (!DpadReverseFlage)
        {
            switch (ms)
            {
                case "RIGHT":
                    MS = MoveStates.RIGHT;
                    break;
                case "LEFT":
                    MS = MoveStates.LEFT;
                    break;
                case "UP":
                    MS = MoveStates.UP;
                    break;
                case "DOWN":
                    MS = MoveStates.DOWN;
                    break;
                default:
                    MS = MoveStates.NONE;
                    break;
            }
        }
        else
        {
            switch (ms)
            {
                case "RIGHT":
                    MS = MoveStates.LEFT;
                    break;
                case "LEFT":
                    MS = MoveStates.RIGHT;
                    break;
                case "UP":
                    MS = MoveStates.DOWN;
                    break;
                case "DOWN":
                    MS = MoveStates.UP;
                    break;
                default:
                    MS = MoveStates.NONE;
                    break;
            }
        }
    }

    public void SetMapRotation()
    {
        // Shifts the direction names a quarter turn (right takes up's name, up takes left's, left
        // takes down's, down takes right's) and the animation names with them. After one call a
        // right press yields MoveStates.UP with AnimDP "RMove"; four calls restore the start.
        string temp = RIGHT;
        string tempM = RMove, tempB = BMove, tempL = LMove;
        RIGHT = UP;
        RMove = FMove;
        UP = LEFT;
        BMove = tempM;
        LEFT = DOWN;
        LMove = tempB;
        DOWN = temp;
        FMove = tempL;
    }

    void SetJoyStickColor()
    {
        // The sprite is reset to the default first, so NONE shows the default.
        ReSetJoyStickColor();
        switch (MS)
        {
            case MoveStates.UP:
                joy.spriteName = "UpJS";
                break;
            case MoveStates.DOWN:
                joy.spriteName = "DownJS";
                break;
            case MoveStates.LEFT:
                joy.spriteName = "LeftJS";
                break;
            case MoveStates.RIGHT:
                joy.spriteName = "RightJS";
                break;
        }
    }

    void ReSet()
    {
        // -1 marks that no finger is tracked.
        TouchFingerID = -1;
        SetTouchFlag(false);
        ReSetJoyStickColor();
    }

    void ReSetJoyStickColor()
    {
        joy.spriteName = "DefaultJS";
    }

    void SetJoyStickCollider()
    {
        JSBar = JSBarColl.bounds;//JoyStick 충돌영역
        JSBG = JSBGColl.bounds;//JoyStickBG 충돌영역
    }
    
    void SetTouchFlag(bool flag)
    {
        TouchFlag = flag;
    }

    /// <summary>
    /// Public so other code can clear the pending target and let CheckMove pick a new one.
    /// </summary>
    public void SetStartFlag(bool flag)
    {
        StartFlag = flag;
    }
}
