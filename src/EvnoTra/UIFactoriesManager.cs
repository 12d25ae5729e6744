/*
 * Keeps the arrays of factory and upgrade rows in the scene, initialises each row once when the
 * scene starts, refreshes them all on request, and routes profit displays through one shared icon
 * burster.
 */
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Forwards initialisation and refresh calls to every UIFactory and UIUpgrade row.
    /// </summary>
    public class UIFactoriesManager : Singleton<UIFactoriesManager>
    {
        public IconsBurster CurrencyBurster;

        public UIFactory[] UIFactories;

        public UIUpgrade[] UIUpgrades;

        private void Start()
        {
            // ReSharper disable once ForCanBeConvertedToForeach
            foreach (var uiFactory in UIFactories) uiFactory.InitializeUI();
            foreach (var uiUpgrade in UIUpgrades) uiUpgrade.InitializeUI();
        }
        /// <summary>
        /// Passes value and amount to the burster; only the Work panel plays the coin sound, so
        /// bursts shown on other panels are silent.
        /// </summary>
        public void DisplayProfitsByIconsBurst(double value, int amount)
        {
            CurrencyBurster.BurstIcons(value, amount);
            if (UIPanelsManager.Instance.GetActivePanelType() == PanelType.Work)
                AudioManager.Instance.PlayCoin();
        }

        public void UpdateUIs()
        {
            // ReSharper disable once ForCanBeConvertedToForeach
            foreach (var uiFactory in UIFactories) uiFactory.UpdateUI();
            foreach (var uiUpgrade in UIUpgrades) uiUpgrade.UpdateUI();
        }
    }
}
