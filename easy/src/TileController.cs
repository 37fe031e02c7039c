/*
 * Holds the tile grid and the tiles stepped on but not yet scored. CollChangeCTA turns them into
 * scored tiles, reports the score and feedback level to GameController, and empties the list. Each
 * changed tile is also queued in AnimList. The TileAni coroutine walks that queue one entry every
 * 0.1 s and plays the animation of each entry that is in the StnTile state. The rotation effect
 * pools are reused in turn by index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 타일을 관리하는 클래스
public class TileController : MonoBehaviour
{
    // 스크립트
    private GameController GC;
    private PlayerController PC;
    public LoadGame LG;
    // 파티클
    public GameObject[] TREffect;
    public GameObject[] MWRotEffect;
    /// <summary>
    /// Next pooled effect to hand out. It wraps to 0 at the end of the array.
    /// </summary>
    private int TREffIndex;
    private int MWREffIndex;
    private int GGUCount;

    // 타일의 배열을 저장
    public dTileClass[] tiles;
    // 어웨이크 된 타일을 영역에서 구분 하여 넣어 줌
    // 밟지 않은 타일
    private List<FlipTile> ChoTileList;
    private List<FlipTile> AnimList;
    private bool AnimFlag;

    void Awake()
    {
        // Registered in Awake so other scripts' Start methods can read it from StaticGameInfor.
        StaticGameInfor.TC = this.gameObject.GetComponent<TileController>();
    }
    void Start()
    {
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
        ChoTileList = new List<FlipTile>();
        AnimList = new List<FlipTile>();
        
        TREffIndex = 0;
        MWREffIndex = 0;

        StartCoroutine(TileAni());
    }

    // 영역에 밟지 않은 타일 추가
    public void SetAddCTA(FlipTile ChoTile)
    {
        ChoTileList.Add(ChoTile);
    }
    // 영역의 타일을 변경하고 개수에 따라 효과 실행
    public void CollChangeCTA()
    {
        // The count includes every listed tile, even ones no longer in the ChoTile state.
        int temp = ChangeCTA();

        if (temp > 0)
        {
            GC.CatchButtonCount();            
        }

        // Five to nine tiles gives Good and effect 0, ten to fourteen gives Great and effect 2,
        // fifteen or more gives Excellent and effect 3. Fewer than five gives -1. For example,
        // twelve tiles plays VoiceGreat and passes 2.
        if (temp > 4 && temp <= 9)
        {
            BGMManager.Instance.PlayOnShotBGM("VoiceGood");
            temp = 0;
        }
        else if (temp > 9 && temp <= 14)
        {
            BGMManager.Instance.PlayOnShotBGM("VoiceGreat");
            temp = 2;
        }
        else if (temp > 14)
        {
            BGMManager.Instance.PlayOnShotBGM("VoiceExellent");
            temp = 3;
        }
        else
        {
            temp = -1;
        }

        GC.SetGGUEffect(temp,true);

        // Clearing here means each tile is counted only once.
        ChoTileList.Clear();
    }

    // 영역에 담은 타일을 각각 스테이지 변경후 list.clear()
    private int ChangeCTA()
    {
        // Only tiles still in the ChoTile state are changed and queued for animation.
        for (int i = 0; i < ChoTileList.Count; i++)
        {
            if (ChoTileList[i].FS == FlipState.ChoTile)
            {
                ChoTileList[i].TChangeStaTile();
                SetTileAnimListAdd(ChoTileList[i]);
            }
        }

        // 스코어 셋팅
        if (PC != null)
        {
            // The score uses the whole list count, the same number that is returned.
            GC.SetScore(ChoTileList.Count);
        }

        return ChoTileList.Count;
    }

    private void SetTileAnimListAdd(FlipTile ChoTile)
    {
        AnimList.Add(ChoTile);
    }

    private IEnumerator TileAni()
    {
        // When the queue is used up, i-- holds the index so the next loop pass checks the same
        // slot again. The coroutine ends after 1000 entries have been processed.
        for (int i = 0; i < 1000; i++)
        {
            if (i < AnimList.Count)
            {
                if (AnimList[i].FS == FlipState.StnTile)
                {
                    AnimList[i].SetTileAnim();
                }

                AnimFlag = true;
            }
            else
            {
                i--;
                AnimFlag = false;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    public bool GetAnimFlag()
    {
        return AnimFlag;
    }

    // 타일의 배치
    public void SetTileArray(GameObject Tile, int i, int j)
    {
        tiles[i].tile[j] = Tile;
    }

    // 타일 얻기
    public GameObject GetTile(int i, int j)
    {
        return tiles[i].tile[j];
    }
    // 타일 여부에 대한 GetTile()
    public bool GetTileNull(int i, int j)
    {
        // True means a tile is present at that cell.
        if (tiles[i].tile[j] != null)
            return true;
        return false;
    }
    // 타일 회전을 했을시 이펙트 실행
    public GameObject SetTREffectPos(Vector3 pos)
    {
        BGMManager.Instance.PlayOnShotBGM("Sound_TileRot");

        // The index reaches Length after the last element is handed out, so it wraps to 0 before
        // it is used.
        if (TREffIndex == TREffect.Length)
        {
            TREffIndex = 0;
        }

        // The effect is lifted 0.2 units above the given position.
        TREffect[TREffIndex].transform.position = pos + new Vector3(0f, 0.2f, 0f);

        return TREffect[TREffIndex++];
    }

    // 타일 회전을 했을시 이펙트 실행
    public GameObject SetMWREffectPos(Vector3 pos)
    {

        if (MWREffIndex == MWRotEffect.Length)
        {
            MWREffIndex = 0;
        }

        MWRotEffect[MWREffIndex].transform.position = pos + new Vector3(0f, 0.2f, 0f);

        return MWRotEffect[MWREffIndex++];
    }

    /// <summary>
    /// Returns the number of stepped tiles waiting to be scored.
    /// </summary>
    public int GetGGUCount()
    {
        return ChoTileList.Count;
    }

    /* 개요 */
    // 타일구조체를 타일로 배치하는 과정
    // x3,z3 배열의 타일을 만든 뒤 각각의 좌표값에 맞게 배치할때 배열을 선언후 넣어 줌
    [System.Serializable]
    public class dTileClass
    {
        public GameObject[] tile;
    }
}
