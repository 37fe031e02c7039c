/*
 * Toggles a tile between raised and lowered on a schedule tied to the game clock. SetStart sets
 * the sprite, the animator and the starting state, then starts HideAnim. Whenever the game time
 * passes GameTime during play, HideAnim flips Disturb, plays the matching animation and moves
 * GameTime forward. Raising registers the tile in the TileController array at (i, j); lowering
 * clears that slot to null.
 */
using UnityEngine;

using System.Collections;

public class HideTile : MonoBehaviour {

    private TileParent TP;

    private TileController TC;

    private AniMatorController AC;

    private GameController GC;

    private int ThisIndexI;

    private int ThisIndexJ;

    public float HideTime;

    public float UnHideTime;

    public float GameTime;

    public bool Disturb;

    private void SetScript()
    {
        TP = gameObject.GetComponent<TileParent>();
        TC = StaticGameInfor.TC;
		GC = StaticGameInfor.GC;
    }

    public void SetStart(int theme, string sprite, bool flag, int i, int j, float firsttime, float downtime, float uptime)
    {
        SetScript();

        TP.GetSprite(theme).SetSprite(sprite);

        AC = TP.GetAnimCtrl();

        AC.SetAnimator();

        AC.SetTheme1Anim(theme);

        HideTime = downtime;

        UnHideTime = uptime;

        GameTime = firsttime;

        ThisIndexI = i;

        ThisIndexJ = j;

        Disturb = flag;

        if (Disturb)
        {
            AC.AnimPlay("ThornUpAnim");
        }
        else
        {
            AC.AnimPlay("ThornDownAnim");
        }

        StartCoroutine(HideAnim());   //디스터브 플래그에따라 이펙트 모드될수 있게 코루틴 
    }

    IEnumerator HideAnim()
    {
        while (UnHideTime > 0.0f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            // Example: with firsttime 5, downtime 2 and uptime 3, starting raised, the tile lowers
            // once game time exceeds 5 and GameTime becomes 7. It rises after 7, and GameTime
            // becomes 10.
            if (GC.GetGamePlaying() && GC.GetGameTime() > GameTime)
            {
                if (Disturb)
                {
                    Disturb = false;

                    TC.SetTileArray(null, ThisIndexI, ThisIndexJ);

                    AC.AnimPlay("ThornDownAnim");

                    GameTime += HideTime;
                }
                else
                {
                    Disturb = true;

                    TC.SetTileArray(gameObject, ThisIndexI, ThisIndexJ);

                    AC.AnimPlay("ThornUpAnim");

                    GameTime += UnHideTime;
                }
            }
        }
    }
}
