/*
 * Runs an enemy that waits on a random Land tile, then moves to a random object tagged EndTile,
 * sinks onto it, rises, and runs back to another Land tile before repeating. SetStart must be
 * called first to fetch the shared Land list and controller and to place the enemy. Update runs a
 * movement state machine only while the game is playing and the enemy is not stunned. It then
 * derives an animation state from how the world position relates to WorPoint, and restarts a clip
 * only when that state changes.
 */
using System;
using UnityEngine;

public class Pooling : MonoBehaviour
{
    public PoolingState PooS;
    PoolingAnimState PAS;
    string PASFlag;

    GameController GC;

    /// <summary>
    /// Shared list from StaticGameInfor; the start and return spots sit one unit above a random
    /// entry.
    /// </summary>
    System.Collections.Generic.List<GameObject> Land;
    Vector3 EndPoint;
    GameObject[] EndTile;
    public float Speed;
    public int MinTile;
    public float HoldTime;
    float Delay;
    Vector3 TilePoint;
    /// <summary>
    /// WorPoint is the world-space goal used for facing and animation, while TilePoint and EndPoint
    /// are local-space move targets.
    /// </summary>
    Vector3 WorPoint;

    float DownSpeed;
    bool StunFlag;
    public GameObject Effect;
    public GameObject StunEffect;
    public GameObject StuningEffect;

    public tk2dSpriteAnimator TileAnim;


    public void SetStart(float PoolingSpeed, float PoolingHoldTime, int PoolingMinTile)
    {
        SetScript();
        SetStartPos();
        this.HoldTime = PoolingHoldTime;
        this.MinTile = PoolingMinTile;
        this.Speed = PoolingSpeed;
        this.DownSpeed = 1f;
        this.PooS = PoolingState.Choice;
    }






    void SetScript()
    {
        GC = StaticGameInfor.GC;
        Land = StaticGameInfor.Land;
    }

    /// <summary>
    /// With an empty Land list the enemy stays where it was placed.
    /// </summary>
    void SetStartPos()
    {
        if (Land.Count > 0)
        {
            int rand = UnityEngine.Random.Range(0, Land.Count);
            this.transform.localPosition = Land[rand].transform.localPosition + new Vector3(0, 1, 0);
            WorPoint = Land[rand].transform.position + new Vector3(0, 1, 0);
        }
    }


    void SetTilePos()
    {
        int rand = UnityEngine.Random.Range(0, EndTile.Length);
        TilePoint = EndTile[rand].transform.localPosition;
        WorPoint = EndTile[rand].transform.position;
    }

    void SetEndPos()
    {
        int rand = UnityEngine.Random.Range(0, Land.Count);
        EndPoint = Land[rand].transform.localPosition + new Vector3(0, 1, 0);
        WorPoint = Land[rand].transform.position + new Vector3(0, 1, 0);


        BGMManager.Instance.PlayOnShotBGM("Sound_PoolingGetTile");
    }

    void Update()
    {

        if (GC != null && GC.GS == GameState.GamePlaying && !StunFlag)
        {

            switch (PooS)
            {
                case PoolingState.None:
                    break;

                case PoolingState.Choice:

                    transform.rotation = Quaternion.LookRotation(Vector3.forward);

                    // When too few EndTile objects exist, Delay is set to HoldTime - 1, so the
                    // search is retried about a second later instead of every frame, e.g. HoldTime
                    // 3 gives Delay 2.
                    if (Delay >= HoldTime)
                    {
                        EndTile = GameObject.FindGameObjectsWithTag("EndTile");
                        if (EndTile.Length >= MinTile)
                        {
                            SetTilePos();

                            PoolingDP();
                            this.Delay = 0;
                            PooS = PoolingState.GoMove;
                        }
                        else
                        {
                            this.Delay = HoldTime - 1;
                        }
                    }
                    else { Delay += Time.deltaTime; }
                    break;

                case PoolingState.GoMove:

                    PoolingDownMove(TilePoint, Speed);
                    break;

                // Decides the next phase by exact arrival: at the tile it goes to Change, and back
                // at the end point it returns to Choice.
                case PoolingState.Moving:

                    if (this.transform.localPosition == TilePoint) { PooS = PoolingState.Change; }
                    else if (this.transform.localPosition == EndPoint) { PooS = PoolingState.Choice; }

                    break;

                case PoolingState.Change:

                    SetEndPos();
                    PooS = PoolingState.BackMove;
                    break;

                case PoolingState.BackMove:

                    PoolingUPMove(EndPoint, Speed);

                    break;
            }




            // PAS is cleared after each frame, and PASFlag remembers the last state so the same
            // clip is not restarted every frame.
            AnimState();

            switch (PAS)
            {
                case PoolingAnimState.None:
                    break;

                case PoolingAnimState.Wiat:

                    if (PASFlag != "Wiat") { SetAnim("Bbiakong_Wait"); }
                    break;
                case PoolingAnimState.UP:
                    if (PASFlag != "UP") { SetAnim("Bbiakong_UP"); }
                    break;
                case PoolingAnimState.Down:
                    if (PASFlag != "Down") { SetAnim("Bbiakong_Down"); }
                    break;
                case PoolingAnimState.Run:
                    if (PASFlag != "Run") { SetAnim("Bbiakong_Run"); }
                    break;

            }

            PASFlag = PAS.ToString();
            PAS = PoolingAnimState.None;
        }
    }




