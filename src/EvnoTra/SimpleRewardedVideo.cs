using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// The speed-up button of a stadium card: a watched ad shortens that stadium's build.
    /// </summary>
    public class SimpleRewardedVideo : MonoBehaviour
    {
        private FactoryData factoryData;

        public void SetAd(FactoryData data)
        {
            factoryData = data;
        }

        public void WatchAd()
        {
            AdsDisplyManager.Instance.ShowNewAd(SpeedUp);
        }

        private void SpeedUp()
        {
            FactoriesManager.Instance.SpeedUpUpgrading(factoryData);
        }
    }
}
