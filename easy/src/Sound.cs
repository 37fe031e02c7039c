using UnityEngine;

public class Sound : MonoBehaviour {

    UIScrollBar SB;
	// Use this for initialization
	void Start () {
        SB = GetComponent<UIScrollBar>();
        SB.value = BGMManager.Instance.GetVolume();
	}
	
	// Update is called once per frame
	void Update () {
        // Pushes the slider value every frame, so while enabled this slider controls music volume.
        BGMManager.Instance.SetVolume(SB.value);
	}
}
