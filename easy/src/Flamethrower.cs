/*
 * Runs a flamethrower tile that switches between spraying and charging on the game clock. SetStart
 * loads the sprite and animator and spawns the flame object. It then aims the flame, stores the
 * rotation mode and the first switch time, and starts the FlamethrowerAnim coroutine. Each time
 * the game time passes GameTime, the coroutine flips Damage. Going to charge, it plays the charge
 * clip and turns the direction with SetFTState. Going to spray, it plays the spray clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flamethrower : MonoBehaviour
{
    // 가지고 있는 타일의 부모
    private TileParent TP;
    private AniMatorController AC;
    private GameController GC;
    // 화염방사기의 방향성
    public FourVecter CS;
    public TwoVecter TV;

    // 지속 시간
    private float SprayTime;
    // 충전시간
    private float ChargeTime;
    // 현재 진행형 게임의 게임타임
    private float GameTime;

    // 대미지를 줌
    private bool Damage;

    // 미리 넣어 가지고 있는 변수
    private GameObject PreFire;
    /// <summary>
    /// Flame instance that SetFirePos places next to the tile.
    /// </summary>
    private GameObject Fire;

    // 화염방사기의 생성 좌표
    private Vector3 ThisPos;

    private void SetScript()
    {
        TP = this.gameObject.GetComponent<TileParent>();
        GC = StaticGameInfor.GC;
    }

    // 초기값 설정
    public void SetStart(int theme, Vector3 thispos, string dir, string rot, bool flag, float firsttime, float chargetime, float spraytime, string sprite)
    {
        SetScript();

        TP.GetSprite(theme).SetSprite(sprite);
        AC = TP.GetAnimCtrl();
        AC.SetAnimator();
        AC.SetTheme1Anim(theme);

        ChargeTime = chargetime;
        SprayTime = spraytime;
        // Game time of the first switch between spray and charge; each later switch time is built
        // on this one.
        GameTime = firsttime;
        ThisPos = thispos;

        PreFire = TP.GetPrefab(1);

        // The flame must be spawned before SetDirection, because SetDirection moves Fire.
        ItemInstantiate();
        // Passes the flame object to the animator controller.
        AC.SetOBJ(Fire);

        SetDirection(dir);
        SetRotMode(rot);

        Damage = flag;

        // A true flag starts the tile spraying. Otherwise it starts charging with the flame
        // hidden.
        if (Damage)
        {
            AC.AnimPlay();
        }
        else
        {
            SetChargeAnim(CS);
            Fire.SetActive(false);
        }

        StartCoroutine(FlamethrowerAnim());
    }

    // 방향성 세팅
    private void SetDirection(string Dir)
    {
        switch (Dir)
        {
            case "Right":
                CS = FourVecter.Right;
                AC.SetClipName("SprayR");
                // Places the flame one unit to the side the tile faces.
                SetFirePos(ThisPos + Vector3.right);
                break;
            case "Left":
                CS = FourVecter.Left;
                AC.SetClipName("SprayL");
                SetFirePos(ThisPos + Vector3.left);
                break;
            case "UP":
                CS = FourVecter.UP;
                AC.SetClipName("SprayU");
                SetFirePos(ThisPos + Vector3.forward);
                break;
            case "Down":
                CS = FourVecter.Down;
                AC.SetClipName("SprayD");
                SetFirePos(ThisPos + Vector3.back);
                break;
        }
    }

    private void SetChargeAnim(FourVecter Dir)
    {
        switch (Dir)
        {
            case FourVecter.Right:
                AC.AnimPlay("ChargeR");
                break;
            case FourVecter.Left:
                AC.AnimPlay("ChargeL");
                break;
            case FourVecter.UP:
                AC.AnimPlay("ChargeU");
                break;
            case FourVecter.Down:
                AC.AnimPlay("ChargeD");
                break;
        }
    }
    /// <summary>
    /// An unknown string leaves TV as it was.
    /// </summary>
    public void SetRotMode(string RotMode)
    {
        switch (RotMode)
        {
            case "RightRot":
                TV = TwoVecter.RightRot;
                break;
            case "LeftRot":
                TV = TwoVecter.LeftRot;
                break;
            case "UpDown":
                TV = TwoVecter.UpDown;
                break;
            case "LeftRight":
                TV = TwoVecter.LeftRight;
                break;
            case "UpLeft":
                TV = TwoVecter.UpLeft;
                break;
            case "UpRight":
                TV = TwoVecter.UpRight;
                break;
            case "DownLeft":
                TV = TwoVecter.DownLeft;
                break;
            case "DownRight":
                TV = TwoVecter.DownRight;
                break;
        }
    }

    /// <summary>
    /// Spawns the flame at the tile's own position. SetDirection then moves it.
    /// </summary>
    private void ItemInstantiate()
    {
        Fire = Instantiate(PreFire, ThisPos, Quaternion.identity) as GameObject;
    }
    private void SetFirePos(Vector3 pos)
    {
        Fire.transform.position = pos;
    }

    // 화염방사기 타일의 움직임 결정
    public void SetFTState()
    {
        // Picks the next direction from the current direction and TV, and calls SetDirection to
        // update the clip and move the flame. A pair that is not listed, such as Right with
        // UpDown, leaves the direction unchanged. For example, Right with LeftRot becomes UP, and
        // Right with RightRot becomes Down.
        switch (CS)
        {
            case FourVecter.Right:
                switch (TV)
                {
                    case TwoVecter.LeftRight:
                        SetDirection("Left");
                        break;
                    case TwoVecter.UpRight:
                        SetDirection("UP");
                        break;
                    case TwoVecter.DownRight:
                        SetDirection("Down");
                        break;
                    case TwoVecter.LeftRot:
                        SetDirection("UP");
                        break;
                    case TwoVecter.RightRot:
                        SetDirection("Down");
                        break;
                }
                break;
            case FourVecter.Left:
                switch (TV)
                {
                    case TwoVecter.LeftRight:
                        SetDirection("Right");
                        break;
                    case TwoVecter.DownLeft:
                        SetDirection("Down");
                        break;
                    case TwoVecter.UpLeft:
                        SetDirection("UP");
                        break;
                    case TwoVecter.LeftRot:
                        SetDirection("Down");
                        break;
                    case TwoVecter.RightRot:
                        SetDirection("UP");
                        break;
                }
                break;
            case FourVecter.UP:
                switch (TV)
                {
                    case TwoVecter.UpDown:
                        SetDirection("Down");
                        break;
                    case TwoVecter.UpLeft:
                        SetDirection("Left");
                        break;
                    case TwoVecter.UpRight:
                        SetDirection("Right");
                        break;
                    case TwoVecter.LeftRot:
                        SetDirection("Left");
                        break;
                    case TwoVecter.RightRot:
                        SetDirection("Right");
                        break;
                }
                break;
            case FourVecter.Down:
                switch (TV)
                {
                    case TwoVecter.UpDown:
                        SetDirection("UP");
                        break;
                    case TwoVecter.DownLeft:
                        SetDirection("Left");
                        break;
                    case TwoVecter.DownRight:
                        SetDirection("Right");
                        break;
                    case TwoVecter.LeftRot:
                        SetDirection("Right");
                        break;
                    case TwoVecter.RightRot:
                        SetDirection("Left");
                        break;
                }
                break;
        }
    }

    // 화염 방사 
    IEnumerator FlamethrowerAnim()
    {
        // SprayTime never changes inside the loop. If it is positive, the loop keeps going. If it
        // is 0 or less, the coroutine ends at once and the tile never switches.
        while (SprayTime > 0f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            if (GC.GetGamePlaying())
            {
                // With firsttime 2, charge 3, spray 1 and an initial charge: spraying starts past
                // 2 s and GameTime becomes 3. Past 3 s it charges and turns, and GameTime becomes
                // 6. Past 6 s it sprays again, and so on. Only one interval is added per tick, so
                // a large jump in game time is caught up one switch at a time.
                if (GC.GetGameTime() > GameTime)
                {
                    if (Damage)
                    {
                        Damage = false;
                        // The charge clip plays for the old direction before SetFTState changes
                        // it.
                        SetChargeAnim(CS);
                        SetFTState();
                        GameTime += ChargeTime;
                    }
                    else
                    {
                        Damage = true;
                        AC.AnimPlay();
                        GameTime += SprayTime;
                    }
                }
            }
        }
    }
}
