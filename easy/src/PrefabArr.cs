/*
 * Holds inspector-assigned prefab arrays grouped by category and has no behaviour of its own.
 */
using UnityEngine;

public class PrefabArr : MonoBehaviour {

    public GameObject[] Trap;
    public GameObject[] Enony_Normal;
    public GameObject[] Enony_Boss;
    public GameObject[] Player;
    public GameObject[] BuffKind;
    public GameObject[] DeBuffKind;
    
}