    /// <summary>
    /// Moves horizontally first at Speed * DownSpeed while keeping its height. Once over the tile,
    /// it sinks at 1 unit per second, showing Effect when below 0.2. It then switches to Moving.
    /// </summary>
    void PoolingDownMove(Vector3 Pos, float Speed)
    {

        Vector3 CurPos = this.transform.localPosition;
        if (CurPos.x == Pos.x || CurPos.z == Pos.z)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward);

        }

        if (CurPos.x != Pos.x || CurPos.z != Pos.z)
        {
            this.transform.localPosition = Vector3.MoveTowards(CurPos, new Vector3(Pos.x, CurPos.y, Pos.z), Speed * DownSpeed * Time.deltaTime);
        }
        else if (CurPos.y != Pos.y)
        {
            if (CurPos.y < 0.2f)
            {
                Effect.SetActive(true);
            }


            this.transform.localPosition = Vector3.MoveTowards(CurPos, new Vector3(CurPos.x, Pos.y, CurPos.z), Time.deltaTime);
        }
        else
        {
            PooS = PoolingState.Moving;
        }
    }

    /// <summary>
    /// Works in the reverse order from the descent: it rises first, then runs horizontally, turning
    /// toward WorPoint on each step.
    /// </summary>
    void PoolingUPMove(Vector3 Pos, float Speed)
    {
        Vector3 CurPos = this.transform.localPosition;
        if (CurPos.y != Pos.y)
        {
            this.transform.localPosition = Vector3.MoveTowards(CurPos, new Vector3(CurPos.x, Pos.y, CurPos.z), Time.deltaTime);

        }
        else if (CurPos.x != Pos.x || CurPos.z != Pos.z)
        {
            PoolingDP();
            this.transform.localPosition = Vector3.MoveTowards(CurPos, new Vector3(Pos.x, CurPos.y, Pos.z), Speed * DownSpeed * Time.deltaTime);

        }

        else
        {
            PooS = PoolingState.Moving;
        }
    }

    void PoolingDP()
    {
        // The direction is flattened onto the XZ plane. When the enemy is directly above the
        // target the vector is zero, so turning is skipped.
        Vector3 CVP = new Vector3(this.WorPoint.x, 0, this.WorPoint.z) - new Vector3(this.transform.position.x, 0, this.transform.position.z);
        if (CVP != Vector3.zero)
        {
            this.transform.rotation = Quaternion.LookRotation(CVP);
        }

    }

    /// <summary>
    /// Chooses Wait at the goal and Down when directly above it. UP applies when away from the goal
    /// horizontally and below it; every other case is Run.
    /// </summary>
    void AnimState()
    {
        Vector3 CurPos = this.transform.position;

        if (CurPos == WorPoint)
        {
            PAS = PoolingAnimState.Wiat;
        }


        else if (CurPos.x == WorPoint.x && CurPos.z == WorPoint.z && CurPos.y > WorPoint.y)
        {
            PAS = PoolingAnimState.Down;
        }
        else if ((CurPos.x != WorPoint.x || CurPos.z != WorPoint.z) && CurPos.y < WorPoint.y)
        {
            PAS = PoolingAnimState.UP;
        }
        else
        {
            PAS = PoolingAnimState.Run;
        }

    }

    void SetAnim(string anim)
    {
        TileAnim.Play(anim);
    }


    /// <summary>
    /// Each true call slows the horizontal moves one step, 1 to 0.5 to 0.3, then stays at 0.3. A
    /// false call restores 1.
    /// </summary>
    public void SetDownSpeed(bool flag)
    {
        if (flag)
        {
            if (DownSpeed == 1f)
            {
                DownSpeed = 0.5f;
            }
            else if (DownSpeed == 0.5f)
            {
                DownSpeed = 0.3f;
            }
        }
        else
        {
            DownSpeed = 1f;
        }
    }

    /// <summary>
    /// While stunned, Update skips both movement and animation.
    /// </summary>
    public void SetStun(bool flag)
    {
        StunFlag = flag;
        StunEffect.SetActive(flag);
        StuningEffect.SetActive(flag);
    }
}
