/*
 * Requests one Tapjoy video placement in SetStart. ShowContents shows it only when the SDK reports
 * the content as both available and ready. While the object is enabled, four static placement
 * events reach the handlers here, and those only log.
 */
using UnityEngine;
using TapjoyUnity;

/// <summary>
/// The handlers are attached to the static TJPlacement events on enable (and detached on disable),
/// so they receive callbacks for every placement in the app, not just this one.
/// </summary>
public class TJVideoAD : MonoBehaviour
{
    TJPlacement tapjoy;
	public void SetStart()
    {
		// The same name is compared in HandlePlacementRequestSuccess, so both must change
		// together.
		tapjoy = TJPlacement.CreatePlacement("Test비디오");
		if( tapjoy != null)
		tapjoy.RequestContent();
    }

    void OnEnable()
    {
        TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentShow += HandlePlacementContentShow;
    }

    void OnDisable()
    {
        // Removing the same handlers stops a disabled or destroyed object from still receiving
        // callbacks.
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
    }

    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
        // The events fire for every placement. The name check keeps another placement's success
        // from being logged as available here, and those cases fall into the else branch.
        if (placement.IsContentAvailable() && placement.GetName() == "Test비디오")
        {
            Debug.Log("C#: Content available for " + placement.GetName());
        }
        else
        {
            Debug.Log("C#: No content available for " + placement.GetName());
        }
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log("C#: HandlePlacementRequestFailure");
        Debug.Log("C#: Request for " + placement.GetName() + " has failed because: " + error);
    }

    /// <summary>
    /// Logs only when the content is unavailable.
    /// </summary>
    public void HandlePlacementContentReady(TJPlacement placement)
    {
        Debug.Log("C#: HandlePlacementContentReady");
        if (placement.IsContentAvailable())
        {
        }
        else
        {
            Debug.Log("C#: no content");
        }
    }

    public void HandlePlacementContentShow(TJPlacement placement)
    {
    }
    public void ShowContents()
    {
        // Needs SetStart first. When content is unavailable or not yet ready, nothing is shown and
        // the caller gets no signal.
        if(tapjoy.IsContentAvailable() == true)
        {
            if (tapjoy.IsContentReady())
            {
                tapjoy.ShowContent();
            }else
            {
            }
        } else
        {
        }
    }
}
