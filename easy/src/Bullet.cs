/*
 * Moves a spawned bullet toward a target point and then destroys it. SetCoroutine stores the
 * target and speed, then starts BulletMove, which advances by BulletSpeed units per second only
 * while the game reports it is playing. It waits about one frame per step and removes the bullet's
 * GameObject once it reaches the target.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour
{
    private GameController GC;
    private Vector3 BulletPos;
    private float BulletSpeed;

    public void SetCoroutine(Vector3 Pos, float Speed)
    {
        SetAttribute(Pos,Speed);
        StartCoroutine("BulletMove");
    }

    private void SetAttribute(Vector3 Pos, float Speed)
    {
        GC = StaticGameInfor.GC;
        BulletPos = Pos;
        BulletSpeed = Speed;
    }

    // 총알이 움직일 좌표까지 해당 강성치 만큼 이동
    // 폰의 중심으로 이동
    IEnumerator BulletMove()
    {
        // MoveTowards never passes the target, so the position ends up exactly equal to it and the
        // loop ends.
        while (base.transform.localPosition != BulletPos)
        {
            if (GC != null && GC.GetGamePlaying())
            {
                base.transform.localPosition = Vector3.MoveTowards(transform.localPosition, BulletPos, BulletSpeed * Time.deltaTime);
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }

        Destroy(this.gameObject);
    }
}
