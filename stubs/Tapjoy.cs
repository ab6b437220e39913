// Stand-in for the Tapjoy offer-wall SDK (TapjoyUnity), not rebuilt: never connected, no content
// ready, no balance.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static bool IsConnected { get { return false; } }
        public static void GetCurrencyBalance() { }
        public static void SpendCurrency(int amount) { }
    }

    public class TJPlacement
    {
        public static TJPlacement CreatePlacement(string eventName) { return new TJPlacement(); }
        public bool IsContentReady() { return false; }
        public void RequestContent() { }
    }
}
