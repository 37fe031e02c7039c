/*
 * On trigger exit, sends RightMove with the leaving object up the parent chain.
 */
using UnityEngine;

public class LadderWayR : MonoBehaviour
{
    void OnTriggerExit(Collider col)
    {
        transform.SendMessageUpwards("RightMove", col.gameObject, SendMessageOptions.DontRequireReceiver);//hero_3d관련 함수에게 라이트충돌을 알림
    }
}
