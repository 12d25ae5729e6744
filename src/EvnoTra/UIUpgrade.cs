/*
 * Shows one factory's upgrade row: its name, its automation state and the next upgrade to buy. The
 * next upgrade is the first entry in Upgrades that is not Unlocked. The button handlers only call
 * FactoriesManager, so the display changes only when UpdateUI is called afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIUpgrade : MonoBehaviour
    {
        public FactoryData FD;
        public Text FactoryNameText;
        public Text AutomatedText;
        public Text UpgradeText;
        public Button UpgradeButton;
        public Button AutomateButton;
        public UpgradesData[] Upgrades;

        /// <summary>
        /// Cached by InitializeUI and UpdateUI, and null once every entry in Upgrades is Unlocked.
        /// </summary>
        private UpgradesData currentUpgrade;

        public void InitializeUI()
        {
            currentUpgrade = GetCurrentUpgrade();
            FactoryNameText.text = FD.FactoryName.ToString();
            SetAutomate();
            SetUpgrade();
        }

        public void UpdateUI()
        {
            currentUpgrade = GetCurrentUpgrade();
            SetUpgrade();
            SetAutomate();
        }

        /// <summary>
        /// Passes the cached upgrade, so the upgrade sent is the one from the last refresh.
        /// </summary>
        public void UpgradeFactoryMultiplier()
        {
            FactoriesManager.Instance.UpgradeMultiplier(FD, currentUpgrade);
        }

        public void AutomateFactory()
        {
            FactoriesManager.Instance.Automate(FD);
        }

        private void SetAutomate()
        {
            if (FD.Automated)
            {
                AutomatedText.text = "Automated";
            }
            else
            {
                AutomatedText.text = FD.AutomateDescription.ToString();
            }
        }

        /// <summary>
        /// A null upgrade means all upgrades are unlocked, so the label reads Max Level and the
        /// button is disabled.
        /// </summary>
        private void SetUpgrade()
        {
            if (currentUpgrade != null)
            {
                UpgradeText.text = currentUpgrade.Description;
                UpgradeButton.interactable = true;
            }
            else
            {
                UpgradeText.text = "Max Level";
                UpgradeButton.interactable = false;
            }
        }

        /// <summary>
        /// Array order is the purchase order, and an empty array returns null.
        /// </summary>
        private UpgradesData GetCurrentUpgrade()
        {
            foreach (UpgradesData upgrade in Upgrades)
                if (!upgrade.Unlocked)
                    return upgrade;

            return null;
        }
    }
}
