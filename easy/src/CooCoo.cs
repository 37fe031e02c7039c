/*
 * Moves a character toward randomly picked end tiles and plays a facing animation for each leg.
 * SetStart must run first: it pulls Item, TileController and GameController from StaticGameInfor,
 * places the character on the grid tile for the given position and enters the Choice state. While
 * the game plays and the character is not stunned, Update in Choice picks a random object tagged
 * EndTile and starts the CooCooMove coroutine. That coroutine sets the facing, walks there and
 * puts the state back to Choice. Trigger contacts with item objects apply item effects and hand
 * the item to its DeleteItem animation.
 */
using UnityEngine;
using System.Collections;

enum CooCooAnimState
{
    Right,
    Left,
    Up,
    Down,
    None
}

public class CooCoo : MonoBehaviour {

	CooCooState BSS;
    CooCooAnimState BAS;

    /// <summary>
    /// Holds the name of the facing last played, so the same clip is not restarted.
    /// </summary>
    string BASFlag;
    TileController TC;
    GameController GC;
    Item IC;
    GameObject[] NorTile;
    GameObject[] EndTile;
    int Pos;
    public float Speed;

    public GameObject StartTile;
    /// <summary>
    /// Multiplier on Speed in CooCooMove: 1 normally, 0 while stunned.
    /// </summary>
    float DownSpeed;
    bool StunFlag;
    Vector3 DP;

    public tk2dSpriteAnimator TileAnim;
    public GameObject StunEffect;

    public GameObject StuningEffect;
    
    public void SetStart(Vector3 BPos, float BS)//보스를 시작 타일에 위치시키기
    {
        SetScript();
        // Board coordinates are shifted by 6 and truncated to grid indices, e.g. x = -4.5 gives
        // (int)1.5 = 1 and x = 4.5 gives 10.
        int x = (int)(BPos.x + 6);
        int z = (int)(BPos.z + 6);
        StartTile = TC.GetTile(x, z); 
        transform.localPosition = StartTile.transform.localPosition;
        Speed = BS;
        DownSpeed = 1f;
        BSS = CooCooState.Choice;
    }

    void SetScript()
    {
        IC = StaticGameInfor.IC;
        TC = StaticGameInfor.TC;
        GC = StaticGameInfor.GC;
    }

	void Update () {

        if ((GC != null) && (GC.GetGamePlaying()) && (!StunFlag))
        {
            switch (BSS)
            {
                case CooCooState.None:
                    break;
                case CooCooState.Choice:
                    // Any running leg is stopped before a new target is chosen. With no EndTile
                    // objects the state stays Choice and the search repeats next frame.
                    SetStopCoroutine();
                    EndTile = GameObject.FindGameObjectsWithTag("EndTile");//엔드타일의 배열에서 변경
                    if (EndTile.Length != 0)
                    {
                        Pos = Random.Range(0, EndTile.Length);
                        BSS = CooCooState.Moving;
                        SetStartCoroutine(EndTile[Pos].transform.position);
                    }
                    break;
                case CooCooState.Moving:
                    break;
            }
            // BAS is set by CooCooMove and reset to None after this switch, so each facing is
            // handled once per leg, and its clip plays only if it differs from BASFlag.
            switch(BAS)
            {
                case CooCooAnimState.Right:
                    if(BASFlag != "Right")
                    {
                        SetAnim("Gasidumburi_Right");
                    }
                    break;
                case CooCooAnimState.Left:
                    if(BASFlag != "Left")
                    {
                        SetAnim("Gasidumburi_Left");
                    }
                    break;
                case CooCooAnimState.Up:
                    if (BASFlag != "Up")
                    {
                        SetAnim("Gasidumburi_Back");
                    }
                    break;
                case CooCooAnimState.Down:
                    if (BASFlag != "Down")
                    {
                        SetAnim("Gasidumburi_Front");
                    }
                    break;
            }
            BAS = CooCooAnimState.None;
        }
    }

    void SetAnim(string anim)
    {
        TileAnim.Play(anim);
        // The enum names Right, Left, Up and Down match the strings Update compares against.
        BASFlag = BAS.ToString();
    }

    void SetStartCoroutine(Vector3 NextPos)
    {
        StartCoroutine("CooCooMove", NextPos);
    }

    void SetStopCoroutine()
    {
        StopCoroutine("CooCooMove");
    }

