/*
 * Each frame, after updates, deactivates Effect once this object's particle system is no longer
 * alive.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
[AddComponentMenu("Sample Studio/Emotion Effects/Ageing")]
public class EffectFalse : MonoBehaviour {

    public GameObject Effect;

    public void LateUpdate(){
        if (!particleSystem.IsAlive()) {
            Effect.SetActive(false);
        }
    }

}
