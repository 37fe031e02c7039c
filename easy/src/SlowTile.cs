/*
 * Slows the player while they stand on this tile and restores their speed when they leave.
 * SetStart must run first to cache the controllers and start the looping animation. Both trigger
 * handlers act only while the game is playing.
 */
using UnityEngine;

public class SlowTile : MonoBehaviour
{
    private TileParent TP;
    private AniMatorController AC;
    private GameController GC;
    private PlayerController PC;

    private void SetScript()
    {
        TP = this.gameObject.GetComponent<TileParent>();
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
    }

    public void SetStart(int theme, string sprite)
    {
        SetScript();
        TP.GetSprite(theme).SetSprite(sprite);
        AC = TP.GetAnimCtrl();
        AC.SetAnimator();
        AC.SetTheme1Anim(theme);
        AC.AnimPlay("SlowTileAnim");
    }

    // 플레이어가 닿는 순간 플레이어의 속도 을 느리게 - 상 하 좌 우
    void OnTriggerStay(Collider other)
    {
        if (GC.GS == GameState.GamePlaying)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                // This is applied again on every physics step while the player stays on the tile.
                PC.SetSpeedSlow(true);
            }
        }
    }

    // 플레이어가 이 타일에서 떠날때 플레이어의 속도를 되돌림
    void OnTriggerExit(Collider other)
    {
        // An exit while the game is not playing leaves the slow flag as it is.
        if (GC.GS == GameState.GamePlaying)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                PC.SetSpeedSlow(false);
            }
        }
    }
}
