using UnityEngine;

public class BGMSound : MonoBehaviour {

    UIScrollBar SB;
	// Use this for initialization
	void Start () {
        SB = GetComponent<UIScrollBar>();
        SB.value = BGMManager.Instance.GetSound();
	}
	
	// Update is called once per frame
	void Update () {
        // Pushes the slider value every frame, so while enabled this slider controls effect
        // volume.
        BGMManager.Instance.SetSound(SB.value);
	}
}
