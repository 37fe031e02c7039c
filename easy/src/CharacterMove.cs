using UnityEngine;

/// <summary>
/// The ladder game's runner: walks in the direction the ladder tiles give it until told to stop.
/// </summary>
public class CharacterMove : MonoBehaviour {

	public float Speed = 3f;
	private Vector3 Direction = Vector3.zero;

	void Awake() {
		StaticUIInfor.CRM = this.gameObject.GetComponent<CharacterMove>();
	}

	void Update() {
		transform.position += Direction * Speed * Time.deltaTime;
	}

	/// <summary>
	/// Vector3.zero stops the runner. A turn puts it back on the ladder's line across its new way.
	/// </summary>
	public void Move(Vector3 direction) {
		Vector3 pos = transform.position;
		if (direction.x != 0) {
			pos.z = Mathf.Round(pos.z);
		}
		if (direction.z != 0) {
			pos.x = Mathf.Round(pos.x);
		}
		transform.position = pos;
		Direction = direction;
	}
}
