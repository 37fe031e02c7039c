/*
 * On trigger entry, sends DownMove with the entering object up the parent chain.
 */
using UnityEngine;

public class LadderWayD : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        transform.SendMessageUpwards("DownMove", col.gameObject, SendMessageOptions.DontRequireReceiver);//hero_3d관련 함수에게 바텀충돌을 알림
    }
}
