/*
 * On trigger exit, sends LeftMove with the leaving object up the parent chain.
 */
using UnityEngine;

public class LadderWayL : MonoBehaviour
{
    void OnTriggerExit(Collider col)
    {
        transform.SendMessageUpwards("LeftMove", col.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
