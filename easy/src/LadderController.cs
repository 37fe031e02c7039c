using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the ladder (daily reward) game: NumberOn builds a board through MapLoad, numbers its
/// arrival tiles and starts the runner; Reset clears the board and closes the popup.
/// </summary>
public class LadderController : MonoBehaviour {

	// The board loader; its object stays off between runs, and each enable builds a new board.
	public MapLoad Ladder;
	// Where the runner enters the board.
	public Transform StartPoint;

	void Awake() {
		StaticUIInfor.LC = this.gameObject.GetComponent<LadderController>();
	}

	/// <summary>
	/// The game is offered once a day (the user's ladder flag); without it nothing starts.
	/// </summary>
	public void NumberOn() {
		if (!StaticUIInfor.UC.GetLadderflag()) {
			StaticUIInfor.UI.OnOKPopup("OffLadderGame");
			return;
		}
		Ladder.gameObject.SetActive(true);

		// Rewards 0-3 (Life10, Life20, Life30, Empty) go round the arrival tiles from a random start.
		int reward = Random.Range(0, 4);
		foreach (Transform tile in Ladder.GetParent().transform) {
			if (tile.gameObject.CompareTag("ArrivalLadderTIle")) {
				tile.GetComponent<LadderType>().SetIndemnificationNum(reward);
				reward = (reward + 1) % 4;
			}
		}
		StaticUIInfor.CRM.transform.position = StartPoint.position;
		StaticUIInfor.CRM.Move(Vector3.back);
		StaticUIInfor.CM.SetCamera(true);
	}

	public void SetIndemnificationLife(int life) {
		StaticUIInfor.WMC.LifeAdd(life);
	}

	public void Reset() {
		StaticUIInfor.CRM.Move(Vector3.zero);
		StaticUIInfor.CM.SetCamera(false);
		if (Ladder.gameObject.activeSelf) {
			Ladder.TileReset();
			Ladder.gameObject.SetActive(false);
		}
		StaticUIInfor.UI.OffIndemnificationPopUp();
	}
}
