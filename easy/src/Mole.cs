/*
 * Drives one tile hazard that switches between up and down on a timer set against the game clock.
 * SetStart or ReSetStart must run first to load the shared controllers and timing. Only SetStart
 * launches the MoleAnim loop, and only when the game controller exists. While the mole is up, a
 * player inside its trigger reports a collision to the player controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mole : MonoBehaviour
{

    private GameController GC;
    private PlayerController PC;
    private TileController TC;

    public TachiAnimState MAS;

    public GameObject ThisPos;
    private Vector3 thispos;
    public float MoleDownTime;
    public float MoleUpTime;
    public float GameTime;

    public tk2dSpriteAnimator TileAnim;
    public tk2dSprite Child;


    void SetScript()
    {
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
        TC = StaticGameInfor.TC;
    }

    /// <summary>
    /// GameTime holds the game-clock moment of the next switch, so firsttime delays the first
    /// toggle.
    /// </summary>
    public void SetStart(Vector3 pos, string mas, float firsttime, float downtime, float uptime)
    {
        SetScript();
        SetMoleState(mas);
        thispos = pos;
        MoleDownTime = downtime;
        MoleUpTime = uptime;
        GameTime = firsttime;

        if (GC != null)
        {
            StartCoroutine(MoleAnim());
        }
    }

    public void ReSetStart(Vector3 pos, string mas, float firsttime, float downtime, float uptime)
    {
        SetScript();
        SetMoleState(mas);
        thispos = pos;
        // Adding 6 maps positions from -6 to 6 onto grid indices 0 to 12 for the tile lookup.
        int x = (int)(pos.x + 6f);
        int z = (int)(pos.z + 6f);
        ThisPos = TC.GetTile(x, z);
        MoleDownTime = downtime;
        MoleUpTime = uptime;
        GameTime = firsttime;
    }

    /// <summary>
    /// Any string other than "Up" or "Down" leaves the state and the animation unchanged.
    /// </summary>
    private void SetMoleState(string mas)
    {
        switch (mas)
        {
            case "Up":
                MAS = TachiAnimState.Up;
                SetAnim("MoleUP");
                break;
            case "Down":
                MAS = TachiAnimState.Down;
                SetAnim("MoleDown");
                break;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (GC != null && GC.GetGamePlaying() && other.gameObject.CompareTag("Player"))
        {
            if (MAS == TachiAnimState.Up)
            {
                PC.SetOBJCollision();
            }
        }
    }

    IEnumerator MoleAnim()
    {
        // Polls about once a frame, and never toggles if MoleUpTime is 0 or less. Example:
        // firsttime 2, downtime 1, uptime 3, starting up: after 2 s it drops and waits until 3,
        // then rises and waits until 6.
        while (MoleUpTime > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            if (GC.GetGameTime() > GameTime)
            {
                switch (MAS)
                {
                    case TachiAnimState.Up:
                        MAS = TachiAnimState.Down;
                        SetAnim("MoleDown");
                        GameTime += MoleDownTime;
                        break;
                    case TachiAnimState.Down:
                        // The mole does not rise on the player's start tile, but the wait still
                        // advances, so it tries again after another MoleUpTime.
                        if (PC.GetStartTilePosition() != thispos)
                        {
                            MAS = TachiAnimState.Up;
                            SetAnim("MoleUP");
                        }
                        GameTime += MoleUpTime;
                        break;
                }
            }
        }
    }

    void SetAnim(string mas)
    {
        TileAnim.Play(mas);
        // Assigning rather than adding keeps a single event handler no matter how often the clip
        // changes.
        TileAnim.AnimationEventTriggered = SetTriggerCheck;
    }

    void SetTriggerCheck(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int i)
    {
        // An animation event in the rising clip restarts it from frame 5, so the frames before 5
        // play only once per rise.
        switch (clip.name)
        {
            case "MoleUP":
                TileAnim.PlayFromFrame(clip, 5);
                break;
        }
    }
}
