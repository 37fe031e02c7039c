using UnityEngine;

/// <summary>
/// Camera of the ladder game: follows the runner during a run and goes back to the world map
/// view when the run ends.
/// </summary>
public class CameraMove : MonoBehaviour {

	public Transform Runner;
	public Vector3 Offset = new Vector3(0f, 10f, 0f);
	private Vector3 WorldPos;
	private bool Follow;

	void Awake() {
		StaticUIInfor.CM = this.gameObject.GetComponent<CameraMove>();
	}

	void LateUpdate() {
		if (Follow) {
			transform.position = Runner.position + Offset;
		}
	}

	public void SetCamera(bool flag) {
		if (flag && !Follow) {
			WorldPos = transform.position;
		}
		else if (!flag && Follow) {
			transform.position = WorldPos;
		}
		Follow = flag;
	}
}
