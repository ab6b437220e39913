// Stand-in for the AppsFlyer attribution SDK, not rebuilt: its calls do nothing.
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appId) { }
    public static void init(string key, string callbackObject) { }
}
