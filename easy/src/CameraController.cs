using UnityEngine;

/// <summary>
/// World-map camera: follows the player's drag while no popup is open, keeps its place across
/// scene loads and moves to a chapter.
/// </summary>
public class CameraController : MonoBehaviour {

	// Where the camera was when the user was last saved; the next world map starts there.
	private static Vector3? SavedPos;
	// Drag follows the touch only while no popup is open.
	private bool CtrlFlag = true;
	private Vector2 LastTouch;

	void Awake() {
		StaticUIInfor.WCC = this.gameObject.GetComponent<CameraController>();
	}

	void Start() {
		if (SavedPos.HasValue) {
			transform.position = SavedPos.Value;
		}
	}

	void Update() {
		if (!CtrlFlag || Input.touchCount != 1) {
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Moved) {
			Vector3 pos = transform.position;
			transform.position = new Vector3(pos.x - (touch.position.x - LastTouch.x) * 0.01f, pos.y, pos.z - (touch.position.y - LastTouch.y) * 0.01f);
		}
		LastTouch = touch.position;
	}

	public void SetWorldCameraCtrlFlag(int popupCount) {
		CtrlFlag = popupCount <= 0;
	}

	public void SetCameraPos() {
		SavedPos = transform.position;
	}

	/// <summary>
	/// Centres the camera over a chapter icon, keeping its height.
	/// </summary>
	public void SetCameraUpdate(Vector3 target) {
		transform.position = new Vector3(target.x, transform.position.y, target.z);
	}
}
