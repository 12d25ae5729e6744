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

        }


        public void UpdatePanel()
        {
        }

        public void BuyChest(int chestLevel)
        {

        }


        public void OpenChest(int chestLevel)
        {
            if (GameManager.CurrentChests[chestLevel] > 0)
            {
                ShopChest.Instance.OpenChest(chestLevel);

                UpdatePanel();

                AudioManager.Instance.PlayOpenChest();
            }
        }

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
