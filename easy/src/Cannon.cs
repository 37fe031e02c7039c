/*
 * Fires bullets from a tile at a fixed interval while the game is playing. SetStart must run
 * first: it takes the controllers from the TileParent, stores the muzzle and target points, and
 * applies the facing and its offset. Update counts frame time up to ShotTime, spawns a bullet
 * aimed at LinkPos, and starts the firing animation just before each shot. SetST2State turns the
 * facing a quarter step.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
    // 스크립트
    private GameController GC;

    // 값 타입
    public FourVecter CS;
    // 애니메이터
    private AniMatorController AC;

    //컬라이더 오브젝트값
    public GameObject LinkOBJ;
    // 발사시 생성할 게임오브젝트
    private GameObject PreBullet;
    // 발사한 탄환
    private GameObject Bullet;

    // 발사 간격
    public float ShotTime;
    /// <summary>
    /// Seconds since the last shot; it goes back to 0 after each bullet is spawned.
    /// </summary>
    private float tempShotTime;
    // 탄환의 속도
    public float BulletSpeed;


    private Vector3 LinkPos;
    private Vector3 ThisPos;
    private TileParent TP;

    void Update()
    {
        if (GC != null && GC.GS == GameState.GamePlaying)
        {
            if (tempShotTime < ShotTime)
            {
                tempShotTime += Time.deltaTime;
            }
            else
            {
                ItemInstantiate();
                tempShotTime = 0;
            }

            // With ShotTime 2, the animation is triggered on every frame from 1.35 s until the
            // shot. If ShotTime is under 0.65, this test is true on every frame.
            if (tempShotTime >= ShotTime - 0.65f)
            {
                AC.AnimPlay();
            }
        }
    }

    // 캐논에 대한 초기값 셋팅
    public void SetStart(int theme, Vector3 thispos, Vector3 linkpos, float time, float speed, string Dir, string sprite)
    {
        // This must come before the AC calls and TP.GetPrefab, which use the fields it fills.
        SetScript();
        AC.SetAnimator();
        AC.SetTheme1Anim(theme);

        this.ThisPos = thispos;
        this.LinkPos = linkpos;
        this.ShotTime = time;
        this.BulletSpeed = speed;
        // This runs after ThisPos is assigned because SetDirection adds the muzzle offset to it.
        SetDirection(Dir);
        PreBullet = TP.GetPrefab(0);
        TP.GetSprite(theme).SetSprite(sprite);
    }

    private void SetScript()
    {
        GC = StaticGameInfor.GC;
        TP = this.gameObject.GetComponent<TileParent>();
        AC = TP.GetAnimCtrl();
    }

    private void SetDirection(string Dir)
    {
        switch (Dir)
        {
            case "Right":
                CS = FourVecter.Right;
                AC.SetClipName("1CNR");
                // For a Right cannon at (2,0,3), the bullet spawns at (2.7,0,3.3).
                ThisPos += new Vector3(0.7f, 0, 0.3f);
                break;
            case "Left":
                CS = FourVecter.Left;
                AC.SetClipName("1CNL");
                ThisPos += new Vector3(-0.7f, 0f, 0.3f);
                break;
            case "UP":
                CS = FourVecter.UP;
                AC.SetClipName("1CND");
                ThisPos += new Vector3(0f, 0f, 0.7f);
                transform.rotation = Quaternion.LookRotation(Vector3.back);
                break;
            case "Down":
                CS = FourVecter.Down;
                AC.SetClipName("1CND");
                ThisPos += new Vector3(0f, 0f, -0.7f);
                break;
        }
    }

    private void ItemInstantiate()
    {
        BGMManager.Instance.PlayOnShotBGM("Sound_Cannon");
        this.Bullet = Instantiate(PreBullet, ThisPos, Quaternion.identity) as GameObject;
        // The bullet flies to LinkPos at BulletSpeed and destroys itself when it arrives.
        this.Bullet.GetComponent<Bullet>().SetCoroutine(LinkPos, BulletSpeed);
    }

    /// <summary>
    /// Turns the facing Right→Down→Left→UP→Right and rotates the transform. ThisPos, the clip name
    /// and LinkPos stay as they are.
    /// </summary>
    public void SetST2State()
    {
        switch (CS)
        {
            case FourVecter.Right:
                CS = FourVecter.Down;
                transform.rotation = Quaternion.LookRotation(Vector3.forward);
                break;
            case FourVecter.Left:
                CS = FourVecter.UP;
                transform.rotation = Quaternion.LookRotation(Vector3.back);
                break;
            case FourVecter.UP:
                CS = FourVecter.Right;
                transform.rotation = Quaternion.LookRotation(Vector3.left);
                break;
            case FourVecter.Down:
                CS = FourVecter.Left;
                transform.rotation = Quaternion.LookRotation(Vector3.right);
                break;
        }
    }
}
