/*
 * Drives one rewarded-ad button. WatchAd hands AdReward and AdIndex to RewardManager, and UpdateAd
 * records whether an ad is available, then redraws the button. Unless InfiniteWatch is set, the
 * button also waits for GameManager.RewardTimers[AdIndex] to reach zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace EvnoTra
{
    public enum AdRewardType
    {
        DoubleIdle,
        DoubleTimer,
        SpeedUpgrade,
        ExtraCurrency,
        FactoryCompleted,
    }

    public class WatchAdBar : MonoBehaviour
    {
        public RewardData AdReward;
        public Text TimerText;
        public Button WatchAdButton;
        public bool InfiniteWatch;
        /// <summary>
        /// Index into GameManager.RewardTimers, also sent along with the reward.
        /// </summary>
        public int AdIndex;

        private bool AdAvalible;
        public void WatchAd()
        {
            RewardManager.Instance.WatchRewardedAd(AdReward, AdIndex);
        }

        public void UpdateAd(bool value)
        {
            AdAvalible = value;
            CheckIfCanDisplayAd();
        }

        /// <summary>
        /// The display changes only when UpdateAd is called, since this class never counts the
        /// timer down.
        /// </summary>
        private void CheckIfCanDisplayAd()
        {
            if(InfiniteWatch)
            {
                if(AdAvalible)
                {
                    TimerText.text = "READY";
                    WatchAdButton.interactable = true;
                }
                else
                {
                    TimerText.text = "NO ADS";
                    WatchAdButton.interactable = false;
                }
            }
            else
            {
                if(AdAvalible && GameManager.RewardTimers[AdIndex] <= 0f )
                {
                    TimerText.text = "READY";
                    WatchAdButton.interactable = true;
                }                   
                else
                {
                    // Seconds become unpadded minutes and seconds, so 125 shows 2:5. This branch
                    // also runs when no ad is available and the timer is at zero, which shows 0:0.
                    TimerText.text = Mathf.Floor(GameManager.RewardTimers[AdIndex] / 60f).ToString() + ":" + Mathf.Floor(GameManager.RewardTimers[AdIndex] % 60f).ToString();
                    WatchAdButton.interactable = false;
                }
            }
        }
    }
}
