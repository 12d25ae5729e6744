/*
 * Covers a factory's page with a locked panel until its data is unlocked, showing the name, base
 * profit and unlock price. The build button calls FactoriesManager.Unlock, and the panel is then
 * re-evaluated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UILockedFactory : MonoBehaviour
    {
        public Button BuildButton;
        public GameObject LockedPanel;

        public Text FactoryName;
        public Text FactoryEarningsRate;
        public Text FactoryCost;

        public Image CityBackground;
        public GameObject Gradient;

        private FactoryData factoryData;

        public void Initialize(FactoryData data)
        {
            factoryData = data;

            FactoryName.text = factoryData.FactoryName;

            // Shows the raw profit for the current level, unformatted.
            FactoryEarningsRate.text = "+$" + factoryData.BaseFactoryProfit[data.Lvl] + "/S";

            FactoryCost.text = NumberFormater.Currency(factoryData.BaseFactoryCost);

            UpdateLockedPanel();
        }

        public void Unlock()
        {
            FactoriesManager.Instance.Unlock(factoryData);

            UpdateLockedPanel();
        }

        public void UpdateLockedPanel()
        {
            if (!factoryData.Unlocked)
                LockedPanel.SetActive(true);
            else
                LockedPanel.SetActive(false);

            // Follows the same rule as Unlock: a balance equal to the cost is enough.
            if (factoryData.BaseFactoryCost > GameManager.CurrentBalance)
                BuildButton.interactable = false;
            else
                BuildButton.interactable = true;
        }
    }
}
