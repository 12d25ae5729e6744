using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    /// <summary>
    /// The items panel: one amount text and one use button per ItemsManager.ItemsData entry, and
    /// the burster that shows a newly rolled item. A use button is on only while its item is held.
    /// </summary>
    public class ItemsPanelUI : Singleton<ItemsPanelUI>, IUIPanel
    {
        public IconsBurster ItemBurster;
        public Text[] ItemsAmountTexts;
        public Button[] UseButtons;

        public PanelType UIPanelType;

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            UpdatePanel();
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);

            UpdatePanel();
        }

        public void UpdatePanel()
        {
            for (int i = 0; i < ItemsManager.Instance.ItemsData.Length; i++)
            {
                ItemsAmountTexts[i].text = ItemsManager.Instance.ItemsData[i].Amount.ToString();
                UseButtons[i].interactable = ItemsManager.Instance.ItemsData[i].Amount > 0;
            }
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
