/*
 * On trigger entry, sends EndMove with the entering object up the parent chain.
 */
using UnityEngine;

public class LadderWayEnd : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        transform.SendMessageUpwards("EndMove", col.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
