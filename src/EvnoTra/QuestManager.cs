/*
 * Runs the timed quest minigame. StartNewQuest resets the counters and sets questRunning. Each
 * time currentTimer reaches QuestSpeed, Update either shows a new panel of four random buttons or,
 * after PanelsPerRound panels, scores the round. After Rounds rounds it calls QuestCompleted,
 * which grants skill experience scaled by the score. UIQuest reports clicks through
 * GetButtonClick, which moves roundPoints. Every counter here is shared between Update, the click
 * handler and the scoring methods, and StartNewQuest must run before Update so that questData is
 * set.
 */
using UnityEngine;
using EvnoTra;

namespace EvnoTra {
    /// <summary>
    /// Handles main quest display/gameplay loop, receveing inputs from UI, updates results.
    /// </summary>
    public class QuestManager : Singleton<QuestManager> {
        public UIQuest QuestUI;
        public GameObject QuestPanel;
        /// <summary>
        /// A value of 1 marks a button that must be clicked and 0 one that must not; SetNewButtons
        /// fills it and GetButtonClick reads it.
        /// </summary>
        int[] buttonsValues = new int[4];
        QuestData questData;
        int roundPoints;
        /// <summary>
        /// Counts every correct button across all panels of the current round, not just the last
        /// panel, and is reset only after the round is scored.
        /// </summary>
        int roundMaxPoints;
        int buttonsToClick;
        int buttonsClicked;
        int panelCounter;
        int finishedRounds;
        float questScoreResult;

        bool questRunning;
        bool startDisplayed;

        float currentTimer;

        /// <summary>
        /// The button counters are left as they are here, because Update resets them before each
        /// new panel.
        /// </summary>
        public void StartNewQuest(QuestData _questData) {
            QuestPanel.SetActive(true);
            questData = _questData;
            panelCounter = 0;
            finishedRounds = 0;
            roundMaxPoints = 0;
            roundPoints = 0;
            buttonsClicked = 0;
            questScoreResult = 0;

            QuestUI.UpdateScoreSlider(0, questData.Rounds);
            QuestUI.SetNewSprite(questData);

            currentTimer = 0;
            questRunning = true;
        }

        /// <summary>
        /// Each correct click adds a point and each wrong click takes one away, so roundPoints can
        /// drop below zero. UIQuest disables a button once it is clicked, so each button counts
        /// only once per panel.
        /// </summary>
        public void GetButtonClick(int index) { // input from ui
            if (buttonsValues[index] == 1) {
                roundPoints++;
                buttonsClicked++;
                AudioManager.Instance.PlayUnlockWork();

            }
            else {
                roundPoints--;
                AudioManager.Instance.PlayBad();
            }

            // The timer jump only happens once every correct button on the panel has been found.
            if (buttonsClicked >= buttonsToClick)
                currentTimer += 100; // so it updates immidiately
        }

        public void AddBonusScore() {
            QuestUI.ShowQuestResult(questData, questScoreResult);
        }



        /// <summary>
        /// The reward for each skill is SkillsRewards[i] times the score. For example, 100 times
        /// 0.85 gives 85. The loop runs over MaxSkillExp.Length, so SkillsRewards needs at least
        /// that many entries.
        /// </summary>
        void QuestCompleted() { 
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++) {
                GameManager.AddSkillExp((questData.SkillsRewards[i] * questScoreResult), i);
            }
            StatsManager.Instance.AddValue(StatType.Quests, 1);

            questRunning = false;
            // Clearing startDisplayed makes the next quest show READY again.
            startDisplayed = false;
            QuestUI.ShowQuestResult(questData, questScoreResult);
            TutorialManager.Instance.ActivateStep("questAd");
        }

        void GoodRound() {
            QuestUI.DisplayGoodResult();
            AddQuestScore(1);
        }

        void NormalRound() {
            QuestUI.DisplayNormalResult();
            AddQuestScore(0.8f);
        }

        void BadRound() {
            QuestUI.DisplayBadResult();
            AddQuestScore(0.5f);
        }

        /// <summary>
        /// Each round adds its weight divided by Rounds. With 4 rounds, a good round adds 0.25 and
        /// a normal round adds 0.2, so four good rounds give 1.0. The second slider value is the
        /// number of rounds left after this one.
        /// </summary>
        void AddQuestScore(float score) {
            questScoreResult += (score / questData.Rounds);
            QuestUI.UpdateScoreSlider(questScoreResult, (questData.Rounds - (finishedRounds + 1)));
        }

        void CalculateRoundResult() {
            // Example: three panels with 2, 1 and 2 correct buttons make roundMaxPoints 5.
            // Clicking all five plus one wrong button gives 4/5 = 0.8, which is then compared
            // against the quest's two thresholds.
            float completionPercent = (float)roundPoints / roundMaxPoints;

            if (completionPercent >= questData.GreatResultLevel)
                GoodRound();
            else if (completionPercent <= questData.BadResultLevel)
                BadRound();
            else
                NormalRound();

            // The ResourceB cost is spread over the rounds in double division. For example, a
            // requirement of 10 over 4 rounds takes 2.5 per round.
            GameManager.CurrentResourceB -= questData.QuestResourceBReq / questData.Rounds;
        }

        void SetNewButtons() {
            int _value = 0;
            for (int i = 0; i < 4; i++) {
                // The integer Random.Range excludes its upper bound, so each button is 0 or 1.
                _value = Random.Range(0, 2);
                buttonsValues[i] = _value;

                QuestUI.SetButton(i, buttonsValues[i]);

                if (_value == 1) {
                    roundMaxPoints++;
                    buttonsToClick++;
                }
            }

            // With no correct button the panel is rolled again. The counters are not changed,
            // because they only rise on a 1.
            if (buttonsToClick == 0) // fixes bug when there's no right choice on round start
                SetNewButtons();
        }

        void Update() {
            if (questRunning) {
                if (startDisplayed == false) {
                    startDisplayed = true;
                    QuestUI.DisplayStart();
                }

                // The timer grows with frame time until it reaches QuestSpeed, so every step below
                // happens once per QuestSpeed seconds.
                if (currentTimer < questData.QuestSpeed) {
                    currentTimer += Time.deltaTime;
                    return;
                }
                else {
                    currentTimer = 0;

                    if (finishedRounds < questData.Rounds) {
                        // A round takes PanelsPerRound ticks showing panels plus one more tick to
                        // hide the buttons and score the round.
                        if (panelCounter < questData.PanelsPerRound) {
                            QuestUI.SetButtonsVisibilty(true);

                            buttonsClicked = 0;
                            buttonsToClick = 0;
                            SetNewButtons();
                            panelCounter++;
                        }
                        else {
                            QuestUI.SetButtonsVisibilty(false);

                            CalculateRoundResult();

                            roundMaxPoints = 0;
                            roundPoints = 0;
                            panelCounter = 0;
                            finishedRounds++;
                        }
                    }
                    else
                        QuestCompleted();
                }
            }
        }
    }
}
