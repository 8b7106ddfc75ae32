// Stands in for NiobiumStudios' Daily Rewards. A small working replacement written from the game's
// calls: the reward clock is now + dailyRewards.debugTime, and UpdateUI works out from it and the
// last claim kept in PlayerPrefs which day's reward is due, shows it (prints it) and records it as
// claimed; a day skipped starts the run again at day 1.
using System;
using System.Globalization;
using UnityEngine;

namespace NiobiumStudios
{
    [Serializable]
    public class DailyRewards
    {
        /// <summary>Shifts the reward clock (the game adds a day to it).</summary>
        [NonSerialized]
        public TimeSpan debugTime;
    }

    public class DailyRewardsInterface : MonoBehaviour
    {
        const string LastClaimKey = "NiobiumStudios.DailyRewards.LastClaimTime";
        const string LastDayKey = "NiobiumStudios.DailyRewards.LastRewardDay";
        const int Days = 7;

        public DailyRewards dailyRewards = new DailyRewards();

        public void UpdateUI()
        {
            if (dailyRewards == null) dailyRewards = new DailyRewards();
            DateTime now = DateTime.Now + dailyRewards.debugTime;
            string stored = PlayerPrefs.GetString(LastClaimKey, "");
            DateTime lastClaim;
            int day = 1;
            if (stored != "" && DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastClaim))
            {
                int daysSince = (now.Date - lastClaim.Date).Days;
                if (daysSince <= 0)
                {
                    TimeSpan wait = lastClaim.Date.AddDays(1) - now;
                    Debug.Log("[DailyRewards] Day " + PlayerPrefs.GetInt(LastDayKey, 1) + " reward already claimed; next one in " + wait.ToString(@"hh\:mm\:ss"));
                    return;
                }
                if (daysSince == 1) day = PlayerPrefs.GetInt(LastDayKey, 0) % Days + 1;
            }
            Debug.Log("[DailyRewards] Day " + day + " reward is due");
            PlayerPrefs.SetString(LastClaimKey, now.ToString("o", CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt(LastDayKey, day);
        }
    }
}
