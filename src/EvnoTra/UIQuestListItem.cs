/*
 * Shows one quest in the quest list. InitializeQuest fills the texts and reward panels and shows
 * either the unlock panel or the start panel. UpdateQuest then checks the button states against
 * GameManager resources and the quest's cooldown timer. UnlockQuest swaps the panels, and
 * StartQuest resets the cooldown and hands the quest to QuestManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvnoTra;

namespace EvnoTra {
    public class UIQuestListItem : MonoBehaviour {
        public Text QuestName;
        public Text TimeText;
        public Text ResourceBStartReq;
        public Text ResourceAReq;
        public Text ResourceBReq;
        public Text StartButtonText;
        public QuestData QuestData;
        public Button StartQuestButton;
        public Button UnlockQuestButton;
        public GameObject UnlockPanel;
        public GameObject StartPanel;
        public GameObject ClockTimer;

        public GameObject[] MaxSkillsPanels;
        public Text[] MaxSkillsValues;


        public void InitializeQuest(QuestData questData) {
            QuestData = questData;
            QuestName.text = questData.QuestTitle;
            ResourceAReq.text = questData.QuestResourceAReq.ToString();
            ResourceBReq.text = questData.QuestResourceBReq.ToString();

            // The loop runs over exactly 5 skills, so SkillsRewards, MaxSkillsPanels and
            // MaxSkillsValues each need five entries. Panels for zero rewards are left as they are
            // in the prefab.
            for (int i = 0; i < 5; i++) {
                if (questData.SkillsRewards[i] > 0) {
                    MaxSkillsPanels[i].SetActive(true);
                    
                    MaxSkillsValues[i].text = "+" + questData.SkillsRewards[i];
                }
            }

            if (questData.Unlocked)
                SetStartPanel();
            else
                SetUnlockPanel();

            UpdateQuest();
        }

        void SetStartPanel() {
            UnlockPanel.SetActive(false);
            StartPanel.SetActive(true);
        }

        void SetUnlockPanel() {
            UnlockPanel.SetActive(true);
            StartPanel.SetActive(false);
        }

        public void UpdateQuest() {
            if (QuestData.Unlocked == false) {
                // Unlocking compares the ResourceA requirement against the current amount, but the
                // ResourceB requirement against MaxResourceB rather than the current ResourceB.
                if (QuestData.QuestResourceAReq <= GameManager.CurrentResourceA &&
                    QuestData.QuestResourceBReq <= GameManager.MaxResourceB)
                    UnlockQuestButton.interactable = true;
                else
                    UnlockQuestButton.interactable = false;

                // Locked quests skip the timer and start-button logic entirely.
                return;
            }

            ResourceBStartReq.text = QuestData.QuestResourceBReq.ToString();

            // The quest is ready once QuestDataManager has raised its timer to QuestRefreshTimer.
            // Only then is the current ResourceB checked.
            if (QuestData.QuestCurrentTimer >= QuestData.QuestRefreshTimer) { // timer is ready
                TimeText.text = "READY";
                ClockTimer.SetActive(false);
                if (QuestData.QuestResourceBReq <= GameManager.CurrentResourceB) { // enough energy
                    StartQuestButton.interactable = true;
                    StartButtonText.text = "TRAIN NOW!";
                }
                else { // not enough energy
                    StartButtonText.text = "NO ENERGY";
                    StartQuestButton.interactable = false;
                }
            }
            else { // if cooldown
                ClockTimer.SetActive(true);
                StartQuestButton.interactable = false;
                StartButtonText.text = "RESTING";
                TimeText.text = ShowRemainingTime(QuestData.QuestRefreshTimer, QuestData.QuestCurrentTimer);
            }
        }


        /// <summary>
        /// Remaining time above 4000 seconds shows as hours: 7200 gives "2.0 H". Below that it
        /// shows minutes and seconds: 125 gives "02:05", and 3700 gives "61:40".
        /// </summary>
        string ShowRemainingTime(float finishTime, float currentTime) {
            finishTime -= currentTime;

            if (finishTime <= 0)
                return ("READY");

            if (finishTime > 4000)
                return (finishTime / 3600).ToString("0.0") + " H";

            if (finishTime > 0)
                return (Mathf.Floor(finishTime / 60).ToString("00") + ":" + Mathf.Floor(finishTime % 60).ToString("00"));

            return (finishTime.ToString("0"));
        }

        public void UnlockQuest() {
            QuestData.Unlocked = true;
            SetStartPanel();
        }


        public void StartQuest() {
            // Resetting the timer here starts the cooldown that UpdateQuest shows as RESTING.
            QuestData.QuestCurrentTimer = 0;
            QuestManager.Instance.StartNewQuest(QuestData);
        }
    }
}
