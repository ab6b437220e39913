// Stand-in for the Tapjoy offer-wall SDK (TapjoyUnity), not rebuilt: connected, no offer content
// ready. It holds the player's offer-wall balance (0 unless a test sets it), answers a balance
// request with it and lowers it on a spend.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        /// <summary>The player's offer-wall currency: no offers are done here, so only a test sets it.</summary>
        public static int balance;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static bool IsConnected { get { return true; } }
        public static void GetCurrencyBalance() { OnGetCurrencyBalanceResponse?.Invoke("currency", balance); }
        public static void SpendCurrency(int amount) { balance -= amount; }
    }

    public class TJPlacement
    {
        public static TJPlacement CreatePlacement(string eventName) { return new TJPlacement(); }
        public bool IsContentReady() { return false; }
        public void RequestContent() { }
    }
}
