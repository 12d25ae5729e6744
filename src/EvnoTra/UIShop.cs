/*
 * Shop panel that shows gem prices, buys and opens chests, and adds gems. Buying spends the
 * level's price from ShopChest.ChestsCosts and adds a chest to GameManager.CurrentChests; opening
 * passes the level to ShopChest, which consumes the chest and runs the reward popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIShop : MonoBehaviour, IUIPanel
    {
        public Text[] GemsCostsTexts;
        public float[] GemsCosts;

        public PanelType UIPanelType;


        public void InitializePanel()
        {
            // Loops over GemsCostsTexts, so GemsCosts needs at least that many entries.
            for (int i = 0; i < GemsCostsTexts.Length; i++)
                GemsCostsTexts[i].text = GemsCosts[i].ToString();
        }


        public void UpdatePanel()
        {
        }

        public void BuyChest(int chestLevel)
        {
            // Exactly enough gems is sufficient; with too few, nothing changes and no sound plays.
            if (GameManager.CurrentGems >= ShopChest.Instance.ChestsCosts[chestLevel])
            {
                GameManager.CurrentGems -= ShopChest.Instance.ChestsCosts[chestLevel];
                GameManager.CurrentChests[chestLevel]++;

                AudioManager.Instance.PlayBuy();
            }
        }


        public void OpenChest(int chestLevel)
        {
            // Checked here as well so the open-chest sound only plays when a chest exists.
            if (GameManager.CurrentChests[chestLevel] > 0)
            {
                ShopChest.Instance.OpenChest(chestLevel);

                UpdatePanel();

                AudioManager.Instance.PlayOpenChest();
            }
        }

        /// <summary>
        /// Each BuyGems method adds its fixed amount, from 20 up to 1000, and plays the buy sound.
        /// </summary>
        public void BuyGems1()
        {
            GameManager.CurrentGems += 20;

            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems2()
        {
            GameManager.CurrentGems += 50;

            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems3()
        {
            GameManager.CurrentGems += 125;

            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems4()
        {
            GameManager.CurrentGems += 400;

            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems5()
        {
            GameManager.CurrentGems += 1000;

            AudioManager.Instance.PlayBuy();
        }

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);

            UpdatePanel();
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
