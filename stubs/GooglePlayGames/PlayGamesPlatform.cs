// Stand-in for Google Play Games (a sign-in service, namespace GooglePlayGames): no one signs in;
// achievement progress reported to it is kept so that it can be read back.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        sealed class User : ILocalUser
        {
            public string userName { get { return ""; } }
            public bool authenticated { get { return false; } }
        }

        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get; } = new User();
        public void Authenticate(Action<bool> callback, bool silent) { callback?.Invoke(false); }
        public void SignOut() { }
        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            Progress[id] = progress;
            callback?.Invoke(true);
        }
        public void ShowAchievementsUI() { Debug.Log("Play Games: achievements shown"); }
    }
}
