// Stand-in for Heathen's Steamworks integration: an achievement is only marked unlocked for the
// run (no sign-in service here). The Steamworks namespace is imported but unused.
using UnityEngine;

namespace Steamworks { }

namespace HeathenEngineering.SteamworksIntegration
{
    public class AchievementObject : ScriptableObject
    {
        public string apiName;
        public bool IsAchieved { get; private set; }

        public void Unlock() => IsAchieved = true;
    }
}
