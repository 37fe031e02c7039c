// Stand-in for the engine (UnityEngine): Social and its platform interfaces. The default platform
// signs no one in and only keeps the progress reported to it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } }
    public interface ILocalUser : IUserProfile { bool authenticated { get; } }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter { internal static class Namespace { } }

namespace UnityEngine
{
    public static class Social
    {
        sealed class Local : ILocalUser
        {
            public string userName { get { return ""; } }
            /// <summary>
            /// The local user is never authenticated in this stub, which offers no Authenticate
            /// call, unlike Unity, where authenticated turns true once authentication succeeds.
            /// </summary>
            public bool authenticated { get { return false; } }
        }
        sealed class Default : ISocialPlatform
        {
            public ILocalUser localUser { get; } = new Local();
            public void ReportProgress(string id, double progress, Action<bool> callback) { callback?.Invoke(false); }
            public void ShowAchievementsUI() { }
        }

        public static ISocialPlatform Active = new Default();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
