/*
 * Steers a chaser across a 13 by 13 tile grid toward the player's tile. Update runs a state
 * machine: a breadth-first flood labels each tile's Navi with its step distance from StartTile,
 * one layer per round through TileNaviSetting. Once the player's tile is labelled, the path is
 * traced back one tile per frame to a distance-1 tile, and MongchiMove walks it. ReSet runs when a
 * search fails, when a walk is cut short, or when a walk completes within countMAX steps. It
 * starts a hold of HoldTime seconds, then zeroes this chaser's Navi labels and starts a new
 * search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class Mongchi : MonoBehaviour
{

    private MongchiState MS;
    private MongchiAnimState MAS;
    /// <summary>
    /// Name of the animation state from the previous frame, so a clip restarts only when the state
    /// changes.
    /// </summary>
    private string MASFlag;
    public GameObject StartEffect;
    public GameObject HoldEffect;
    public GameObject StunEffect;
    public GameObject StuningEffect;

    public GameObject StartTile;
    private GameObject ArrivalTile;
    public float Speed;
    /// <summary>
    /// Current flood layer during the search, then the distance of the tile being traced back while
    /// the path is built.
    /// </summary>
    private int LoadIndex;
    private float WFS;
    /// <summary>
    /// Step distance of the player's tile when the flood reached it.
    /// </summary>
    private int MoveCount;
    /// <summary>
    /// Gates SetMoveDelay: calls below this cap only increment count, and the call at the cap
    /// starts the hold.
    /// </summary>
    public int countMAX;
    private int count;
    /// <summary>
    /// Path from the player's tile back toward the start; MongchiMove walks it from its end.
    /// </summary>
    private List<GameObject> LoadArr;
    /// <summary>
    /// Flood frontier: the tiles labelled in the latest layer.
    /// </summary>
    private List<GameObject> LoadIndexArr;
    private GameObject[] tempLoadIndexArr;
    private Vector3 AnimPos;
    private GameObject NextLoadArr;
    /// <summary>
    /// Set when the hold begins, so a running walk stops after its current tile.
    /// </summary>
    private bool ReSetFlag;
    public float HoldTime;
    /// <summary>
    /// Configured hold length, restored after each hold finishes counting down.
    /// </summary>
    private float tempHoldTime;
    /// <summary>
    /// Speed multiplier: 1 normally, 0.5 or 0.3 when slowed, 0 while stunned.
    /// </summary>
    private float DownSpeed;
    private bool StunFlag;

    public tk2dSpriteAnimator TileAnim;

    TileController TC;
    GameController GC;
    PlayerController PC;

    private void Awake()
    {
        LoadArr = new List<GameObject>();
        LoadIndexArr = new List<GameObject>();
        MS = MongchiState.None;
    }

    public void SetStart(Vector3 SPos, int Max, float speed, float holdtime)
    {
        int x = (int)(SPos.x + 6f);
        int z = (int)(SPos.z + 6f);
        // TC is only set by SetScript, so this call must come before the tile lookup.
        SetScript();
        StartTile = TC.GetTile(x, z);
        countMAX = Max;
        Speed = speed;
        HoldTime = holdtime;
        tempHoldTime = HoldTime;
        SetLoadIndexSetting();
        DownSpeed = 1f;
    }
    private int DebugCount = 0;
    void SetScript()
    {
        PC = StaticGameInfor.PC;
        TC = StaticGameInfor.TC;
        GC = StaticGameInfor.GC;
    }

    void SetLoadIndexSetting()
    {
        // Stopping by name works because MongchiMoveSetting starts the walk by name, so any walk
        // in progress ends here.
        StopCoroutine("MongchiMove");
        transform.localPosition = StartTile.transform.localPosition;
        // Seeds the search frontier, dropping what an aborted search left; LoadIndex starts at 0,
        // so neighbours of the start get distance 1.
        LoadIndexArr.Clear();
        LoadIndexArr.Add(StartTile);
        ArrivalTile = PC.GetPlayerPosition();
        count = 0;
        LoadIndex = 0;
        LoadArr.Clear();
        ReSetFlag = false;
        MS = MongchiState.LoadIndexSet;
    }

    /// <summary>
    /// Called from outside with the tile reached; a null tile keeps the old start. Below countMAX
    /// the call is only counted, otherwise the hold begins.
    /// </summary>
    public void SetStartTile(GameObject LastTile)
    {
        if (LastTile != null)
        {
            StartTile = LastTile;
        }
        SetMoveDelay();
    }

    void ReSet()
    {
        // Forcing count to the cap makes SetMoveDelay enter the hold at once.
        count = countMAX;
        SetMoveDelay();
    }

    void SetMoveDelay()
    {
        if (count >= countMAX)
        {
            MS = MongchiState.Delaying;
            ReSetFlag = true;
        }
        else
        {
            count++;
        }
    }

    void Update()
    {

        if (GC != null && GC.GetGamePlaying() && !StunFlag)
        {
            switch (MS)
            {
                case MongchiState.None:
                    break;

                case MongchiState.LoadIndexSet:

                    // The layer is copied because the flood refills LoadIndexArr with the next
                    // layer while it walks this one.
                    tempLoadIndexArr = new GameObject[LoadIndexArr.Count];
                    for (int i = 0; i < tempLoadIndexArr.Length; i++)
                    {
                        tempLoadIndexArr[i] = LoadIndexArr[i];
                    }

                    if (ArrivalTile == null)
                    {
                        ReSet();
                        return;
                    }

                    if (tempLoadIndexArr.Length == 0)
                    {
                        ReSet();
                        return;
                    }

                    LoadIndexArr.Clear();
                    // The coroutine runs up to its first yield before StartCoroutine returns, so
                    // it may already have set LoadSearch, which must not be overwritten.
                    StartCoroutine(TileNaviSetting(tempLoadIndexArr));

                    if (MS != MongchiState.LoadSearch)
                    {
                        MS = MongchiState.LoadIndexSetting;
                    }
                    break;

                case MongchiState.LoadIndexSetting:
                    // DebugCount totals frames spent waiting here across searches and is only
                    // zeroed after it passes 1000, which forces a ReSet.
                    DebugCount++;
                    if (DebugCount > 1000)
                    {
                        DebugCount = 0;
                        ReSet();
                    }
                    break;

                case MongchiState.LoadSearch:
                    // When the path holds only the player's tile, tracing starts from that tile
                    // and the holding effect gives way to the starting effect.
                    if (LoadArr.Count < 2)
                    {
                        NextLoadArr = LoadArr[0];
                        SetHoldEffect(false);
                        SetStartEffect(true);
                    }
                    SearchLoadSetting(NextLoadArr);
                    break;

                case MongchiState.Move:
                    MongchiMoveSetting();
                    MS = MongchiState.Moving;
                    break;

                case MongchiState.Moving:
                    AnimState();
                    break;

                case MongchiState.Delaying:
                    MAS = MongchiAnimState.Wiat;
                    if (HoldTime < 0)
                    {
                        // Zeroing this chaser's label on every Navi marks all tiles unvisited for
                        // the next flood.
                        for (int i = 0; i < StaticGameInfor.NaviList.Count; i++)
                        {
                            StaticGameInfor.NaviList[i].SetNav(this.gameObject, 0);
                        }
                        HoldTime = tempHoldTime;
                        SetLoadIndexSetting();
                    } else
                    {
                        HoldTime -= Time.deltaTime;
                    }        
                    break;
            }

            // A clip plays only when the state differs from last frame's; MAS is then cleared, so
            // a state counts only in frames that set it.
            switch (MAS)
            {
                case MongchiAnimState.Wiat:
                    if (MASFlag != "Wiat")
                    {
                        SetHoldEffect(true);
                        SetAnim("Bangeuri_Wait");
                    }
                    break;
                case MongchiAnimState.Right:
                    if (MASFlag != "Right")
                    {
                        SetAnim("Bangeuri_Right");
                    }
                    break;
                case MongchiAnimState.Left:
                    if (MASFlag != "Left")
                    {
                        SetAnim("Bangeuri_Left");
                    }
                    break;
                case MongchiAnimState.Up:
                    if (MASFlag != "Up")
                    {
                        SetAnim("Bangeuri_Back");
                    }
                    break;
                case MongchiAnimState.Down:
                    if (MASFlag != "Down")
                    {
                        SetAnim("Bangeuri_Front");
                    }
                    break;
            }
            MASFlag = MAS.ToString();
            MAS = MongchiAnimState.None;
        }
    }

    void SetHoldEffect(bool flag)
    {
        HoldEffect.SetActive(flag);
    }

    void SetStartEffect(bool flag)
    {
        StartEffect.SetActive(flag);
    }

    IEnumerator TileNaviSetting(GameObject[] tempLoadIndexArr)
    {
        // Expands one layer, after which LoadIndex rises to that layer's distance. If the player
        // was not reached, the state returns to LoadIndexSet after WFS seconds, so Update starts
        // the next layer.
        for (int i = 0; i < tempLoadIndexArr.Length; i++)
        {
            TileIndexSetting(tempLoadIndexArr[i]);
            if (MS == MongchiState.LoadSearch)
            {
                break;
            }
        }
        SetPATIndex();
        yield return new WaitForSeconds(WFS);
        if (MS == MongchiState.LoadIndexSetting)
        {
            MS = MongchiState.LoadIndexSet;
        }
    }

    void TileIndexSetting(GameObject tempLIA)
    {
        GameObject tempGO_Tile = null;

        // Checks the up, down, right and left neighbours in that fixed order on a 13 by 13 grid
        // (indices 0 to 12).
        Vector3 pos = tempLIA.transform.localPosition;
        int x = (int)(pos.x + 6f);
        int z = (int)(pos.z + 6f);

        if (z + 1 < 13)
        {
            // A neighbour is labelled only where TC.GetTileNull returns true for its cell.
            if (TC.GetTileNull(x, z + 1))
            {
                tempGO_Tile = TC.GetTile(x, z + 1);
                if (IndexSetting(tempGO_Tile))
                {
                    return;
                }
            }
        }
        if (z - 1 >= 0)
        {
            if (TC.GetTileNull(x, z - 1))
            {
                tempGO_Tile = TC.GetTile(x, z - 1);
                if (IndexSetting(tempGO_Tile))
                {
                    return;
                }
            }
        }
        if (x + 1 < 13)
        {
            if (TC.GetTileNull(x + 1, z))
            {
                tempGO_Tile = TC.GetTile(x + 1, z);
                if (IndexSetting(tempGO_Tile))
                {
                    return;
                }
            }
        }
        if (x - 1 >= 0)
        {
            if (TC.GetTileNull(x - 1, z))
            {
                tempGO_Tile = TC.GetTile(x - 1, z);
                if (IndexSetting(tempGO_Tile))
                {
                    return;
                }
            }
        }
    }

    bool IndexSetting(GameObject TTG)
    {
        // Only tiles still labelled 0 are taken, and each gets distance LoadIndex + 1. Example:
        // with the player three steps away, the layers label 1, 2 and then 3 at the player's tile,
        // and LoadIndex ends at 3.
        if (NaviCheck(TTG, 0))
        {
            TTG.GetComponent<Navi>().SetNav(this.gameObject, GetATIndex() + 1);
            // Reaching the player's tile seeds the path, empties the frontier and ends the flood;
            // returning true stops the remaining neighbour checks.
            if (TTG == ArrivalTile)
            {
                LoadArr.Add(TTG);
                LoadIndexArr.Clear();
                MoveCount = TTG.GetComponent<Navi>().GetNav(this.gameObject);
                MS = MongchiState.LoadSearch;
                return true;
            }
            LoadIndexArr.Add(TTG);
        }
        return false;
    }

    bool NaviCheck(GameObject TTG, int i)
    {
        if (TTG.GetComponent<Navi>().GetNav(this.gameObject) == i)
        {
            return true;
        }
        return false;
    }

    void SearchLoadSetting(GameObject tempNextLoadArr)
    {
        GameObject tempSetGO = null;
        // Tracing stops at a distance-1 tile, so the start tile never joins the path. Example: at
        // distance 3 the path becomes the player's tile, a tile labelled 2 and a tile labelled 1,
        // one added per frame.
        if (GetATIndex() == 1)
        {
            MS = MongchiState.Move;
            return;
        }

        // A traced tile that was removed from the board starts the search over.
        if (tempNextLoadArr == null)
        {
            ReSet();
            return;
        }

        Vector3 pos = tempNextLoadArr.transform.localPosition;
        int x = (int)(pos.x + 6f);
        int z = (int)(pos.z + 6f);
        // Tries random directions until a neighbour one step closer to the start is found;
        // LoadSetting returns false on success. Once all four have failed (a tile was removed
        // from the board), the search starts over.
        int tried = 0;
        do
        {
            if (tried == 15)
            {
                ReSet();
                return;
            }

            int random = Random.Range(0, 4);
            tried |= 1 << random;
            switch (random)
            {
                case 0:
                    if (z + 1 < 13)
                    {
                        tempSetGO = TC.GetTile(x, z + 1);
                    }
                    break;
                case 1:
                    if (z - 1 >= 0)
                    {
                        tempSetGO = TC.GetTile(x, z - 1);
                    }
                    break;
                case 2:
                    if (x + 1 < 13)
                    {
                        tempSetGO = TC.GetTile(x + 1, z);
                    }
                    break;
                case 3:
                    if (x - 1 >= 0)
                    {
                        tempSetGO = TC.GetTile(x - 1, z);
                    }
                    break;
            }
        } while (tempSetGO == null || LoadSetting(tempSetGO));
    }

    /// <summary>
    /// Returns false when TTG is one step closer, with label LoadIndex - 1, which ends the caller's
    /// loop. On success the tile is appended, becomes the next tile to trace from, and LoadIndex
    /// drops by one.
    /// </summary>
    bool LoadSetting(GameObject TTG)
    {
        if (NaviCheck(TTG, GetATIndex() - 1))
        {
            LoadArr.Add(TTG);
            NextLoadArr = TTG;
            SetMATIndex();
            return false;
        }
        return true;
    }

    void MongchiMoveSetting()
    {
        StartCoroutine("MongchiMove", LoadArr);
    }

    IEnumerator MongchiMove(List<GameObject> Load)
    {
        int i, j;

        // Walking LoadArr from its end goes from the tile beside the start out to the player's
        // tile.
        for (int k = Load.Count - 1; k >= 0; k--)
        {
            Vector3 CTAPos = Load[k].transform.localPosition;
            AnimPos = Load[k].transform.position;
            i = (int)(CTAPos.x + 6f);
            j = (int)(CTAPos.z + 6f);

            // Moves toward each tile while that tile exists, is active and has not been reached.
            // It still yields while the game is paused, and a DownSpeed of 0 holds it in place.
            while (TC.GetTileNull(i, j) && Load[k].activeInHierarchy && transform.localPosition != CTAPos)
            {
                if (GC.GetGamePlaying())
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, CTAPos, Speed * DownSpeed * Time.deltaTime);
                }
                yield return new WaitForSeconds(WFS);
            }
            // ReSetFlag means a hold began during this step, so the rest of the path is dropped.
            if (ReSetFlag)
            {
                ReSet();
                break;
            }
            if (!TC.GetTileNull(i, j))
            {
                ReSet();
                break;
            }
        }
        // When the path is longer than countMAX, the coroutine ends without a ReSet and the state
        // is left as it was.
        if (MoveCount <= countMAX)
        {
            ReSet();
        }
    }

    void AnimState()
    {
        // The x difference to the target's world position decides the facing first, and z only
        // once x matches. At the exact target no state is set this frame.
        Vector3 tempPos = transform.position;
        if (tempPos.x > AnimPos.x)
        {
            MAS = MongchiAnimState.Left;
        }
        else if (tempPos.x < AnimPos.x)
        {
            MAS = MongchiAnimState.Right;
        }
        else if (tempPos.x == AnimPos.x)
        {
            if (tempPos.z < AnimPos.z)
            {
                MAS = MongchiAnimState.Up;
            }
            else if (tempPos.z > AnimPos.z)
            {
                MAS = MongchiAnimState.Down;
            }
        }
    }

    void SetAnim(string anim)
    {
        TileAnim.Play(anim);
    }

    public void SetMapRotation()
    {
        transform.rotation = Quaternion.LookRotation(Vector3.forward);
    }

    public void SetDownSpeed(bool flag)
    {
        if (flag)
        {
            // Each slowing call steps 1 to 0.5 to 0.3 and then stays there. The exact comparisons
            // hold because only these constants are ever stored, and a stunned value of 0 is left
            // unchanged.
            if (DownSpeed == 1f)
            {
                DownSpeed = 0.5f;
            } else if (DownSpeed == 0.5f)
            {
                DownSpeed = 0.3f;
            }
        } else
        {
            DownSpeed = 1f;
        }        
    }

    public void SetStun(bool flag)
    {
        // Stun stops Update and sets speed to 0, so a running walk stops moving. Lifting the stun
        // restores full speed and drops any slowdown.
        StunFlag = flag;
        StunEffect.SetActive(flag);
        StuningEffect.SetActive(flag);
        if (flag)
        {
            DownSpeed = 0;
        } else
        {
            DownSpeed = 1f;
        }
    }

    void SetPATIndex()
    {
        LoadIndex++;
    }

    void SetMATIndex()
    {
        LoadIndex--;
    }

    int GetATIndex()
    {
        return LoadIndex;
    }
}
