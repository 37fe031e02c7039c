using UnityEngine;

/// <summary>
/// The advice (help) popup: its pages, shown from the first each time the popup opens.
/// </summary>
public class AdviceController : MonoBehaviour {

	public GameObject[] Pages;

	void Awake() {
		StaticUIInfor.ADC = this.gameObject.GetComponent<AdviceController>();
	}

	public void SetStart() {
		for (int i = 0; i < Pages.Length; i++) {
			Pages[i].SetActive(i == 0);
		}
	}
}
