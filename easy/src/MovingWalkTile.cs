/*
 * Drives a conveyor tile that carries the player one unit in its current direction and can turn on
 * a timer. SetStart caches shared controllers from StaticGameInfor and sets the direction, clip
 * and rotation mode. If RotTime is positive, it starts MWRot, which calls SetMWState after each
 * RotTime seconds of playing time. When the player enters the trigger, it works out NextPos and
 * has TileController score the pending tiles. It then hands the player the start and end points
 * and restarts the player's move coroutine at MoveSpeed.
 */
using UnityEngine;
using System.Collections;

public class MovingWalkTile : MonoBehaviour
{
    // 이동 방향과 회전 방식
    private FourVecter MoveVector;
    private TwoVecter TV;

    // 스크립트
    private GameObject Player;
    private PlayerController PC;
    private GameController GC;
    private TileController TC;
    private TileParent TP;

    public AniMatorController AC;
    private Vector3 NextPos;
    private float MoveSpeed;
    /// <summary>
    /// Seconds of playing time between turns. A value of 0 or less disables turning.
    /// </summary>
    private float WFS;
 
    // 스크립트 셋 팅
    private void SetScript()
    {
        TP = this.gameObject.GetComponent<TileParent>();
        GC = StaticGameInfor.GC;
        TC = StaticGameInfor.TC;
        Player = StaticGameInfor.Player;
        PC = StaticGameInfor.PC;
    }

    // 움직이는 타일의 초기 값 설정
    public void SetStart(int theme, string Mode, string RotMode, float Speed, float RotTime)
    {
        SetScript();
        AC = TP.GetAnimCtrl();
        AC.SetAnimator();
        AC.SetTheme1Anim(theme);

        SetMode(Mode);
        SetRotMode(RotMode);
        MoveSpeed = Speed;
        WFS = RotTime;

        // The timer coroutine only starts when the tile has a positive turn interval.
        if (WFS > 0)
        {
            StartCoroutine(MWRot());
        }
    }

    // 움직이는 타일의 움직임 결정
    private void SetMode(string Mode)
    {
        // Sets the direction and its idle clip name. An unknown string changes neither.
        switch (Mode)
        {
            case "Right":
                MoveVector = FourVecter.Right;
                AC.SetClipName("MWR");
                break;
            case "Left":
                MoveVector = FourVecter.Left;
                AC.SetClipName("MWL");
                break;
            case "UP":
                MoveVector = FourVecter.UP;
                AC.SetClipName("MWU");
                break;
            case "Down":
                MoveVector = FourVecter.Down;
                AC.SetClipName("MWD");
                break;
        }
    }

    // 움직이는 타일 회전 결정
    public void SetRotMode(string RotMode)
    {
        switch (RotMode)
        {
            case "RightRot":
                TV = TwoVecter.RightRot;
                break;
            case "LeftRot":
                TV = TwoVecter.LeftRot;
                break;
            case "UpDown":
                TV = TwoVecter.UpDown;
                break;
            case "LeftRight":
                TV = TwoVecter.LeftRight;
                break;
            case "UpLeft":
                TV = TwoVecter.UpLeft;
                break;
            case "UpRight":
                TV = TwoVecter.UpRight;
                break;
            case "DownLeft":
                TV = TwoVecter.DownLeft;
                break;
            case "DownRight":
                TV = TwoVecter.DownRight;
                break;
        }

        // The animator plays here, after SetMode has already chosen the clip name.
        AC.AnimPlay();
    }

    // 플레이어가 닿으면 이동 방향에 따라 다음 위치 결정
    void OnTriggerEnter(Collider other)
    {
        // The check is against the one player object cached from StaticGameInfor. It applies only
        // while the game is playing.
        if (other.gameObject == Player)
        {
            if (GC.GS == GameState.GamePlaying)
            {
                AC.AnimPlay();

                // The target cell is one world unit from the tile's centre. For example, an UP
                // tile at (1,0,2) sends the player to (1,0,3).
                switch (MoveVector)
                {
                    case FourVecter.Right:
                        NextPos = this.transform.position + Vector3.right;
                        break;
                    case FourVecter.Left:
                        NextPos = this.transform.position + Vector3.left;
                        break;
                    case FourVecter.UP:
                        NextPos = this.transform.position + Vector3.forward;
                        break;
                    case FourVecter.Down:
                        NextPos = this.transform.position + Vector3.back;
                        break;
                }

                // This runs before SetPlayer, so the tiles collected so far are scored at the
                // moment the player steps on.
                TC.CollChangeCTA();
                SetPlayer();
            }
        }
    }

    // 플레이어에게 지시사항
    private void SetPlayer()
    {
        // The player is snapped to this tile as its current tile, then given the start and end
        // points of the slide.
        PC.SetPlayerPosition(this.gameObject);
        PC.SetMovingWalkNextPos(this.transform.position,NextPos);

        // If a slide is already running, it is stopped before the new one starts, so only one move
        // coroutine drives the player.
        if (PC.GetMovingWalkFlag() == false)
        {
            PC.SetMovingWalkFlag(true);
        }
        else
        {
            PC.STOPCoroutine();
        }
 
        PC.STARTCoroutine( MoveSpeed);
    }

