/*
 * Links a teleport tile to another tile on the grid and keeps the flag that says whether
 * teleporting is allowed. One-way tiles always allow it. Two-way tiles keep a flag that the tile
 * clears on its partner while its own is set, and that a tile sets back on itself when the player
 * leaves it. SetStart must run before SetLinkTileCS, which needs LinkTile to exist.
 */
using UnityEngine;

public class TeleportTile : MonoBehaviour
{
    private TileController TC;
    private TileParent TP;
    private AniMatorController AC;

    // 연결된 텔레포트 타일
    private GameObject LinkTile;
    // 방향성
    private WayVecter WV;
    // 연결된 타일의 TeleportTile 스크립트
    private TeleportTile LTCS;

    // 연결된 타일로 이동하기 위한 플래그
    private bool TPFlag;

    private void GetWayVecter(string wv)
    {
        switch (wv)
        {
            case "One":
                WV = WayVecter.One;
                break;
            case "Two":
                WV = WayVecter.Two;
                break;
            default:
                WV = WayVecter.One;
                break;
        }
    }

    // 초기값 세팅
    public void SetStart(int theme, Vector3 LPos, string wv)
    {
        SetScript();

        // The world position is shifted by 6 into grid indices. For example, LPos (-2,0,3) gives
        // tile [4][9]. The cast truncates any fraction.
        int a = (int)(LPos.x + 6);
        int b = (int)(LPos.z + 6);
        LinkTile = TC.GetTile(a, b);

        GetWayVecter(wv);

        AC = TP.GetAnimCtrl();

        AC.SetAnimator();
        AC.SetTheme1Anim(theme);
        AC.SetClipName("TeleportSAnim");
        AC.AnimPlay();
        TPFlag = true;
    }

    // 연결된 타일의 TeleportTile 스크립트
    public void SetLinkTileCS()
    {
        // Only two-way tiles look up the partner's script. On one-way tiles LTCS stays unset.
        if(WV == WayVecter.Two)
        {
            LTCS = LinkTile.GetComponent<TeleportTile>();
        }
    }

    // 스크립트 세팅
    private void SetScript()
    {
        TP = this.gameObject.GetComponent<TileParent>();
        TC = StaticGameInfor.TC;
    }

    // 연결된 타일 얻기
    public GameObject GetLinkTile()
    {
        return LinkTile;
    }

    // 작업 타일 얻기
    public GameObject GetThisTile()
    {
        return this.gameObject;
    }

    // 연결된 타일로 텔레포트 여부
    public bool GetTPFlag()
    {
        // A one-way tile always allows teleporting, whatever TPFlag holds.
        if(WV == WayVecter.One)
        {
            return true;
        }

        return TPFlag;
    }

    // 연결된 타일로 텔레포트 여부
    public void SetTPFlag(bool flag)
    {
        TPFlag = flag;
    }

    // 연결된 타일로 텔레포트 여부
    public void SetTPFlag()
    {
        if (WV == WayVecter.One)
        {
            return;
        }

        // This clears the partner's flag while this tile's own flag is set.
        if (TPFlag)
        {
            LTCS.SetTPFlag(false);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // The player is matched by object name, not by tag.
        if (other.gameObject.name.Equals("5_Player"))
        {
            AC.AnimPlay();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("5_Player"))
        {
            // Leaving the tile sets teleporting back on for this tile.
            SetTPFlag(true);
        }
    }
}
