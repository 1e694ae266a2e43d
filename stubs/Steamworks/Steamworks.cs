// Stand-in for Heathen's Steamworks integration: an achievement is only marked unlocked for the
// run (no sign-in service here) and logged as it is set, where Steam would show it. The Steamworks
// namespace is imported but unused.
using UnityEngine;

namespace Steamworks { }

namespace HeathenEngineering.SteamworksIntegration
{
    public class AchievementObject : ScriptableObject
    {
        public string apiName;
        public bool IsAchieved { get; private set; }

        public void Unlock()
        {
            if (!IsAchieved)
                Debug.Log("Achievement unlocked: " + apiName);
            IsAchieved = true;
        }
    }
}
