/*
 * Lets each floor tile report itself as the current tile to whatever steps on it. It tells the
 * player, any listed Mongchi or any listed CooCoo. SetStart must run before any trigger event,
 * because it caches the controller and the shared enemy lists and sizes Nav. Nav keeps one
 * navigation value per Mongchi, found by its index in the shared list. SetSprite turns the tile
 * into a teleport endpoint with its own animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class Navi : MonoBehaviour
{
    // 스크립트
    private PlayerController PC;

    // 미리 생성할 게임 오브젝트
    private GameObject tempTile;
    /// <summary>
    /// Sized once in SetStart. Mongchi added to the shared list later have no slot.
    /// </summary>
    private int[] Nav;

    private List<GameObject> Mongchi;
    private List<GameObject> CooCoo;
    private string TileName;

    private TileController TC;
    private TileParent TP;
    private AniMatorController AC;

    // 타일의 내비게이터 초기화
    public void SetStart()
    {
        SetScript();
        SetOBJ();

        if (Mongchi != null)
        {
            Nav = new int[Mongchi.Count];
        }
    }

    // 스크립트 세팅
    private void SetScript()
    {
        PC = StaticGameInfor.PC;
    }
    // 게임오브젝트 세팅
    private void SetOBJ()
    {
        Mongchi = StaticGameInfor.Mongchi;
        CooCoo = StaticGameInfor.CooCoo;
    }

    // 컬라이더에 닿은 오브젝트에게 이 타일의 위치를 알려줌
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            PC.SetPlayerPosition(this.gameObject);

            // AC is assigned only by SetSprite, and only on this same teleport path.
            if (TileName == "Teleport")
            {
                AC.AnimPlay();
            }

        }

        if (other.gameObject.CompareTag("Mongchi"))
        {
            // Only the list entry that is the entering object itself is told about this tile.
            for (int i = 0; i < Mongchi.Count; i++)
            {
                if (Mongchi[i] != null && other.gameObject == Mongchi[i])
                {
                    Mongchi[i].GetComponent<Mongchi>().SetStartTile(this.gameObject);
                }
            }
        }

        if (other.gameObject.CompareTag("CooCoo"))
        {
            for (int i = 0; i < CooCoo.Count; i++)
            {
                if (CooCoo[i] != null && other.gameObject == CooCoo[i])
                {
                    CooCoo[i].GetComponent<CooCoo>().SetCooCooPosition(this.gameObject);
                }
            }
        }
    }

    // 몽치의 내비게이션 값 조정 - 각 몽치 별로 따로
    public void SetNav(GameObject _Mongchi, int navi)
    {
        // Does nothing if the object is not in the list.
        for (int i = 0; i < Mongchi.Count; i++)
        {
            if (Mongchi[i] == _Mongchi)
            {
                Nav[i] = navi;
            }
        }
    }

    // 몽치의 내비게이션 값 얻기
    public int GetNav(GameObject _Mongchi)
    {
        for (int i = 0; i < Mongchi.Count; i++)
        {
            if (Mongchi[i] == _Mongchi)
            {
                return Nav[i];
            }
        }

        // -2 is the result when the Mongchi is not in the list.
        return -2;
    }
    public bool SetSprite(int theme, string sprite)
    {
        // Any sprite name containing "Teleport" anywhere matches.
        if (sprite.IndexOf("Teleport") >= 0)
        {
            TP = this.gameObject.GetComponent<TileParent>();
            AC = TP.GetAnimCtrl();
            AC.SetAnimator();
            AC.SetTheme1Anim(theme);
            AC.SetClipName("TeleportEAnim");

            TileName = "Teleport";
            return true;
        }
        return false;
    }
}
