/*
 * Plays a rewarded ad through AdsDisplyManager and, when the callback fires, shows the stored
 * reward and extends the timer at the stored index.
 */
using UnityEngine;

namespace EvnoTra
{
    public class RewardManager : Singleton<RewardManager>
    {
        public UIReward RewardUI;

        RewardData currentReward;
        int currentRewardIndex;

        public void SetReward(RewardData data)
        {
            currentReward = data;
        }

        public void WatchRewardedAd(RewardData data, int rewardIndex)
        {
            currentReward = data;
            currentRewardIndex = rewardIndex;
            // DisplayReward runs as the callback, so it reads the reward and index stored just
            // above.
            AdsDisplyManager.Instance.ShowNewAd(DisplayReward);      
        }

        void DisplayReward()
        {
            RewardUI.SetReward(currentReward);
            // The value is in seconds: 900 seconds is 15 minutes.
            GameManager.RewardTimers[currentRewardIndex] += 900; // 15 minutes
        }
    }
}
