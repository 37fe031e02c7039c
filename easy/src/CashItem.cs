/*
 * Applies paid items: BeArousedCashItem maps an item name to an effect that calls into the player,
 * the game controller, the enemy lists or the on-screen button. SetStart must run before any item
 * is used, because it copies the shared controllers and enemy lists from StaticGameInfor and sets
 * the durations: 3 s of invulnerability, 3 s of stun and 10 s added to the time limit. Update
 * times invulnerability and stun, and switches each one off once its counter passes its limit.
 * Buff icons are shown and hidden through GameController.
 */
using UnityEngine;


using System.Collections.Generic;

public class CashItem : MonoBehaviour {

    private GameController GC;

    private PlayerController PC;

    private Item IC;

    private Button BT;

    private List<GameObject> Tachi;
    
    private List<GameObject> Mongchi;
    
    private List<GameObject> Pooling;
    
    private List<GameObject> Turtle;
    
    private List<GameObject> CooCoo;

    private float UnBeatableTime;
    
    private float tempUnBeatableTime;
    
    private bool UnBeatableFlag;
    
    private float StunTime;
    
    private float tempStunTime;
    
    private bool StunFlag;

    private float AddTime;

    public GameObject AutoEffect;

    void Awake()
    {
        // Registers this instance so other components can reach it as StaticGameInfor.CIC.
        StaticGameInfor.CIC = gameObject.GetComponent<CashItem>();
    }

    public void SetStart()
    {
        SetScript();
        SetOBJ();
        UnBeatableTime = 3.0f;
        tempUnBeatableTime = 0.0f;
        
        StunTime = 3.0f;
        tempStunTime = 0.0f;

        AddTime = 10.0f;
    }

    private void SetScript()
    {
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
        IC = StaticGameInfor.IC;
        BT = StaticGameInfor.BT;
    }

    private void SetOBJ()
    {
        Tachi = StaticGameInfor.Tachi;
        Mongchi = StaticGameInfor.Mongchi;
        Pooling = StaticGameInfor.Pooling;
        Turtle = StaticGameInfor.Turtle;
        CooCoo = StaticGameInfor.CooCoo;
    }

