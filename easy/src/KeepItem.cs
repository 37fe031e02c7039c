/*
 * A placed trap item, started by Item.KeepItemInstantiate through SetKeepItem, which must run
 * first because it sets the kind, the buff icon and the lifetime. The trap lives for KeepTime
 * seconds, plays ClipName once two seconds or less remain, then hides its icon and destroys
 * itself. When the player touches a Hold trap, Item's hold effect starts and the trap is destroyed
 * two seconds later. When an object tagged Tachi or Mongchi touches a Banana trap, that object is
 * deactivated, a knock-back effect plays, and the trap is destroyed at once.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class KeepItem : MonoBehaviour {

    private KeepItemState IS;

    private GameObject Player;

    private Item IC;

    private float KeepTime;

    private string BuffList;

    public AniMatorController AC;

    public string ClipName;

    private bool AnimFlag;

    private void SetScript()
    {
        Player = StaticGameInfor.Player;
        IC = StaticGameInfor.IC;
    }

    public void SetKeepItem(string state, float keeptime)
    {
        SetScript();

        switch (state)
        {
            case "Banana":
                IS = KeepItemState.Banana;
                BuffList = "KeepBananaBuffList";
                break;

            case "Hold":
                IS = KeepItemState.Hold;
                BuffList = "KeepHoldBuffList";
                break;

            default:
                break;
        }

        AC.SetAnimator2();
        IC.OnBuffList(BuffList);

        KeepTime = keeptime;

    }

    void Update()
    {
        // The check runs before the decrement, so destruction happens on the frame after the time
        // goes below zero.
        if (KeepTime < 0.0f)
        {
            IC.OffBuffList(BuffList);
            Destroy(gameObject);
        }
        else if (KeepTime <=2.0f && !AnimFlag)
        {
            AnimFlag = true;
            AC.AnimPlay(ClipName);
        }
        KeepTime -= Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (IS == KeepItemState.Hold && other.gameObject == Player)
        {

            // The trap's icon is hidden at once; Item's hold icon replaces it through SetHoldFlag.
            IC.OffBuffList(BuffList);
            IC.SetHoldFlag(true);

            StartCoroutine(HoldItemDestroy());
        }

        if (IS == KeepItemState.Banana)
        {
            if (other.gameObject.tag == "Tachi" || other.gameObject.tag == "Mongchi")
            {
				//사운드4
				BGMManager.Instance.PlayOnShotBGM("Sound_Banana");

				IC.SetKBEffectPos(gameObject.transform.position);
                IC.OffBuffList(BuffList);
                Destroy(gameObject);
                other.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator HoldItemDestroy()
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(gameObject);
    }
}
