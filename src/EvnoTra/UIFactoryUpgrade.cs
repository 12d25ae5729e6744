/*
 * Shows the upgrade offer for one factory. OpenPanel stores the data and fills in the next level's
 * profit, capacity and image along with the current level's build time and cost. Update keeps the
 * button enabled only while the cost is affordable, and confirming starts the upgrade, notifies
 * the swipe page and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIFactoryUpgrade : MonoBehaviour
    {
        private FactoryData factoryData;

        public Text EarningRateText;
        public Text MaxCapacityText;
        public Text BuildTimeText;
        public Text UpgradeCostText;

        public Image FactoryImage;

        public Button UpgradeButton;

        private void Update()
        {
            if (factoryData != null)
                UpgradeButton.interactable = FactoriesManager.Instance.CanUpgradeFactory(factoryData);
        }

        public void OpenPanel(FactoryData data)
        {
            gameObject.SetActive(true);

            factoryData = data;

            UpgradeButton.interactable = FactoriesManager.Instance.CanUpgradeFactory(data);


            BuildTimeText.text = "BUILD TIME: " + NumberFormater.Time(data.UpgradeTimers[data.Lvl], "INSTANT");

			// The Lvl + 1 lookups require a next-level entry in BaseFactoryProfit,
			// BaseFactoryCapacity and FactoryImage.
			EarningRateText.text = "EARNINGS RATE: " + NumberFormater.Currency (FactoriesManager.Instance.CalculateFactoryProfit(data, 1)) + "/s";

            MaxCapacityText.text = "MAX CAPACITY: " + NumberFormater.Currency(data.BaseFactoryCapacity[data.Lvl + 1]);

            UpgradeCostText.text = NumberFormater.Currency(data.UpgradeCosts[data.Lvl]);

            FactoryImage.sprite = data.FactoryImage[data.Lvl + 1];
        }

        public void UpgradeFactory()
        {
            FactoriesManager.Instance.UpgradeFactory(factoryData);
            UISwipablesManager.Instance.FactoryUpgradeStarted(factoryData.ID);

			AudioManager.Instance.PlayBuy();

            ClosePanel();
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);

            // Clearing the data stops Update from polling until the panel is opened again.
            factoryData = null;
        }

    }
}
