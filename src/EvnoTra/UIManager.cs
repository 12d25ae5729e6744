/*
 * Writes GameManager's balances into the HUD texts; each UpdateUI call also has the factory,
 * swipable and progress managers refresh their own UIs and every ad bar show whether an ad is
 * loaded. At Start it opens the idle-profit panel only when GameManager.Idleprofits is above zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    /// <summary>
    /// The HUD: balance, gems, level, energy and earnings per second. UpdateUI also refreshes the
    /// factory rows, the stadium cards, the ad bars and the progress element.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        public static event Action OnLoadUIComplete;

        public Text BalanceText;
        public Text GemsText;
        public Text ResourceAText;
        public Text ResourceBText;
        public Text EarningsPerSecondText;

        public WatchAdBar[] AdBars;

        public UIIdleProfits IdleProfits;

        private void Start()
        {
            if (GameManager.Idleprofits > 0)
                IdleProfits.Init();

            if (OnLoadUIComplete != null)
                OnLoadUIComplete();
        }

        public void UpdateUI()
        {
            BalanceText.text = NumberFormater.Currency(GameManager.CurrentBalance);
            GemsText.text = GameManager.CurrentGems.ToString("0");
            ResourceAText.text = GameManager.CurrentResourceA.ToString("0");
            // The current energy is floored while the maximum is rounded by the "0" format: 7.8 of
            // 10 shows as 7/10.
            ResourceBText.text = Mathf.Floor((float)GameManager.CurrentResourceB) + "/" + GameManager.MaxResourceB.ToString("0");
            EarningsPerSecondText.text = NumberFormater.Currency(GameManager.EarningsPerSecond) + "/s";

            UIFactoriesManager.Instance.UpdateUIs();
            UISwipablesManager.Instance.UpdateUIs();

            foreach (WatchAdBar adBar in AdBars)
                adBar.UpdateAd(AdsDisplyManager.Instance.IsAdLoaded());

            UIProgressManager.Instance.ProgressGained();
        }
    }
}
