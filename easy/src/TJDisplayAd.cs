/*
 * Requests Tapjoy content for the DisplayAD placement at start and shows it from ShowContents.
 */
using UnityEngine;
using TapjoyUnity;

public class TJDisplayAd : MonoBehaviour
{
	TJPlacement tapjoy;
	// Use this for initialization
	void Start () {
        tapjoy = TJPlacement.CreatePlacement("DisplayAD");
		if( tapjoy != null)
		tapjoy.RequestContent();
	}

    public void ShowContents()
    {
        tapjoy.ShowContent();
    }
}
