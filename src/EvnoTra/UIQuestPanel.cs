/*
 * Manages the quest list panel. InitializePanel creates one list item per quest and hides those
 * whose ResourceA requirement is not yet met. Each UpdatePanel shows the items that have become
 * reachable, refreshes every row and fills the skill bars and texts. InitializePanel must run
 * before OpenPanel or UpdatePanel, because it creates questListItems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvnoTra;

namespace EvnoTra {
    /// <summary>
    /// Quests UI script 
    /// </summary>
    public class UIQuestPanel : Singleton<UIQuestPanel>, IUIPanel {
        public UIQuestListItem ItemPrefab;
        public Transform ItemsParent;
        public Image[] SkillValuesBars;
        public Text[] SkillLvlsTexts;
        public Text[] SkillProgressTexts;

        public PanelType UIPanelType;

        List<UIQuestListItem> questListItems;



        public void InitializePanel() {
            questListItems = new List<UIQuestListItem>();

            foreach (var item in QuestDataManager.Instance.QuestDataObjects) {
                UIQuestListItem newItem = Instantiate(ItemPrefab, ItemsParent, false);
                newItem.InitializeQuest(item);

                questListItems.Add(newItem);
                newItem.UpdateQuest();

                // Hidden items stay in the list, so UpdatePanel can show them later.
                if (IsQuestVisible(item) == false) {
                    newItem.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Visibility depends only on the ResourceA requirement; ResourceB plays no part.
        /// </summary>
        public bool IsQuestVisible(QuestData data) {
            if (data.QuestResourceAReq <= (GameManager.CurrentResourceA)) {
                return true;
            }
            return false;
        }

        public PanelType GetPanelType() {
            return UIPanelType;
        }

        public void OpenPanel() {
            gameObject.SetActive(true);
            UpdatePanel();
        }

        public void UpdatePanel() {
            foreach (var item in questListItems) {
                // Items are only ever shown here and never hidden again.
                if ((item.gameObject.activeSelf == false) && (IsQuestVisible(item.QuestData))) {
                    item.gameObject.SetActive(true);
                }

                item.UpdateQuest();
            }

            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++) {
                // The bar fills with current over max experience. For example, 30 of 120 fills
                // 0.25 and prints "30/120".
                SkillValuesBars[i].fillAmount = (float)(GameManager.CurrSkillExp[i] / GameManager.MaxSkillExp[i]);
                SkillProgressTexts[i].text = Mathf.Floor((float)GameManager.CurrSkillExp[i]) + "/" + GameManager.MaxSkillExp[i].ToString("0");
                SkillLvlsTexts[i].text = "LVL " + GameManager.CurrentSkillsLvl[i];
            }
        }

        public void ClosePanel() {
            gameObject.SetActive(false);
        }
    }
}
