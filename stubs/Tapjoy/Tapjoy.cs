// Stand-in for the Tapjoy SDK (an ad service, namespace TapjoyUnity): no ad is shown. The currency
// balance starts at 0; only a test's own call (AddCurrency) adds to it. Balance requests answer
// through the SDK's balance-response event.
using System;
using System.Collections.Generic;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        static int balance;
        public static int OffersShown { get; private set; }

        public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
        public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;

        /// <summary>For tests only: the offerwall's earnings.</summary>
        public static void AddCurrency(int amount) { balance += amount; }
        public static int Balance { get { return balance; } }
        public static void ResetForTests() { balance = 0; OffersShown = 0; }

        /// <summary>
        /// Answers at once, with a fixed currency name and the local balance, whereas the real
        /// Tapjoy SDK asks its server and answers later.
        /// </summary>
        public static void GetCurrencyBalance() { OnGetCurrencyBalanceResponse?.Invoke("seed", balance); }
        /// <summary>
        /// Only lowers the local balance, never below 0. The real SDK sends a spend request and
        /// reports the outcome through its own response event.
        /// </summary>
        public static void SpendCurrency(int amount) { balance = Math.Max(0, balance - amount); }
        public static void ShowOffers() { OffersShown++; UnityEngine.Debug.Log("Tapjoy: offerwall shown"); }
    }

    public class TJPlacement
    {
        public delegate void RequestSuccessHandler(TJPlacement placement);
        public delegate void RequestFailureHandler(TJPlacement placement, string error);
        public delegate void ContentReadyHandler(TJPlacement placement);
        public delegate void ContentShowHandler(TJPlacement placement);
        public static event RequestSuccessHandler OnRequestSuccess;
        public static event RequestFailureHandler OnRequestFailure;
        public static event ContentReadyHandler OnContentReady;
        public static event ContentShowHandler OnContentShow;
        public static readonly List<string> Shown = new List<string>();

        readonly string name;
        bool requested;
        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }
        public string GetName() { return name; }
        public void RequestContent()
        {
            requested = true;
            OnRequestSuccess?.Invoke(this);
            OnContentReady?.Invoke(this);
        }
        public bool IsContentAvailable() { return requested; }
        public bool IsContentReady() { return requested; }
        public void ShowContent()
        {
            if (!requested) { OnRequestFailure?.Invoke(this, "no content requested"); return; }
            Shown.Add(name);
            UnityEngine.Debug.Log("Tapjoy: placement " + name + " shown");
            OnContentShow?.Invoke(this);
        }
    }
}
