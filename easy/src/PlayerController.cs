/*
 * Places a player on a tile grid, moves it a step per call toward a target, and turns physics
 * trigger contacts into deaths, enemy removals, teleports and item pickups. SetStart or
 * ReSetStartPoint must run first: they fetch the tile, game and item controllers from
 * StaticGameInfor, and almost every other method needs them. Update only records the held WASD
 * direction for GetKey. Outside callers drive ButtonMove, while coroutines carry the player along
 * moving walks and back off obstacles. All of these share the DP/tempDP target, TileMove,
 * MovingWalkFlag, the current and previous tile, and the item flags.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Filled by SetScript from StaticGameInfor; they stay null until a start method runs.
    /// </summary>
    TileController TC;
    GameController GC;
    Item IC;

    public GameObject PlayerPrefeb;
    public tk2dSprite PlayerChild;
    public GameObject PlayerWingobj;
    public tk2dSprite PlayerWing;
    public BoxCollider PlayerBC;

    public GameCharacter CI;

    public tk2dSpriteAnimator TileAnim;
    public Dir4JoyStick TJ;
    public GameObject[] ItemEffect;
    /// <summary>
    /// Set only from OnTriggerStay during the ItemInvoke state; it picks which wing arrow sprite is
    /// shown.
    /// </summary>
    bool PlayerDoownflag = false;

    /// <summary>
    /// DP is the local-space spot ButtonMove walks toward; tempDP is the last accepted target,
    /// reused whenever ButtonMove is called with MoveFlag false.
    /// </summary>
    Vector3 DP;
    Vector3 tempDP;

    public float Speed;
    public float SSVal;
    public GameObject[] StartPoint;
    GameObject StartTile;
    GameObject BeforStartTile;

    /// <summary>
    /// True after the position was changed outside ButtonMove (walks, teleports, SetPCpos, wings).
    /// The next ButtonMove then copies the current local position into tempDP, so the player is not
    /// pulled back to a target that no longer applies.
    /// </summary>
    bool TileMove = false;
    
    //무빙 워크
    Vector3 MovingWalkPos;
    Vector3 MovingWalkNextPos;
    bool MovingWalkFlag;
    /// <summary>
    /// Zero, so each coroutine loop waits a zero-length delay between steps.
    /// </summary>
    float WFS = 0f;

    //소지 아이템 관련
    bool HideItemFlag = false;
    bool HoldItemFlag = false;
    bool GetHoldFlag = false;
    bool SpeedMaxFlag = false;

    bool UnBeatableFlag = false;


    //충돌 체크
    string Tag;

    Vector3 KeyDP;

    // 캐릭터 종류
    string PlayerSprite;
    string _AnimClip;

    bool Defence;


    static Dictionary<string, int> hs;
    static Dictionary<string, int> ht;

    private void Awake()
    {
        StaticGameInfor.Player = this.gameObject;
        StaticGameInfor.PC = this.gameObject.GetComponent<PlayerController>();
    }



    #region 시작셋팅

    /// <summary>
    /// Each start coordinate becomes a grid index by adding 6 and truncating toward zero, e.g. x =
    /// -2.0 gives 4 and x = -6.5 gives 0. Unlike SetStart it does not reset the character sprite.
    /// </summary>
    public void ReSetStartPoint(Vector3[] SP, float PS)
    {
        SetScript();
        StartPoint = new GameObject[SP.Length];
        for (int i = 0; i < SP.Length; i++)
        {
            int x = (int)(SP[i].x + 6f);
            int z = (int)(SP[i].z + 6f);
            StartPoint[i] = TC.GetTile(x, z);
        }

        this.Speed = PS;
        this.SSVal = 1f;
        // Only the first start point places the character and is its tile; the array holds all
        // of them for later lookups.
        this.transform.position = StartPoint[0].transform.position;
        StartTile = StartPoint[0];
        tempDP = StartTile.transform.localPosition;
        DP = tempDP;
    }

    /// <summary>
    /// Picks one start point at random, with the upper bound of Random.Range exclusive. It uses the
    /// same +6 grid conversion as ReSetStartPoint, then applies the chosen character's sprites.
    /// </summary>
    public void SetStart(Vector3[] SP, float PS)
    {



        SetScript();

        int rand = UnityEngine.Random.Range(0, SP.Length);
        int x = (int)(SP[rand].x + 6f);
        int z = (int)(SP[rand].z + 6f);
        StartTile = TC.GetTile(x, z);

        tempDP = StartTile.transform.localPosition;
        DP = tempDP;


        this.transform.position = StartTile.transform.position;


        this.Speed = PS;
        this.SSVal = 1f;
        SetCharacter();

        return;
    }

    void SetScript()
    {
        this.IC = StaticGameInfor.IC;
        this.TC = StaticGameInfor.TC;
        this.GC = StaticGameInfor.GC;
    }

    public string GetSpriteName()
    {
        return _AnimClip;
    }



    /// <summary>
    /// Falls back to "Sessagi" when no character name was chosen. Every sprite and clip name is
    /// built from this base, e.g. "Sessagi_Front_0" and "Sessagi_Wait".
    /// </summary>
    void SetCharacter()
    {
        if (StaticGameInfor.CharName != null)
        {

            _AnimClip = StaticGameInfor.CharName;

        }
        else
        {
            _AnimClip = "Sessagi";
        }



        PlayerChild.SetSprite(_AnimClip + "_Front_0");
        // The idle frame shown later by ButtonMove is this base plus "_0".
        PlayerSprite = _AnimClip + "_Front";

        TileAnim.Play(_AnimClip + "_Wait");

        return;
    }


    public void SetCharacterAttribute()
    {
        CI.SetStart();
    }

    #endregion

    /// <summary>
    /// Only one direction is kept per frame, in priority A, D, W, S. With none held the value is
    /// Vector3.zero.
    /// </summary>
    void Update()
    {

        if (Input.GetKey(KeyCode.A))
        {
            KeyDP = Vector3.left;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            KeyDP = Vector3.right;

        }
        else if (Input.GetKey(KeyCode.W))
        {
            KeyDP = Vector3.forward;

        }
        else if (Input.GetKey(KeyCode.S))
        {
            KeyDP = Vector3.back;
        }
        else
        {
            KeyDP = Vector3.zero;
        }
    }

    public Vector3 GetKey()
    {
        return KeyDP;
    }






    /// <summary>
    /// Does nothing while a moving walk or retreat holds MovingWalkFlag, or while the hold item is
    /// active. With MoveFlag true, pos becomes the new target; otherwise the previous target is
    /// kept. Each call moves by Speed * SSVal * deltaTime without overshooting, e.g. Speed 4 with
    /// SSVal 0.5 covers 2 units per second.
    /// </summary>
    public void ButtonMove(bool MoveFlag, Vector3 pos, string AnimDP)
    {

        if (!MovingWalkFlag)
        {

            if (TileMove)
            {
                tempDP = this.transform.localPosition;
                TileMove = false;
            }
            if (!HoldItemFlag)
            {

                if (MoveFlag)
                {
                    DP = pos;
                    tempDP = DP;
                }
                else
                {
                    DP = tempDP;
                }


                //DP 랑 그 자리 있는 곳이 다르면 이동한다
                if (this.transform.localPosition != DP)
                {

                    SetPlaySrpite(AnimDP);



                    this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, this.DP, this.Speed * SSVal * Time.deltaTime);
                    // TJ is told true while the player is still short of its target and false once
                    // it stands on it.
                    TJ.SetStartFlag(true);
                }

                else
                {
                    TJ.SetStartFlag(false);
                }

                // After the movement clip stops, the last direction's still frame is shown, e.g.
                // "Sessagi_Right_0".
                if (!TileAnim.Playing)
                {
                    PlayerChild.SetSprite(PlayerSprite + "_0");
                }



            }
        }





    }

    /// <summary>
    /// Maps a direction code to a clip on the current character, e.g. "RMove" with "Sessagi" plays
    /// "Sessagi_Right". Unknown codes play the wait clip.
    /// </summary>
    public void SetPlaySrpite(string sprite)
    {
        PlayerSprite = _AnimClip;

        switch (sprite)
        {
            case "RMove":
                PlayerSprite = PlayerSprite + "_Right";
                break;
            case "LMove":
                PlayerSprite = PlayerSprite + "_Left";
                break;
            case "BMove":
                PlayerSprite = PlayerSprite + "_Back";
                break;
            case "FMove":
                PlayerSprite = PlayerSprite + "_Front";
                break;
            case "Wait":
                PlayerSprite = PlayerSprite + "_Wait";
                break;
            default:
                PlayerSprite = PlayerSprite + "_Wait";
                break;
        }
        TileAnim.Play(PlayerSprite);
    }




    public void MoveChack(Vector3 Point)
    {
        // Shifts by an offset in world space without marking TileMove.
        transform.position += Point;
    }


    /// <summary>
    /// Stores the walk tile's position and the next position; these must be set before
    /// STARTCoroutine.
    /// </summary>
    public void SetMovingWalkNextPos(Vector3 MWP, Vector3 NP)
    {
        this.MovingWalkNextPos = NP;
        this.MovingWalkPos = MWP;
    }


    public void SetMovingWalkFlag(bool flag)
    {
        this.MovingWalkFlag = flag;
    }

    public bool GetMovingWalkFlag()
    {
        return this.MovingWalkFlag;
    }

    /// <summary>
    /// Started by name so that STOPCoroutine and the teleport branch can stop it by the same
    /// string.
    /// </summary>
    public void STARTCoroutine(float MWSpeed)
    {
        StartCoroutine("MovingWalkMove", MWSpeed);
    }

    public void STOPCoroutine()
    {
        StopCoroutine("MovingWalkMove");
    }

    /// <summary>
    /// Runs in two phases. First it moves onto the walk tile regardless of the flag, then on toward
    /// the next position only while MovingWalkFlag stays true, so clearing the flag cuts the second
    /// phase short. At the end it releases ButtonMove and has it resync its target.
    /// </summary>
    IEnumerator MovingWalkMove(float MWSpeed)
    {

        while (this.transform.position != MovingWalkPos)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, MovingWalkPos, MWSpeed * Time.deltaTime);
            TileMove = true;
            yield return new WaitForSeconds(WFS);
        }

        while (this.transform.position != MovingWalkNextPos && MovingWalkFlag)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, MovingWalkNextPos, MWSpeed * Time.deltaTime);
            TileMove = true;
            yield return new WaitForSeconds(WFS);
        }

        TileMove = true;
        TJ.SetStartFlag(false);
        SetMovingWalkFlag(false);
    }

    /// <summary>
    /// 플레이어(네모)가 밞고 있는 타일
    /// </summary>
    /// <param name="LastTile"></param>
    public void SetPlayerPosition(GameObject LastTile)
    {
        if (LastTile != null)
        {
            BeforStartTile = StartTile;
            StartTile = LastTile;
        }
    }

    public GameObject GetPlayerPosition()
    {
        return StartTile;
    }

    public Vector3 GetPlayerPoint()
    {
        return this.gameObject.transform.position;
    }

    public Vector3 GetStartTilePosition()
    {
        return StartTile.transform.position;
    }



    /// <summary>
    /// Indices used in this class: 0 unbeatable, 2 defence and hide, 3 hold, 4 wing, 5 enemy hit.
    /// </summary>
    public void SetItemEffect(int i, bool flag)
    {
        ItemEffect[i].SetActive(flag);
        return;
    }


    /// <summary>
    /// Teleports in world space, and the next ButtonMove takes the new spot as its target.
    /// </summary>
    public void SetPCpos(Vector3 pos)
    {
        this.transform.position = pos;
        TileMove = true;
        TJ.SetStartFlag(false);
    }


    /// <summary>
    /// Steps back to the previous tile, so SetPlayerPosition must have run since start or
    /// BeforStartTile is null.
    /// </summary>
    public void SetOBJCollision()
    {
        StartTile = BeforStartTile;
        tempDP = StartTile.transform.localPosition;
        StartCoroutine(OBJCollision());
    }

    /// <summary>
    /// Sets MovingWalkFlag to lock ButtonMove during the retreat; clearing the flag elsewhere ends
    /// the loop early. The speed here ignores SSVal.
    /// </summary>
    IEnumerator OBJCollision()
    {

        SetMovingWalkFlag(true);

        while (this.transform.position != GetStartTilePosition() && GetMovingWalkFlag())
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, GetStartTilePosition(), Speed * Time.deltaTime);

            TileMove = true;
            yield return new WaitForSeconds(WFS);
        }

        TileMove = true;
        TJ.SetStartFlag(false);
        SetMovingWalkFlag(false);
    }

    public void SetDefence(bool flag)
    {
        Defence = flag;
    }


    public void SetAuto()
    {
        StaticGameInfor.CIC.BeArousedCashItem("item_auto");
        return;
    }

    /// <summary>
    /// Shows effect 2 for the given seconds, then drops the defence.
    /// </summary>
    IEnumerator DefenceTime(float time)
    {

        SetItemEffect(2, true);
        yield return new WaitForSeconds(time);

        SetDefence(false);
        SetItemEffect(2, false);
    }

    #region ### Speed Setting ###
    public float GetSpeed()
    {
        return Speed;
    }

    /// <summary>
    /// Takes the item controller's speed and sets SpeedMaxFlag, which blocks both overloads below
    /// from changing Speed.
    /// </summary>
    public void SetSpeedUPItem()
    {
        Speed = IC.GetSpeed(true);
        SpeedMaxFlag = true;
    }

    public bool GetSpreedFlag()
    {
        return SpeedMaxFlag;
    }


    /// <summary>
    /// For example, Speed 3 with UP 0.5 gives 3.5. Neither this nor the decrease applies a bound.
    /// </summary>
    public void SetSpeedUPItem(float UP)
    {
        if (!SpeedMaxFlag) { Speed += UP; }
    }


    public void SetSpeedDownItem(float Down)
    {
        if (!SpeedMaxFlag) { Speed -= Down; }
    }
    #endregion

    /// <summary>
    /// Halves the speed in ButtonMove while on.
    /// </summary>
    public void SetSpeedSlow(bool flag)
    {
        if (flag)
        {
            SSVal = 0.5f;
        }
        else
        {
            SSVal = 1f;
        }
    }

    /// <summary>
    /// Snaps onto the current tile and makes that spot the remembered target, so ButtonMove does
    /// not head for a spot held before.
    /// </summary>
    public void SetMapRotationItem()
    {
        this.transform.localPosition = StartTile.transform.position;
        tempDP = this.transform.localPosition;
        TJ.SetStartFlag(false);
    }

    public void SetHideItemFlag(bool flag)
    {
        SetItemEffect(2, flag);
        HideItemFlag = flag;
    }

    public bool GetHideItemFlag()
    {
        return HideItemFlag;
    }

    /// <summary>
    /// While true, ButtonMove is skipped entirely, so the player cannot move.
    /// </summary>
    public void SetHoldItemFlag(bool flag)
    {
        SetItemEffect(3, flag);
        HoldItemFlag = flag;
    }

    public void SetUnBeatableFlag(bool flag)
    {
        SetItemEffect(0, flag);
        UnBeatableFlag = flag;
    }

    public bool GetUnBeatableFlag()
    {
        return UnBeatableFlag;
    }

    /// <summary>
    /// While flying, the collider becomes a trigger and the sprite is raised to (0,1,1). Turning it
    /// off lowers the sprite to (0,0.2,0.5).
    /// </summary>
    public void SetWingItem(bool flag)
    {
        TileMove = true;

        SetItemEffect(4, flag);

        PlayerBC.isTrigger = flag;

        PlayerWingobj.SetActive(flag);
        if (flag)
        {
            this.transform.position = StartTile.transform.position;
            PlayerPrefeb.transform.localPosition = new Vector3(0, 1, 1);
        }
        else
        {
            PlayerPrefeb.transform.localPosition = new Vector3(0, 0.2f, 0.5f);
        }
    }

    void SetPlayerDownflag(bool flag)
    {
        PlayerDoownflag = flag;

        if (PlayerDoownflag)
            PlayerWing.SetSprite("Arrow3");
        else
            PlayerWing.SetSprite("Arrow1");
        return;
    }


    public bool GetPlayerDownflag()
    {
        return PlayerDoownflag;
    }

    /// <summary>
    /// 충돌체끼리
    /// </summary>
    /// <param name="other"></param>

    void DeleteOBJ(GameObject other)
    {
        Destroy(other);
        GC.DeleteOBJCount(1);
    }

    /// <summary>
    /// The defence absorbs the hit before hide is checked. Otherwise, unless hidden, the game ends
    /// with text as the reason ("Enemy" or "Trap" from OnTriggerEnter).
    /// </summary>
    public void PlayerDestroy(string text)
    {
        if (Defence)
        {
            StartCoroutine(DefenceTime(1f));
        }
        else
        {
            if (!HideItemFlag)
            {
                GC.SetGameResult(false, text);
            }
        }
    }


    /// <summary>
    /// Traps are only deactivated, never destroyed or counted.
    /// </summary>
    public void OtherDestroy(GameObject other)
    {
        other.SetActive(false);
        return;
    }


    void EnemyDestroy(GameObject other, string Tag)
    {
        SetItemEffect(5, true);
        BGMManager.Instance.PlayOnShotBGM("Sound_Banana");

        // Each kind is taken out of its shared list before it is destroyed, so other code reading
        // the list never sees a destroyed object; one that is no longer listed is not counted
        // again. Unknown tags only play the effect and sound.
        switch (Tag)
        {
            case "Tachi":
                if (StaticGameInfor.Tachi.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Mongchi":
                if (StaticGameInfor.Mongchi.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Pooling":
                if (StaticGameInfor.Pooling.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Turtle":
                if (StaticGameInfor.Turtle.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Mole":
                if (StaticGameInfor.Mole.Remove(other))
                    DeleteOBJ(other);
                break;
        }
    }


    /// <summary>
    /// The pickup effect is placed at the player's tile, and the item's own DeleteItem animation
    /// handles its removal.
    /// </summary>
    public void ItemDestroy(GameObject other)
    {
        IC.SetGetEffectPos(GetStartTilePosition());
        other.GetComponent<DeleteItem>().AnimPlay();


        return;
    }

    #region ### OnTriggerStay ###
    /// <summary>
    /// Only during ItemInvoke. The flag becomes true only when the overlapping object has none of
    /// the listed tags.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // Keeps the body awake so trigger callbacks continue while the player is standing still.
        this.rigidbody.WakeUp();


        if (GC != null && GC.GS == GameState.ItemInvoke)
        {
            Tag = other.gameObject.tag;

            if (Tag.Equals("Tachi"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Mongchi"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Pooling"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Trap"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Turtle"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Brick"))
            {
                SetPlayerDownflag(false);
            }
            else if (Tag.Equals("Space"))
            {
                SetPlayerDownflag(false);
            }
            else
            {
                SetPlayerDownflag(true);
            }

        }

    }
    #endregion
    #region ### OnTriggerEnter ###

    private void OnTriggerEnter(Collider other)
    {
        this.rigidbody.WakeUp();


        // Acts only while the game is playing. The checks are separate ifs, but each tag matches
        // at most one of them.
        if (GC != null && GC.GS == GameState.GamePlaying)
        {
            Tag = other.gameObject.tag;

            // Without invincibility only Tachi, Mongchi and Traps hurt; other enemy tags do
            // nothing here.
            if (!UnBeatableFlag)
            {
                if (Tag.Equals("Tachi"))
                {
                    PlayerDestroy("Enemy");
                }
                if (Tag.Equals("Mongchi"))
                {
                    PlayerDestroy("Enemy");
                }

                if (Tag.Equals("Trap"))
                {
                    PlayerDestroy("Trap");
                }
            }
            else
            {
                // With invincibility, enemies are removed and counted, while traps are only
                // switched off.
                if (Tag.Equals("Tachi"))
                {
                    EnemyDestroy(other.gameObject, Tag);
                }
                if (Tag.Equals("Mongchi"))
                {
                    EnemyDestroy(other.gameObject, Tag);
                }
                if (Tag.Equals("Pooling"))
                {
                    EnemyDestroy(other.gameObject, Tag);
                }
                if (Tag.Equals("Trap"))
                {
                    OtherDestroy(other.gameObject);
                }
                if (Tag.Equals("Turtle"))
                {
                    EnemyDestroy(other.gameObject, Tag);
                }
                if (Tag.Equals("Mole"))
                {
                    EnemyDestroy(other.gameObject, Tag);
                }
            }


            if (Tag.Equals("TeleportTile"))
            {
                BGMManager.Instance.PlayOnShotBGM("Sound_Teleport");
                // A running walk is stopped first, so it cannot drag the player off the
                // destination.
                if (MovingWalkFlag)
                {
                    StopCoroutine("MovingWalkMove");
                    SetMovingWalkFlag(false);
                }

                int i;


                // Finds the entry for the touched tile. StartTile switches to the linked tile only
                // when that entry's TP flag allows it; otherwise the player is snapped back onto
                // its current tile.
                for (i = 0; i < StaticGameInfor.TeleportTile.Count; i++)
                {
                    if (StaticGameInfor.TeleportTile[i].GetThisTile() == other.gameObject)
                    {
                        if (StaticGameInfor.TeleportTile[i].GetTPFlag())
                        {
                            StartTile = StaticGameInfor.TeleportTile[i].GetLinkTile();
                            StaticGameInfor.TeleportTile[i].SetTPFlag();
                            break;
                        }
                    }
                }
                this.transform.position = StartTile.transform.position;
                TileMove = true;
                TJ.SetStartFlag(false);
                TC.CollChangeCTA();
            }

            #region ### 상태 이상 아이템------- Start
            // Each status item hands its effect to the item controller, then starts the pickup
            // effect, with some also playing a sound.
            if (Tag.Equals("SpeedUPItem"))
            {
                IC.SetSpeedUP(this.gameObject);
                ItemDestroy(other.gameObject);
                BGMManager.Instance.PlayOnShotBGM("Sound_SpeedUp");
            }

            if (Tag.Equals("SpeedDownItem"))
            {
                IC.SetSpeedDown(this.gameObject);
                ItemDestroy(other.gameObject);
            }


            if (Tag.Equals("SlowItem"))
            {
                IC.SetSlowFlag(true);
                ItemDestroy(other.gameObject);
                BGMManager.Instance.PlayOnShotBGM("Sound_EnemyDown");
            }

            if (Tag.Equals("MapRotationItem"))
            {
                IC.SetItemCoroutine(Tag, "MapRotationBuffList");
                ItemDestroy(other.gameObject);
            }

            if (Tag.Equals("DpadReversalItem"))
            {
                IC.SetDpadFlag(true);
                ItemDestroy(other.gameObject);
                BGMManager.Instance.PlayOnShotBGM("Sound_DpadRev");
            }

            if (Tag.Equals("TileMixItem"))
            {
                IC.SetItemCoroutine(Tag, "TileMixBuffList");
                ItemDestroy(other.gameObject);
            }

            if (Tag.Equals("TileReversal"))
            {
                IC.SetItemCoroutine(Tag, "TileReversedBuffList");
                ItemDestroy(other.gameObject);
            }
            #endregion ### 상태 이상 아이템------- End

            #region ### 소지 아이템------- Start
            // Hold and Banana are passed to the item controller to be kept, while Hide turns on
            // its flag at once.
            if (Tag.Equals("HoldItem"))
            {
                IC.KeepItemInstantiate("Hold", other.gameObject);
                ItemDestroy(other.gameObject);
                BGMManager.Instance.PlayOnShotBGM("Sound_Hold");
            }




            if (Tag.Equals("BananaItem"))
            {
                IC.KeepItemInstantiate("Banana", other.gameObject);
                ItemDestroy(other.gameObject);
                BGMManager.Instance.PlayOnShotBGM("Sound_KeepBanana");
            }




            if (Tag.Equals("HideItem"))
            {

                IC.SetHideFlag(true);
                ItemDestroy(other.gameObject);

                BGMManager.Instance.PlayOnShotBGM("Sound_Hide");
            }

            #endregion ### 소지 아이템------- End

        }
    }
    #endregion




}
