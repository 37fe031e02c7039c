/*
 * Ties Tapjoy virtual currency to the world map's life count. SetLife adds lives and saves through
 * the world map controller, then spends the same amount of currency. SpendPoint refreshes the
 * balance, disables the currency component, enables it again 0.2 s later, and refreshes once more.
 */
using UnityEngine;
using System.Collections.Generic;
using TapjoyUnity;

public class TapJoyManager : MonoBehaviour {
	private int TapJoySeeds;
    private bool bCurrency;
    private WorldMapController WMC;
    public TapJoyGetCurrency currency;
    // Use this for initialization
	void Start () {
        WMC = StaticUIInfor.WMC;
    }
	
    private void ShowOfferwall()
    {
        Tapjoy.GetCurrencyBalance();
        Tapjoy.ShowOffers();
    }

    public void TapJoyGetCurrency()
    {
        Tapjoy.GetCurrencyBalance();
    }

    public void TapJoySpenDCurrency()
    {
        StartCoroutine(SpendPoint());
    }

    private System.Collections.IEnumerator SpendPoint()
    {
        Tapjoy.GetCurrencyBalance();
        yield return new WaitForSeconds(1f);
        currency.enabled = false;
        yield return new WaitForSeconds(0.2f);
        currency.enabled = true;
        Tapjoy.GetCurrencyBalance();
    }

    public void SetLife(int life, bool blive)
    {
        WMC.LifeAdd(life);
        WMC.SaveUser();
        Tapjoy.SpendCurrency(life);
        // When blive is true, the currency component stays disabled after spending.
        bCurrency = blive;
        if (bCurrency)
        {
            currency.enabled = false;
        }
    }

    public void SetOnDisable()
    {
        currency.enabled = false;
    }
}
