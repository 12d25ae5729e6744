// Stand-ins for Firebase Analytics (prints each event through the engine's log) and for the
// Gamelogic extensions' Version attribute.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventUnlockAchievement = "unlock_achievement";

        public static void LogEvent(string name)
        {
            UnityEngine.Debug.Log("Analytics event: " + name);
        }
    }
}

namespace Gamelogic.Extensions.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VersionAttribute : Attribute
    {
        public VersionAttribute(int major, int minor, int patch = 0)
        {
        }
    }
}