    public void BeArousedCashItem(string itemname)
    {
        // A used item marks this mission slot done; an empty slot ("Alpha") uses nothing.
        if (itemname != "Alpha")
            StaticUIInfor.InGameDWMission[5] = true;
        
        switch (itemname)
        {
            case "item_shoes_gold":
                SpeedMax();
                break;
            case "item_power":
                UnBeatable(true);
                break;
            case "item_wing":
                Wing(true);
                break;
            case "item_time":
                TimeAdd(itemname);
                break;
            case "item_stun":
                Stun(true);
                break;
            case "item_auto":
                Auto();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The counters only grow while the state is GamePlaying. Time spent in other states does not
    /// count toward an effect's duration, such as the half-second GameState.None banner in
    /// Item.ItemTextureEffect or ItemInvoke during Wing.
    /// </summary>
    void Update()
    {
        if (GC != null)
        {
            if (GC.GS == GameState.GamePlaying)
            {
                if (UnBeatableFlag)
                {
                    UnBeatableItme();
                }

                if (StunFlag)
                {
                    SetStunTime();
                }
            }
        }
    }

    /// <summary>
    /// This class never turns auto-click or its effect off again.
    /// </summary>
    private void Auto()
    {
        BT.SetAutoClickFlag(true);
        AutoEffect.SetActive(true);
    }

    private void TimeAdd(string name)
    {
		//사운드1
		BGMManager.Instance.PlayOnShotBGM("Sound_CashItem1");

        // Adds AddTime (10 s) to the limit, then shows the item's banner through Item with the
        // item name.
        GC.AddLimitTime(AddTime);
        IC.SetItemCoroutine(name, "TimeBuffList");
    }

    /// <summary>
    /// Sends the same flag to every enemy in all five lists, so the stun starts and ends for all of
    /// them together. Each object must carry the component named after its list, or GetComponent
    /// returns null and the call throws.
    /// </summary>
    private void Stun(bool flag)
    {
        SetStunFlag(flag);

        for (int cnt = 0; cnt < Tachi.Count; cnt++)
        {
            Tachi[cnt].GetComponent<Tachi>().SetStun(flag);
        }

        for (int cnt = 0; cnt < Mongchi.Count; cnt++)
        {
            Mongchi[cnt].GetComponent<Mongchi>().SetStun(flag);
        }

        for (int cnt = 0; cnt < Pooling.Count; cnt++)
        {
            Pooling[cnt].GetComponent<Pooling>().SetStun(flag);
        }

        for (int cnt = 0; cnt < Turtle.Count; cnt++)
        {
            Turtle[cnt].GetComponent<Turtle>().SetStun(flag);
        }

        for (int cnt = 0; cnt < CooCoo.Count; cnt++)
        {
            CooCoo[cnt].GetComponent<CooCoo>().SetStun(flag);
        }

        if (flag)
        {
            // Resetting the counter means a second use during a stun gives the full 3 s again,
            // counted from now.
            tempStunTime = 0.0f;
			//사운드2
			BGMManager.Instance.PlayOnShotBGM("Sound_CashItem2");
            OnBuffList("StuningBuffList");
            IC.SetItemCoroutine(this.name, "StunBuffList");
        }
        else
        {
            OffBuffList("StuningBuffList");
        }
    }

    private void SetStunFlag(bool flag)
    {
        StunFlag = flag;
    }

    private void SetStunTime()
    {
        // The test is strictly greater, so with StunTime 3 the release comes on the first frame
        // after the accumulated deltaTime exceeds 3.0. Stun(false) then frees every enemy and
        // hides the stun icon.
        if (tempStunTime > StunTime)
        {
            Stun(false);
            SetStunFlag(false);   
            tempStunTime = 0.0f;   
        }
        else
        {
            tempStunTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Calls the argument-less SetSpeedUPItem and shows the max-speed icon. That icon is hidden by
    /// Item.SetSpeedDown, not here.
    /// </summary>
    private void SpeedMax()
    {
        //사운드1
		BGMManager.Instance.PlayOnShotBGM("Sound_CashItem1");

        PC.SetSpeedUPItem();
        OnBuffList("SpeedMaxingBuffList");

        IC.SetItemCoroutine(this.name, "SpeedMaxBuffList");
    }

    private void SetUnBeatableFlag(bool flag)
    {
        UnBeatableFlag = flag;
    }

    /// <summary>
    /// Sets the player's flag, which Thorn checks before killing the player. It also sets the local
    /// flag, so that Update times the effect.
    /// </summary>
    private void UnBeatable(bool flag)
    {
        PC.SetUnBeatableFlag(flag);
        SetUnBeatableFlag(flag);

        // Only switching on plays a sound and shows the buff, and it starts the full time again;
        // switching off is silent.
        if (flag)
        {
            tempUnBeatableTime = 0.0f;
            //사운드1
		    BGMManager.Instance.PlayOnShotBGM("Sound_CashItem1");

            OnBuffList("PowerBuffList");
        }
        else { OffBuffList("PowerBuffList");  
        }
    }

    private void UnBeatableItme()
    {
        // Once the counter passes 3 s, UnBeatable(false) clears both flags and hides the power
        // icon. The counter then goes back to 0 for the next use.
        if (tempUnBeatableTime > UnBeatableTime)
        {
            UnBeatable(false);
            tempUnBeatableTime = 0.0f;
        }
        else
        {
            tempUnBeatableTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Switching on runs the "Wing" banner; after its first half second, Item.ItemTextureEffect
    /// sets the state to ItemInvoke. Switching off puts the state back to GamePlaying before the
    /// player's wing is cleared.
    /// </summary>
    public void Wing(bool flag)
    {
        if (flag)
        {
            IC.SetItemCoroutine("Wing", "WingBuffList");
            PC.SetWingItem(true);
        }
        else
        {
            GC.GS = GameState.GamePlaying;
            PC.SetWingItem(false);
        }
    }

    /// <summary>
    /// Both helpers only forward the icon list name to GameController.
    /// </summary>
    void OnBuffList(string ItemName)
    {
        GC.OnBuffList(ItemName);
    }

    void OffBuffList(string ItemName)
    {
        GC.OffBuffList(ItemName);
    }
}
