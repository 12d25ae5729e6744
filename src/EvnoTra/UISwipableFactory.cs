/*
 * Drives one swipeable page that pairs a collecting factory with its connected shop factory. SetUI
 * binds both data objects, and UpdateUI repaints the stored currency, upgrade button, shop price,
 * earning rate and build progress. The button handlers forward taps, collection, shop purchases
 * and gem finishes to FactoriesManager. UISwipablesManager calls UpgradingStarted,
 * UpgradingFinished and FactoryEarnedCurrency by the factory's ID to switch the build panel and
 * burst profit icons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
// ReSharper disable ForCanBeConvertedToForeach
// ReSharper disable RedundantCheckBeforeAssignment

// ReSharper disable CompareOfFloatsByEqualityOperator

namespace EvnoTra
{
    public class UISwipableFactory : MonoBehaviour
    {
        /// <summary>
        /// Both fields are set only in SetUI, which must run before any other method.
        /// </summary>
        private FactoryData factoryData;
        private FactoryData shopFactoryData;

        public Image FactoryImage;
        public Image CityBackground;

        public Text FactoryName;
        public Text MaxCapacityText;
        public Text CollectedCurrency;
        public Button CollectButton;

        public Image ShopImage;
        public Text ShopName;
        public Text ShopEarningsRate;
        public Text ShopUpgradeCost;
        public Button ShopUpgradeButton;

        public GameObject BuildingPanel;
        public GameObject UpgradeButton;

        public Image BuildingBar;
        public Text BuildingTime;

        public Text SppedUpTimer;
        public Button FinishWithGemsButton;
        public Text GemsCostToFinish;

        public SimpleRewardedVideo RewardedVideo;

        public IconsBurster MainBurster;
        public IconsBurster ShopBurster;

        public void SetUI(FactoryData data, FactoryData shopData) {
            factoryData = data;
            shopFactoryData = shopData;

            FactoryImage.sprite = data.FactoryImage[data.Lvl];

            // The shop always shows its first image, whatever its level.
            ShopImage.sprite = shopFactoryData.FactoryImage[0];
            ShopName.text = shopFactoryData.FactoryName;

            MaxCapacityText.text = "MAX CAPACITY " + NumberFormater.Currency(factoryData.BaseFactoryCapacity[factoryData.Lvl]);

            RewardedVideo.SetAd(data);

            // Only opens the build panel; UpgradingFinished is what closes it.
            if (factoryData.Upgrading)
            {
                BuildingPanel.SetActive(true);
            }

            UpdateUI();
        }

        public void UpdateUI()
        {
            CollectButton.interactable = factoryData.CurrentCurrency > 0;

            CollectedCurrency.text = NumberFormater.Currency(factoryData.CurrentCurrency);
            
            // Level 5 is where UpdateUI stops offering upgrades, the same level at which
            // FactoriesManager opens its completion popup.
            if (factoryData.Lvl >= 5 || !factoryData.Unlocked || factoryData.Upgrading)
            {
                UpgradeButton.SetActive(false);
            } else {
                UpgradeButton.SetActive(true);
            }
            
            if (factoryData.Unlocked)
                FactoryName.text = factoryData.FactoryName;

            
            // The shop's price and rate come from GetNextFactoryCost and CalculateProfitPerSecond,
            // so the rate reads 0 while the shop is stopped.
            ShopUpgradeButton.interactable = CanBuy(shopFactoryData);
            ShopUpgradeCost.text = NumberFormater.Currency(FactoriesManager.Instance.GetNextFactoryCost(shopFactoryData));
            ShopEarningsRate.text = NumberFormater.Currency(FactoriesManager.Instance.CalculateProfitPerSecond(shopFactoryData));
			
            if (factoryData.Upgrading)
            {
                // The bar fill is elapsed time over total build time; for example, 250 of 1000
                // shows a quarter full.
                BuildingBar.fillAmount = factoryData.UpgradeTimer / factoryData.UpgradeTimers[factoryData.Lvl];
                BuildingTime.text = NumberFormater.Time(GetRemainingUpgradeTime(), "COMPLETED");

                FinishWithGemsButton.interactable = GameManager.CurrentGems >= FactoriesManager.Instance.GetFinishWithGemsPrice(factoryData);
                GemsCostToFinish.text = FactoriesManager.Instance.GetFinishWithGemsPrice(factoryData).ToString();

                // The factory image stays hidden for the whole build and only UpgradingFinished
                // shows it again.
                FactoryImage.gameObject.SetActive(false);

                // The same 3600 threshold as SpeedUpUpgrading picks which speed-up label is shown.
                if (factoryData.UpgradeTimers[factoryData.Lvl] >= 3600)
                    SppedUpTimer.text = "10:00";
                else
                SppedUpTimer.text = "5:00";
            }
        }

        public void OnFactoryTap()
        {
            FactoriesManager.Instance.FactoryTapped(factoryData);
        }

        private float GetRemainingUpgradeTime()
        {
            return factoryData.UpgradeTimers[factoryData.Lvl] - factoryData.UpgradeTimer;
        }

        /// <summary>
        /// Bursts one icon worth a single cycle's profit, taken from the shop data when the flag is
        /// true and from the main factory otherwise.
        /// </summary>
        public void FactoryEarnedCurrency(bool showInRootFactory)
        {
            if (showInRootFactory)
                ShopBurster.BurstIcons(FactoriesManager.Instance.CalculateFactoryProfit(shopFactoryData), 1);
            else
                MainBurster.BurstIcons(FactoriesManager.Instance.CalculateFactoryProfit(factoryData), 1);
        }

        public void OpenUpgradePanel()
        {
            UISwipablesManager.Instance.OpenUpgradePanel(factoryData);
        }

        public void CollectCurrency()
        {
            FactoriesManager.Instance.GatherFactoryCurrency(factoryData);
        }

        /// <summary>
        /// Allows a balance equal to the price, whereas BuyFactories needs the multiplier's cost
        /// strictly below the balance and otherwise buys the most it can afford.
        /// </summary>
        public bool CanBuy(FactoryData data)
        {
            return GameManager.CurrentBalance >= FactoriesManager.Instance.GetNextFactoryCost(data);
        }
        
        public void UpgradeShop()
        {
            if (CanBuy(shopFactoryData))
                FactoriesManager.Instance.BuyFactories(shopFactoryData);
        }

        public void FinishWithGems()
        {
            FactoriesManager.Instance.FinishUpgradeWithGems(factoryData);
        }

        public void UpgradingStarted()
        {
            BuildingPanel.SetActive(true);
            UpgradeButton.SetActive(false);
        }

        public void UpgradingFinished()
        {
            BuildingPanel.SetActive(false);
            FactoryImage.gameObject.SetActive(true);

            // The button reappears while the new level is below the image count; UpdateUI's
            // level-5 rule hides it again on the next refresh.
            if (factoryData.Lvl < factoryData.FactoryImage.Length)
                UpgradeButton.SetActive(true);
						
            FactoryImage.sprite = factoryData.FactoryImage[factoryData.Lvl];
			
            MaxCapacityText.text = "MAX CAPACITY " + NumberFormater.Currency(factoryData.BaseFactoryCapacity[factoryData.Lvl]);
        }
    }
}
