/*
 * Shows one level-based upgrade with its level, bonus, cost and a buy button. InitializeUI binds
 * the data and sets the texts that never change. UpdateUI redraws whatever depends on level and
 * balance, and BuyUpgrade spends the current level's cost before raising the level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIUpgradeTab : MonoBehaviour
    {
        [HideInInspector]
        public UpgradesData Data;
        public Image UpgradeImage;
        public Image ProgressBar;
        public Text NameText;
        public Text Description;
        public Text UpgradeLVL;
        public Text UpgradeCost;
        public Button BuyButton;

        public GameObject UpgradeBox;
        public GameObject MaxLvlBox;

        public void InitializeUI(UpgradesData data)
        {
            Data = data;
            UpgradeImage.sprite = Data.Image;
            NameText.text = Data.Name;
            Description.text = Data.Description;
            UpdateUI();
        }

        public void UpdateUI()
        {
            // The float cast stops integer levels from truncating, so level 3 of 10 fills 0.3.
            ProgressBar.fillAmount = (float)Data.Lvl / Data.MaxLvl;

            // The bonus is Lvl times Multiplayer. Most types show it as a percentage (Lvl 3 at
            // 0.05 gives +15%), while MaxResourceB shows a plain amount (Lvl 3 at 10 gives +30).
            if(Data.UpgradeType != Upgrade.MaxResourceB)
                UpgradeLVL.text = "+" + (Data.Lvl * Data.Multiplayer * 100f).ToString() + "%";
            else
                UpgradeLVL.text = "+" + (Data.Lvl * Data.Multiplayer).ToString();

            // Costs is indexed by the current level, so it needs one entry for each level below
            // MaxLvl.
            if (Data.Lvl < Data.MaxLvl)
            {
                UpgradeCost.text = NumberFormater.Currency(Data.Costs[Data.Lvl], 1);
                 BuyButton.interactable = CanAfford();
                UpgradeBox.SetActive(true);
                MaxLvlBox.SetActive(false);
            }
            else
            {
                UpgradeBox.SetActive(false);
                MaxLvlBox.SetActive(true);
            }
        }

        public void BuyUpgrade()
        {
            if (CanAfford())
            {
                // The cost is taken off as a negative balance change.
                GameManager.AddToBalance(-Data.Costs[Data.Lvl]);
                Data.Lvl++;
                UpdateUI();

                // A MaxResourceB purchase raises the cap at once by one Multiplayer step.
                if(Data.UpgradeType == Upgrade.MaxResourceB)
                {
                    UpgradesManager.Instance.AddMaxResourceB(Data);
                }
            }
        }

        private bool CanAfford()
        {
            return GameManager.GetCurrentBalance() >= Data.Costs[Data.Lvl];
        }
    }
}
