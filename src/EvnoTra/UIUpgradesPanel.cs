/*
 * Upgrades screen that builds one UIUpgradeTab for each entry of UpgradesManager.AllUpgrades under
 * ParentTransform, and refreshes every tab when it opens or updates. InitializePanel must run
 * before OpenPanel or UpdatePanel, because the tab list is created only there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIUpgradesPanel : MonoBehaviour, IUIPanel
    {
        public UIUpgradeTab UpgradeTab;
        public PanelType UIPanelType;
        public Transform ParentTransform;

        private List<UIUpgradeTab> upgradeTabs;
        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            upgradeTabs = new List<UIUpgradeTab>();
            foreach(UpgradesData data in UpgradesManager.Instance.AllUpgrades)
            {
                // Passing false keeps the prefab's local position and scale under the parent
                // instead of its world placement.
                UIUpgradeTab newTab = Instantiate(UpgradeTab, ParentTransform, false);
                newTab.InitializeUI(data);
                upgradeTabs.Add(newTab);
            }
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);
            UpdatePanel();
        }

        public void UpdatePanel()
        {
            foreach (UIUpgradeTab tab in upgradeTabs)
            {
                tab.UpdateUI();
            }
        }
    }
}