    private void SetAnimPlay(string clip)
    {
        AC.AnimPlay(clip);
    }


    // 타일의 다음 스테이지 
    public void SetMWState()
    {
        // Picks the next direction from the current direction and TV, and plays the matching turn
        // clip. A pair not listed falls to the default, which turns the same way as RightRot
        // (Right→Down, Left→UP, UP→Right, Down→Left) with no clip.
        switch (MoveVector)
        {
            case FourVecter.Right:
                switch (TV)
                {
                    case TwoVecter.LeftRight:
                        MoveVector = FourVecter.Left;
                        SetAnimPlay("RMWRL");
                        break;
                    case TwoVecter.UpRight:
                        MoveVector = FourVecter.UP;
                        SetAnimPlay("RMWRU");
                        break;
                    case TwoVecter.DownRight:
                        MoveVector = FourVecter.Down;
                        SetAnimPlay("RMWRD");
                        break;
                    case TwoVecter.LeftRot:
                        MoveVector = FourVecter.UP;
                        SetAnimPlay("RMWRU");
                        break;
                    case TwoVecter.RightRot:
                        MoveVector = FourVecter.Down;
                        SetAnimPlay("RMWRD");
                        break;
                    default:
                        MoveVector = FourVecter.Down;
                        break;
                }
                break;
            case FourVecter.Left:
                switch (TV)
                {
                    case TwoVecter.LeftRight:
                        MoveVector = FourVecter.Right;
                        SetAnimPlay("RMWLR");
                        break;
                    case TwoVecter.DownLeft:
                        MoveVector = FourVecter.Down;
                        SetAnimPlay("RMWLD");
                        break;
                    case TwoVecter.UpLeft:
                        MoveVector = FourVecter.UP;
                        SetAnimPlay("RMWLU");
                        break;
                    case TwoVecter.LeftRot:
                        MoveVector = FourVecter.Down;
                        SetAnimPlay("RMWLD");
                        break;
                    case TwoVecter.RightRot:
                        MoveVector = FourVecter.UP;
                        SetAnimPlay("RMWLU");
                        break;
                    default:
                        MoveVector = FourVecter.UP;
                        break;
                }
                break;
            case FourVecter.UP:
                switch (TV)
                {
                    case TwoVecter.UpDown:
                        MoveVector = FourVecter.Down;
                        SetAnimPlay("RMWUD");
                        break;
                    case TwoVecter.UpLeft:
                        MoveVector = FourVecter.Left;
                        SetAnimPlay("RMWUL");
                        break;
                    case TwoVecter.UpRight:
                        MoveVector = FourVecter.Right;
                        SetAnimPlay("RMWUR");
                        break;
                    case TwoVecter.LeftRot:
                        MoveVector = FourVecter.Left;
                        SetAnimPlay("RMWUL");
                        break;
                    case TwoVecter.RightRot:
                        MoveVector = FourVecter.Right;
                        SetAnimPlay("RMWUR");
                        break;
                    default:
                        MoveVector = FourVecter.Right;
                        break;
                }
                break;
            case FourVecter.Down:
                switch (TV)
                {
                    case TwoVecter.UpDown:
                        MoveVector = FourVecter.UP;
                        SetAnimPlay("RMWDU");
                        break;
                    case TwoVecter.DownLeft:
                        MoveVector = FourVecter.Left;
                        SetAnimPlay("RMWDL");
                        break;
                    case TwoVecter.DownRight:
                        MoveVector = FourVecter.Right;
                        SetAnimPlay("RMWDR");
                        break;
                    case TwoVecter.LeftRot:
                        MoveVector = FourVecter.Right;
                        SetAnimPlay("RMWDR");
                        break;
                    case TwoVecter.RightRot:
                        MoveVector = FourVecter.Left;
                        SetAnimPlay("RMWDL");
                        break;
                    default:
                        MoveVector = FourVecter.Left;
                        break;
                }
                break;
        }

        // The enum member names match SetMode's case strings, so this updates the idle clip name
        // for the new direction.
        SetMode(MoveVector.ToString());
    }

    // 움직이는 타일의 자체 회전 
    IEnumerator MWRot()
    {
        // WFS is not changed anywhere in this coroutine, so a positive value keeps it turning.
        while (WFS > 0)
        {
            // Waits one frame at a time until the game is playing.
            while (GC.GS != GameState.GamePlaying)
            {
                yield return new WaitForSeconds(0f);
            }

            // The WFS wait counts only playing time, so a pause during it holds the countdown.
            float wait = 0f;
            // With WFS 3, the tile turns after 3 s of playing time, however long any pause in
            // between lasts.
            while (wait < WFS)
            {
                yield return new WaitForSeconds(0f);
                if (GC.GS == GameState.GamePlaying)
                    wait += Time.deltaTime;
            }
            SetMWState();
        }
    }
}
