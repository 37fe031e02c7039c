/*
 * Runs the in-stage pickup items. While the game is playing and IS is On, it spawns a random buff
 * or debuff prefab on a random active spawn point every InItemTime seconds. It also times the
 * effects switched on through its public Set...Flag methods: hide, hold, enemy slow, reversed
 * d-pad, and the speed up and down icons. Each timed effect has a flag and a counter: Update
 * advances the counter of every active flag, and the Set...Flag(false) call at the limit ends the
 * effect and hides its buff icon through GameController. Map-wide items run through
 * SetItemCoroutine, which shows a banner and acts after half a second. SetOBJAttribute must run
 * before Update touches the enemy and tile lists.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

public class Item : MonoBehaviour {

    /// <summary>
    /// Only On lets Update spawn items; the effect timers run in either state.
    /// </summary>
    public ItemState IS;

    private GameController GC;

    private PlayerController PC;

    public Dir4JoyStick TJ;

    public GameObject Map;

    private List<GameObject> Tachi;
    
    private List<GameObject> Mongchi;
    
    private List<GameObject> Pooling;
    
    private List<GameObject> Turtle;
    
    private List<GameObject> CooCoo;

    /// <summary>
    /// FTL holds the flip tiles and TTL the triple tiles, both taken from StaticGameInfor in
    /// SetOBJ.
    /// </summary>
    private List<FlipTile> FTL;

    private List<FlipTile> TTL;

    private List<MovingWalkTile> MWT;

    public GameObject[] DeBuffItems;

    public GameObject[] BuffItems;

    public GameObject[] KeepItem;

    public GameObject[] ItemGetEffect;

    /// <summary>
    /// Index of the next pooled pickup effect to reuse; it wraps to 0 at the end of the array.
    /// </summary>
    private int ItemGetEffIndex;

    public GameObject[] ItemKBEffect;

    private int ItemKBEffIndex;

    private GameObject temp;

    private GameObject tempKeepItem;

    /// <summary>
    /// InItemTime is the live spawn countdown, and tempInItemTime is the value it resets to after
    /// each spawn.
    /// </summary>
    public float InItemTime;

    public float OutItemTime;

    private float tempInItemTime;

    /// <summary>
    /// Percent chance of a buff: Random.Range(1, 101) yields 1 to 100, so 30 gives buffs on 30 of
    /// every 100 spawns and debuffs otherwise.
    /// </summary>
    public float Buffprobable;

    public float SpeedUP;

    public float SpeedDown;

    public float SlowTime;
    
    public float HideTime;
    
    public float DpadTime;
    
    public float HoldTime;

    public float KeepTime;

    /// <summary>
    /// Each map rotation turns the map 90 degrees around Y, so four rotations bring it back to the
    /// start.
    /// </summary>
    private float Angle = 90.0f;

    private bool SpeedUpFlag;
    
    private float tempSpeedUpTime;
    
    private bool SpeedDownFlag;
    
    private float tempSpeedDownTime;
    
    private bool HideFlag;
    
    private float tempHideTime;
    
    private bool HoldFlag;
    
    private float tempHoldTime;
    
    private bool SlowFlag;
    
    private float tempSlowTime;
    
    private bool DpadFlag;
    
    private float tempDpadTime;
    
    private float MinSpeed;
    
    private float MaxSpeed;
    
    /// <summary>
    /// Number of end tiles taken off the board and placed again by GameTileMix, or the flip count
    /// built up by GameTileReversal.
    /// </summary>
    private int ETCount;

    public GameObject UITextureSprite;

    private UIPlayTween UT;

    private UISprite uisprite;

    void Awake()
    {
        StaticGameInfor.IC = gameObject.GetComponent<Item>();
    }

    void Start()
    {
        SetScript();
    }

    private void SetScript()
    {
        PC = StaticGameInfor.PC;
        GC = StaticGameInfor.GC;
        UT = gameObject.GetComponent<UIPlayTween>();
        if (UITextureSprite != null)
        {
            uisprite = UITextureSprite.GetComponent<UISprite>();
        }
    }
   
    public void SetItemState(bool ISFlag)
    {
        if (ISFlag)
        {
            IS = ItemState.On;
        } else
        {
            IS = ItemState.Off;
        }
    }

    /// <summary>
    /// Stores the reset value for the spawn countdown. If it is never called, the reset value stays
    /// 0 and spawning repeats every frame after the first spawn.
    /// </summary>
    public void SetInItemTime()
    {
        tempInItemTime = InItemTime;
    }

    public void SetOBJAttribute()
    {
        SetOBJ();

        tempHideTime = 0.0f;
        
        tempHoldTime = 0.0f;
        
        tempSlowTime = 0.0f;
        
        tempDpadTime = 0.0f;

        tempSpeedUpTime = 0.0f;
        
        tempSpeedDownTime = 0.0f;

        MinSpeed = 1.0f;
        MaxSpeed = 8.0f;

        ItemGetEffIndex = 0;
        ItemKBEffIndex = 0;
    }

    private void SetOBJ()
    {
        Tachi = StaticGameInfor.Tachi;
        Mongchi = StaticGameInfor.Mongchi;
        Pooling = StaticGameInfor.Pooling;
        Turtle = StaticGameInfor.Turtle;
        CooCoo = StaticGameInfor.CooCoo;
        FTL = StaticGameInfor.FlipTileList;
        TTL = StaticGameInfor.TripleTileList;
    }

    void Update()
    {
        if (GC.GetGamePlaying())
        {
            switch (IS)
            {
                case ItemState.On:
                    // Spawning is off when both arrays are empty.
                    if (BuffItems.Length > 0 || DeBuffItems.Length > 0)
                    {
                        ItemInstantiateTime();
                    }
                    break;

                case ItemState.Off:

                    break;

                default:

                    break;
            }

            if (HideFlag)
            {
                HideItem();
            }

            if (HoldFlag)
            {
                HoldItem();
            }

            if (SlowFlag)
            {
                SlowItem();
            }

            if (DpadFlag)
            {
                DpadItem();
            }

            if (SpeedUpFlag)
            {
                SpeedUpItem();
            }

            if (SpeedDownFlag)
            {
                SpeedDownItem();
            }

        }
    }

    private void ItemInstantiateTime()
    {
        if (InItemTime <= 0.0f)
        {
            // Draws a buff when the 1 to 100 roll is at most Buffprobable. The countdown then
            // starts again from tempInItemTime.
            if (Random.Range(1, 101) <= Buffprobable)
            {
                ItemInstantiate(BuffItems, RandomCheck());
            }
            else
            {
                ItemInstantiate(DeBuffItems, RandomCheck());
            }
            InItemTime = tempInItemTime;
        }
        else
        {
            InItemTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Keeps drawing random spawn points until one is active in the hierarchy, so inactive points
    /// are skipped and the same point can be drawn twice.
    /// </summary>
    Vector3 RandomCheck()
    {
        int num = 0;
        Vector3 pos = Vector3.zero;
        do
        {
            num = Random.Range(0, StaticGameInfor.InItemList.Count);
            pos = StaticGameInfor.InItemList[num].transform.position;

        } while (!StaticGameInfor.InItemList[num].activeInHierarchy);

        return pos;
    }

    void ItemInstantiate(GameObject[] Item, Vector3 TilePos)
    {
        int num = Random.Range(0, Item.Length);

        temp = (GameObject)Instantiate(Item[num], TilePos, Quaternion.identity);
        // Parenting to Map makes spawned items turn with the map in GameMapRotation.
        temp.transform.parent = Map.transform;
        // Every prefab must carry DeleteItem, which gets OutItemTime as its lifetime.
        temp.GetComponent<DeleteItem>().SetTime(OutItemTime);
    }

    /// <summary>
    /// Round-robin pool: with three effects, the fourth pickup moves and activates effect 0 again.
    /// </summary>
    public void SetGetEffectPos(Vector3 pos)
    {
        //사운드5
        BGMManager.Instance.PlayOnShotBGM("Sound_GetItem");
        if (ItemGetEffIndex == ItemGetEffect.Length)
        {
            ItemGetEffIndex = 0;
        }

        ItemGetEffect[ItemGetEffIndex].transform.position = pos;
        ItemGetEffect[ItemGetEffIndex].SetActive(true);
        ItemGetEffIndex++;
    }

    public void SetKBEffectPos(Vector3 pos)
    {
        if (ItemKBEffIndex == ItemKBEffect.Length)
        {
            ItemKBEffIndex = 0;
        }

        // The knock-back effect appears one unit above the given position.
        ItemKBEffect[ItemKBEffIndex].transform.position = pos + new Vector3(0.0f, 1.0f, 0.0f);
        ItemKBEffect[ItemKBEffIndex].SetActive(true);
        ItemKBEffIndex++;
    }

    /// <summary>
    /// Only the icon is timed here: after a little over one second the speed-up icon is hidden. The
    /// speed itself is not changed back.
    /// </summary>
    void SpeedUpItem()
    {
        if (tempSpeedUpTime > 1.0f)
        {
            tempSpeedUpTime = 0.0f;
            SpeedUpFlag = false;
            OffBuffList("SpeedUpBuffList");
        }
        else
        {
            tempSpeedUpTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Only clears the flag after about one second; the speed-down icon stays until SetSpeedUP
    /// hides it.
    /// </summary>
    void SpeedDownItem()
    {
        if (tempSpeedDownTime > 1.0f)
        {
            tempSpeedDownTime = 0.0f;
            SpeedDownFlag = false;
            
        }
        else
        {
            tempSpeedDownTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// The player is boosted only while below MaxSpeed (8). The second check reads the speed after
    /// the boost, so reaching 8 or more also shows the max-speed icon.
    /// </summary>
    public void SetSpeedUP(GameObject Who)
    {
        if (Who.CompareTag("Player"))
        {
            if (MaxSpeed > PC.GetSpeed())
            {
                SpeedUpFlag = true;
                PC.SetSpeedUPItem(SpeedUP);
                OnBuffList("SpeedUpBuffList");
                OffBuffList("SpeedDownBuffList");
            }

            if (PC.GetSpeed() >= MaxSpeed) {
                OnBuffList("SpeedMaxingBuffList");
            }
        }
        else
        {
            // A non-player is boosted only if it is in the CooCoo list; any other object is
            // ignored.
            for (int i = 0; i < CooCoo.Count;i++ )
            {
                if (Who == CooCoo[i])
                {
                    CooCoo temp = CooCoo[i].GetComponent<CooCoo>();

                    if (MaxSpeed > temp.GetSpeed())
                    {
                        temp.SetSpeedUPItem(SpeedUP);
                    }
                }
            }
        }
    }

    public void SetSpeedDown(GameObject Who)
    {
        if (Who.CompareTag("Player"))
        {
            // No slow-down while PC.GetSpreedFlag() is true or the speed is already below MinSpeed
            // (1).
            if (!PC.GetSpreedFlag() && MinSpeed <= PC.GetSpeed())
            {
                SpeedDownFlag = true;
                PC.SetSpeedDownItem(SpeedDown);
                OffBuffList("SpeedMaxingBuffList");
                OnBuffList("SpeedDownBuffList");

            }
        }
        else
        {
            for (int i = 0; i < CooCoo.Count; i++)
            {
                if (Who == CooCoo[i])
                {
                    CooCoo temp = CooCoo[i].GetComponent<CooCoo>();

                    if (MinSpeed <= temp.GetSpeed())
                    {
                        temp.SetSpeedDownItem(SpeedDown);
                    }
                }
            }
        }
    }

    /// <summary>
    /// MWT is read fresh on each call, since SetOBJ does not load it. The map turns first, then the
    /// joystick, the player, the moving walk tiles and each listed enemy kind are told to update
    /// their directions.
    /// </summary>
    public void GameMapRotation() {
        
        MWT = StaticGameInfor.MovingWalkTile;

        Map.transform.Rotate(0.0f, Angle, 0.0f);

        TJ.SetMapRotation();

        PC.SetMapRotationItem();

        for (int cnt = 0; cnt < MWT.Count; cnt++)
        {
            MWT[cnt].SetMWState();
        }

        for (int cnt = 0; cnt < Mongchi.Count; cnt++)
        {
            Mongchi[cnt].GetComponent<Mongchi>().SetMapRotation();
        }

        for (int cnt = 0; cnt < CooCoo.Count; cnt++)
        {
            CooCoo[cnt].GetComponent<CooCoo>().SetMapRotation();
        }

        for (int cnt = 0; cnt < Tachi.Count; cnt++)
        {
            Tachi[cnt].GetComponent<Tachi>().SetMapRotation();
        }

        for (int cnt = 0; cnt < Turtle.Count; cnt++)
        {
            Turtle[cnt].GetComponent<Turtle>().SetMapRotation();
        }
    }

    /// <summary>
    /// Shuffles the special tiles. Every end or start tile becomes a normal tile and is counted,
    /// then that many end tiles are placed again on random tiles that are not already end tiles. In
    /// boss mode, boss and cho tiles are also collected and placed again, after the end tiles, on
    /// tiles that are neither end nor boss tiles.
    /// </summary>
    public void GameTileMix()
    {
        ETCount = 0;

        int num;

        if (GC.GM1 == GameMode1.MissionMode)
        {
            for (int cnt = 0; cnt < FTL.Count; cnt++)
            {
                if (FTL[cnt].FS == FlipState.EndTile || FTL[cnt].FS == FlipState.StnTile)
                {
                    FTL[cnt].SetStpoAnim();
                    FTL[cnt].TChangeNorTile();
                    ETCount++;
                }
            }
            
            // After the reset, only fixed or all-mode triple tiles count toward the flips
            // GameController needs.
            GC.SetFlipTile(TripleCount(0));


            // cnt-- undoes the loop step, so a draw that lands on an end tile is retried. Example:
            // 3 end tiles on 20 flip tiles means draws continue until 3 distinct non-end tiles
            // have been converted.
            for (int cnt = 0; cnt < ETCount; cnt++)
            {
                num = Random.Range(0, FTL.Count);
                if (FTL[num].FS == FlipState.EndTile) {
                    cnt--;
                }else {
                    FTL[num].TChangeEndTile();

                }
            }
        }
        else if (GC.GM1 == GameMode1.BossMode)
        {
            int BCount = 0;

            for (int cnt = 0; cnt < FTL.Count; cnt++)
            {
                if (FTL[cnt].FS == FlipState.EndTile || FTL[cnt].FS == FlipState.StnTile)
                {
                    FTL[cnt].TChangeNorTile();
                    ETCount++;
                }
                else if (FTL[cnt].FS == FlipState.BossTile || FTL[cnt].FS == FlipState.ChoTile)
                {
                    FTL[cnt].TChangeNorTile();
                    BCount++;
                }
            }

            GC.SetFlipTile(TripleCount(0));

            for (int cnt = 0; cnt < ETCount; cnt++)
            {
                num = Random.Range(0, FTL.Count);
                if (FTL[num].FS == FlipState.EndTile)
                {
                    cnt--;
                }
                else
                {
                    FTL[num].TChangeEndTile();

                }
            }

            for (int cnt = 0; cnt < BCount; cnt++)
            {
                num = Random.Range(0, FTL.Count);
                if (FTL[num].FS == FlipState.EndTile || FTL[num].FS == FlipState.BossTile)
                {
                    cnt--;
                }
                else
                {
                    FTL[num].TChangeBossTile();

                }
            }
        }
    }

    /// <summary>
    /// Swaps tile roles. In mission mode, end and start tiles become normal, and normal and cho
    /// tiles become end tiles. Each new end tile counts toward the flips needed, either always in
    /// AllTileFlipMode or only when fixed. In boss mode, end and start tiles become boss tiles, and
    /// boss and cho tiles become end tiles.
    /// </summary>
    public void GameTileReversal()
    {
        if (GC.GM1 == GameMode1.MissionMode)
        {
            ETCount = 0;
            
            for (int cnt = 0; cnt < FTL.Count; cnt++)
            {
                FTL[cnt].SetStpoAnim();

                if (FTL[cnt].FS == FlipState.EndTile || FTL[cnt].FS == FlipState.StnTile)
                {
                    FTL[cnt].TChangeNorTile();

                }
                else if (FTL[cnt].FS == FlipState.NorTile || FTL[cnt].FS == FlipState.ChoTile)
                {
                    FTL[cnt].TChangeEndTile();

                    if (GC.GM3 == GameMode3.AllTileFlipMode) { 
                        ETCount++; 
                    }else if (FTL[cnt].GetFixTileFlag()) {
                        ETCount++;
                    }

                }
            }

            // Example: outside AllTileFlipMode, 4 fixed tiles among the new end tiles plus 2 fixed
            // triple tiles give SetFlipTile(6).
            GC.SetFlipTile(TripleCount(ETCount));

        }else if (GC.GM1 == GameMode1.BossMode)
        {
            for (int cnt = 0; cnt < FTL.Count; cnt++)
            {
                FTL[cnt].SetStpoAnim();

                if (FTL[cnt].FS == FlipState.EndTile || FTL[cnt].FS == FlipState.StnTile)
                {
                    FTL[cnt].TChangeBossTile();
                    
                }
                else if (FTL[cnt].FS == FlipState.BossTile || FTL[cnt].FS == FlipState.ChoTile)
                {
                    FTL[cnt].TChangeEndTile();

                }
            }
        }
    }
    /// <summary>
    /// Adds triple tiles to the given count: every TripleTile in AllTileFlipMode, otherwise only
    /// those with the fixed flag.
    /// </summary>
    int TripleCount(int count)
    {
        //삼중 타일 리스트에서 고정 타일인지를 체크 하여 고정 타일이면 count를 증가.
        for (int i = 0; i < TTL.Count; i++)
        {
            if (TTL[i].FS == FlipState.TripleTile)
            {
                if (GC.GM3 == GameMode3.AllTileFlipMode)
                {
                    count++;
                }
                else if (TTL[i].GetFixTileFlag())
                {
                    count++;
                }
            }
        }
        return count;
    }
	
    /// <summary>
    /// Pushes the current DpadFlag to the joystick and to the player's item effect slot 1.
    /// </summary>
    private void GameDpadReversal()
    {
        TJ.SetDepadReverseFlage(DpadFlag);
        PC.SetItemEffect(1, DpadFlag);
    }

    void DpadItem()
    {
        if (tempDpadTime > DpadTime)
        {
            tempDpadTime = 0.0f;
            SetDpadFlag(false);
        }
        else
        {
            tempDpadTime += Time.deltaTime;
        }
    }

    public bool GetDpadItemFlag()
    {
        return DpadFlag;
    }

    /// <summary>
    /// Using the item again while it is active resets the counter, which extends the effect. The
    /// icon is shown only when the counter is 0, so it is not shown twice. Example: with DpadTime 5
    /// and a second pickup at 3 s, the reversal ends a little over 5 s after the second pickup.
    /// </summary>
    public void SetDpadFlag(bool flag)
    {
        if (flag)
        {
            DpadFlag = true;
            if (tempDpadTime <= 0.0f)
            {
                OnBuffList("DpadReversedBuffList");
            }
            tempDpadTime = 0.0f;
        }
        else
        {
            DpadFlag = false;
            OffBuffList("DpadReversedBuffList");
        }
        GameDpadReversal();
    }

    /// <summary>
    /// "Banana" maps to KeepItem slot 0 and "Hold" to slot 1; any other name spawns nothing. The
    /// new object starts its own lifetime of KeepTime through SetKeepItem.
    /// </summary>
    public void KeepItemInstantiate(string ItemName, GameObject Item)
    {
        int num;

        Vector3 pos = Item.transform.localPosition;

        switch (ItemName)
        {
            case "Banana":
                num = 0;
                break;

            case "Hold":
                num = 1;
                break;

            default:
                num = -1;
                break;
        }

        if (num >= 0)
        {
            tempKeepItem = (GameObject)Instantiate(KeepItem[num], pos, Quaternion.identity);

            tempKeepItem.GetComponent<KeepItem>().SetKeepItem(ItemName, KeepTime);
        }
    }

    void HoldItem()
    {
        if (tempHoldTime > HoldTime)
        {
            tempHoldTime = 0.0f;
            SetHoldFlag(false);
            
        }
        else
        {
            tempHoldTime += Time.deltaTime;
        }
    }

    public bool GetHoldItemFlag()
    {
        return HoldFlag;
    }

    /// <summary>
    /// Same restart pattern as SetDpadFlag, and it also sends the flag to the player.
    /// </summary>
    public void SetHoldFlag(bool flag)
    {
        HoldFlag = flag;
        PC.SetHoldItemFlag(HoldFlag);
        if (HoldFlag)
        {
            if (tempHoldTime <= 0.0f)
            {
                OnBuffList("HoldBuffList");
            }
            tempHoldTime = 0.0f;
        }
        else
        {
            OffBuffList("HoldBuffList");
        }
    }

    void HideItem()
    {
        if (tempHideTime > HideTime)
        {
            tempHideTime = 0.0f;
            SetHideFlag(false);
        }
        else
        {
            tempHideTime += Time.deltaTime;
        }
    }

    public bool GetHideItemFlag()
    {
        return HideFlag;
    }

    /// <summary>
    /// Same restart pattern as SetDpadFlag, and it also sends the flag to the player.
    /// </summary>
    public void SetHideFlag(bool flag)
    {
        HideFlag = flag;
        PC.SetHideItemFlag(flag);
        if (flag)
        {
            if (tempHideTime <= 0.0f)
            {
                OnBuffList("HideBuffList");
            }
            tempHideTime = 0.0f;
        }
        else
        {
            OffBuffList("HideBuffList");
        }
    }

    void SlowItem()
    {
        if (tempSlowTime > SlowTime)
        {
            tempSlowTime = 0.0f;
            SetSlowFlag(false);
            
        }
        else
        {
            tempSlowTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Same restart pattern as SetDpadFlag. EnemySlow then sends the new state to the enemies.
    /// </summary>
    public void SetSlowFlag(bool flag)
    {
        if (flag)
        {
            SlowFlag = true;

            if (tempSlowTime <= 0.0f)
            {
                OnBuffList("EnemySlowBuffList");
            }
            tempSlowTime = 0.0f;
        }
        else
        {
            SlowFlag = false;
            OffBuffList("EnemySlowBuffList");
        }

        EnemySlow();
    }

    /// <summary>
    /// Applies SlowFlag to every object in the Tachi, Mongchi, Pooling and Turtle lists.
    /// </summary>
    private void EnemySlow()
    {
        for (int cnt = 0; cnt < Tachi.Count; cnt++)
        {
            Tachi[cnt].GetComponent<Tachi>().SetDownSpeed(SlowFlag);
        }

        for (int cnt = 0; cnt < Mongchi.Count; cnt++)
        {
            Mongchi[cnt].GetComponent<Mongchi>().SetDownSpeed(SlowFlag);
        }

        for (int cnt = 0; cnt < Pooling.Count; cnt++)
        {
            Pooling[cnt].GetComponent<Pooling>().SetDownSpeed(SlowFlag);
        }

        for (int cnt = 0; cnt < Turtle.Count; cnt++)
        {
            Turtle[cnt].GetComponent<Turtle>().SetDownSpeed(SlowFlag);
        }
    }

    public void OnBuffList(string ItemName)
    {
        GC.OnBuffList(ItemName);
    }

    public void OffBuffList(string ItemName)
    {
        GC.OffBuffList(ItemName);
    }

    /// <summary>
    /// true returns MaxSpeed (8) and false returns MinSpeed (1), as set in SetOBJAttribute.
    /// </summary>
    public float GetSpeed(bool flag)
    {

        if (flag)
        {
            return MaxSpeed;
        }
        else
        {
            return MinSpeed;
        }
    }

    /// <summary>
    /// Banner sequence: it plays the sound for the item, sets the banner sprite, plays the tween
    /// and holds the state at None for 0.5 s. It then returns to GamePlaying and runs the map
    /// action, or sets ItemInvoke for "Wing". It plays the tween again after another 0.5 s.
    /// UITextureSprite must be assigned, or uisprite is null here.
    /// </summary>
    IEnumerator ItemTextureEffect(string item, string buff)
    {
        //사운드4
        if (item == "MapRotationItem" || item == "TileMixItem" || item == "TileReversal")
        {
            BGMManager.Instance.PlayOnShotBGM("Sound_TileTextBar2");
        }
        //사운드5
        if (item == "3_ItemController" || item == "Wing" || item == "item_time")
        {
            BGMManager.Instance.PlayOnShotBGM("Sound_CashTextBar1");
        }
        
        uisprite.spriteName = buff;

        UT.Play(true);

        GC.GS = GameState.None;

        yield return new WaitForSeconds(0.5f);

        GC.GS = GameState.GamePlaying;

        if (item == "MapRotationItem") {
            GameMapRotation();
        }else if (item == "TileMixItem") {
            GameTileMix();
        }else if (item == "TileReversal") {
            GameTileReversal();
        }else if (item == "Wing"){
            GC.GS = GameState.ItemInvoke;
        }
        
        yield return new WaitForSeconds(0.5f);

        //사운드4
        if (item == "MapRotationItem" || item == "TileMixItem" || item == "TileReversal")
        {
            BGMManager.Instance.PlayOnShotBGM("Sound_TileTextBar2");
        }
        UT.Play(true);
    }

    public void SetItemCoroutine(string item, string buff)
    {
        StartCoroutine(ItemTextureEffect(item, buff));
    }
}
