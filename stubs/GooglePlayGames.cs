// Stand-in for the Google Play Games plugin and Unity's Social API (a sign-in service), not
// rebuilt: nobody is signed in, sign-in fails, progress reports fail, the achievements UI shows
// nothing.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated;
        public string userName = "";
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public UnityEngine.SocialPlatforms.LocalUser localUser { get { return UnityEngine.Social.localUser; } }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { return Instance; }
        public void Authenticate(Action<bool> callback, bool silent) { callback(false); }
        public void SignOut() { }
        public void ReportProgress(string achievementId, double progress, Action<bool> callback) { callback(false); }
        public void ShowAchievementsUI() { }
    }
}