    IEnumerator CooCooMove(Vector3 NextPos)
    {
        // Facing follows the larger axis of the offset to the target: (2, 0, 3) gives Up and (3,
        // 0, -1) gives Right. When |x| equals |z|, a positive z picks Right or Left and a negative
        // z picks Down.
        DP = NextPos - transform.position;
        if(DP.x > 0)
        {
            if(DP.z > 0)
            {
                if(DP.x < DP.z)
                {
                    BAS = CooCooAnimState.Up;
                }
                else
                {
                    BAS = CooCooAnimState.Right;
                }
            }
            else
            {
                if(DP.x > -DP.z)
                {
                    BAS = CooCooAnimState.Right;
                }
                else
                {
                    BAS = CooCooAnimState.Down;
                }
            }
        }
        else
        {
            if(DP.z > 0)
            {
                if(-DP.x < DP.z)
                {
                    BAS = CooCooAnimState.Up;
                }
                else
                {
                    BAS = CooCooAnimState.Left;
                }
            }
            else
            {
                if(-DP.x > -DP.z)
                {
                    BAS = CooCooAnimState.Left;
                }
                else
                {
                    BAS = CooCooAnimState.Down;
                }
            }
        }
        while (transform.position != NextPos)
        {
            // Movement pauses without ending the leg while the state is not GamePlaying; a stun
            // sets DownSpeed to 0, which also holds the character in place.
            if (GC.GS == GameState.GamePlaying)
            {
                transform.position = Vector3.MoveTowards(transform.position, NextPos, Speed * DownSpeed * Time.deltaTime);
            }
            yield return new WaitForSeconds(0);
        }
        // Back to Choice so the next Update picks a new end tile.
        BSS = CooCooState.Choice;
    }

    public void SetCooCooPosition(GameObject LastTile)//마지막 위치 받아서 Boss위치 수정
    {
        if (LastTile != null)
        {
            StartTile = LastTile;
        }
    }

    public GameObject GetCooCooPosition()
    {
        return StartTile;
    }

    public Vector3 GetStartTilePosition()
    {
        return StartTile.transform.position;
    }

    /// <summary>
    /// The effect is placed at StartTile, the tile last set by SetStart or SetCooCooPosition, not
    /// at the current position; the item is removed through its DeleteItem animation rather than
    /// destroyed here.
    /// </summary>
    public void ItemDestroy(GameObject other)
    {
        IC.SetGetEffectPos(GetStartTilePosition());
        other.GetComponent<DeleteItem>().AnimPlay();
    }

    public float GetSpeed()
    {
        return Speed;
    }

    public void SetSpeedUPItem(float UP)
    {
        Speed += UP;
    }

    public void SetSpeedDownItem(float Down)
    {
        Speed -= Down;
    }

    public void SetMapRotation()
    {
        transform.rotation = Quaternion.LookRotation(Vector3.forward);
    }

    public void OtherDestroy(GameObject other)
    {
        Destroy(other);
    }
    void OnTriggerEnter(Collider other)
    {
        rigidbody.WakeUp();
        string tag = other.gameObject.tag;
        // Each matching tag ends in ItemDestroy; speed, rotation, tile and hold items call Item
        // first, while hide, banana and slow items are only removed.
        if(tag.Equals("SpeedUPItem"))
        {
            IC.SetSpeedUP(gameObject);
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("SpeedDownItem"))
        {
            IC.SetSpeedDown(gameObject);
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("MapRotationItem"))
        {
            IC.GameMapRotation();
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("TileMixItem"))
        {
            IC.GameTileMix();
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("TileReversal"))
        {
            IC.GameTileReversal();
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("HoldItem"))
        {
            IC.KeepItemInstantiate("Hold", other.gameObject);
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("HideItem"))
        {
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("BananaItem"))
        {
            ItemDestroy(other.gameObject);
        }
        if (tag.Equals("SlowItem"))
        {
            ItemDestroy(other.gameObject);
        }
    }

    public void SetStun(bool flag)
    {
        // A stun both blocks Update and zeroes DownSpeed; clearing it restores 1, and the Choice
        // or Moving state carries on from where it was.
        StunFlag = flag;
        StunEffect.SetActive(flag);
        StuningEffect.SetActive(flag);
        if (flag)
        {
            DownSpeed = 0;
        }
        else
        {
            DownSpeed = 1;
        }
    }
}
