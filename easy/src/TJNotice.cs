/*
 * Requests Tapjoy content for the Notice placement when SetStart runs. ShowContents needs that
 * call first.
 */
using UnityEngine;
using TapjoyUnity;

public class TJNotice : MonoBehaviour {
    TJPlacement tapjoy;

	// Use this for initialization
	public void SetStart () {
        tapjoy = TJPlacement.CreatePlacement("Notice");
        if (tapjoy != null)
            tapjoy.RequestContent();
	}
	
    public void ShowContents()
    {
        tapjoy.ShowContent();
    }
}
