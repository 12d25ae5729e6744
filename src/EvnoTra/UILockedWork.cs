/*
 * A locked panel for a job with the same show-until-unlocked logic and unlock call as the factory
 * version. It labels BaseFactoryCost as the level needed and enables the button by comparing that
 * cost with CurrentResourceA rather than with the balance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UILockedWork : MonoBehaviour
    {
        public Button UnlockButton;
        public GameObject LockedPanel;

        public Text JobTitle;
        public Text JobPayment;
        public Text LVLRequirement;

        private FactoryData JobData;

        /// <summary>
        /// Initialize must run before Unlock or UpdateLockedPanel, because both use the stored
        /// data.
        /// </summary>
        public void Initialize(FactoryData data)
        {
            JobData = data;

            JobTitle.text = JobData.FactoryName;

            JobPayment.text = "+$" + JobData.BaseFactoryProfit[data.Lvl] + "/s";

            LVLRequirement.text = "LEVEL NEEDED: " + JobData.BaseFactoryCost.ToString();

            UpdateLockedPanel();
        }

        public void Unlock()
        {
            FactoriesManager.Instance.Unlock(JobData);

            UpdateLockedPanel();
        }

        public void UpdateLockedPanel()
        {
            if (!JobData.Unlocked)
                LockedPanel.SetActive(true);
            else
                LockedPanel.SetActive(false);

            if (JobData.BaseFactoryCost > GameManager.CurrentResourceA)
                UnlockButton.interactable = false;
            else
                UnlockButton.interactable = true;
        }
    }
}
