using UnityEngine;
using TapjoyUnity;

/// <summary>
/// Answers Tapjoy's balance response while enabled: a positive balance becomes lives through
/// TapJoyManager, which then spends it; otherwise the listener turns itself off.
/// </summary>
public class TapJoyGetCurrency : MonoBehaviour {

	private TapJoyManager TJM;

	void Awake() {
		TJM = this.gameObject.GetComponent<TapJoyManager>();
	}

	void OnEnable() {
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
	}

	void OnDisable() {
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
	}

	private void HandleGetCurrencyBalanceResponse(string currencyName, int balance) {
		if (balance > 0) {
			TJM.SetLife(balance, true);
		}
		else {
			TJM.SetOnDisable();
		}
	}
}
