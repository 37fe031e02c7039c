/*
 * A spike tile that rises and lowers on a game-time schedule and kills the player standing on it
 * while it is raised, unless the player is invulnerable. SetStart sets the sprite, the animator
 * and the starting state, then starts ThornAnim. Each time the game clock passes GameTime during
 * play, Damage flips and the matching animation plays. GameTime then moves forward by
 * ThornDownTime after lowering or by ThornUpTime after raising.
 */
using UnityEngine;

using System.Collections;

public class Thorn : MonoBehaviour {

    private TileParent TP;

    private AniMatorController AC;

    private GameController GC;

    private PlayerController PC;

    private float ThornDownTime;

    private float ThornUpTime;

    private float GameTime;

    private bool Damage;

    private void SetScript()
    {
        TP = gameObject.GetComponent<TileParent>();
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
    }

    public void SetStart(int theme, bool flag, float firsttime, float downtime, float uptime, string sprite)
    {
        SetScript();

        TP.GetSprite(theme).SetSprite(sprite);

        AC = TP.GetAnimCtrl();

        AC.SetAnimator();

        AC.SetTheme1Anim(theme);

        ThornDownTime = downtime;

        ThornUpTime = uptime;

        GameTime = firsttime;

        Damage = flag;

        if (Damage) {          
            AC.AnimPlay("ThornUpAnim");    
        } else {          
            AC.AnimPlay("ThornDownAnim");    
        }

        StartCoroutine(ThornAnim());
    }

    /// <summary>
    /// This runs on every physics step while the player overlaps, so spikes rising under a standing
    /// player still kill. The invulnerable flag is set by CashItem's power item.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (GC.GetGamePlaying())
        {
            if (other.gameObject.CompareTag("Player")) { 
                if (Damage) {
                    if (!PC.GetUnBeatableFlag()) { 
                        PC.PlayerDestroy("Trap");
                    } 
                } 
            }  
        } 
    }

    IEnumerator ThornAnim()
    {
        while (ThornUpTime > 0.0f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            // Example: with firsttime 4, downtime 1 and uptime 2, starting raised, the spikes drop
            // once game time exceeds 4 (next switch at 5), then rise after 5 (next switch at 7).
            if (GC.GetGamePlaying() && GC.GetGameTime() > GameTime)
            {
                if (Damage)
                {
                    Damage = false;

                    AC.AnimPlay("ThornDownAnim");

                    GameTime += ThornDownTime;
                }
                else
                {
                    Damage = true;

                    AC.AnimPlay("ThornUpAnim");

                    GameTime += ThornUpTime;
                }
            }
        }
    }
}
