using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a Unity Ads video. The result arrives before ShowTestAds returns, and only an ad watched
/// to its end sets StaticUIInfor.UAHFlag.
/// </summary>
public class UnityAdsHelper : MonoBehaviour {

	public void ShowTestAds() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(options);
	}

	private void HandleShowResult(ShowResult result) {
		if (result == ShowResult.Finished) {
			StaticUIInfor.UAHFlag = true;
		}
		else {
			Debug.Log("Ad " + result);
		}
	}
}
