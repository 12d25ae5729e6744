/*
 * Handles the UI side of the quest minigame. It forwards button clicks to QuestManager, shows
 * round text with DOTween fade and scale sequences, and drives one SpriteAnimator per quest. It
 * also fills the score slider and builds the result bars. QuestManager calls into it for every
 * display change, and SetNewSprite must run before any StartAnimation call.
 */
using UnityEngine;
using EvnoTra;
using UnityEngine.UI;
using DG.Tweening;

namespace EvnoTra {
    public class UIQuest : MonoBehaviour {
        public QuestManager Manager;
        public Button[] Buttons;
        public Sprite[] ButtonImages;
        public Color[] ButtonColors;
        public GameObject QuestResultPanel;

        public UIQuestResultBar[] QuestResultBars;

        public GameObject ButtonsPanel;
        public Text RoundText;
        public Text RoundLeftText;
        public Image QuestScoreSlider;

        Sequence textFadeIn;
        Sequence textFadeOut;

        public Transform AnimationAnchor;
        SpriteAnimator spriteAnimation;


        /// <summary>
        /// Empty placeholder sequences; each fade later replaces the field with a new one.
        /// </summary>
        void Start() {
            textFadeIn = DOTween.Sequence();
            textFadeOut = DOTween.Sequence();
        }

        /// <summary>
        /// The button is disabled before the click is forwarded, so it cannot score twice on the
        /// same panel until SetButton enables it again.
        /// </summary>
        public void ButtonClicked(int index) {
            Buttons[index].interactable = false;
            Manager.GetButtonClick(index);
        }

        public void SetButton(int buttonIndex, int iconType) {
            Buttons[buttonIndex].interactable = true;
            // iconType comes from QuestManager as 0 or 1, so ButtonImages needs at least two
            // sprites.
            Buttons[buttonIndex].image.sprite = ButtonImages[iconType];
        }

        public void CloseQuest() {
            // The fade-out tween is started before the object is deactivated.
            FadeOutText();
            gameObject.SetActive(false);
            QuestResultPanel.SetActive(false);
        }

        public void UpdateScoreSlider(float fill, int rounds) {
            QuestScoreSlider.fillAmount = fill;
            RoundLeftText.text = rounds + " ROUNDS LEFT";
        }

        public void ShowQuestResult(QuestData data, float completionPercent) {
            QuestResultPanel.SetActive(true);

            // The largest reward starts from 0 and is passed to every bar, so the bars can be
            // drawn relative to the biggest reward.
            double maxReward = 0;

            foreach (var item in data.SkillsRewards)
            {
                if (item > maxReward)
                    maxReward = item;
            }

            // All bars are hidden first, so only skills with a nonzero reward show up again below.
            foreach (var item in QuestResultBars)
                item.gameObject.SetActive(false);

            // The loop runs over MaxSkillExp.Length, so QuestResultBars and SkillsRewards need at
            // least that many entries.
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++) { // assigning rewards
                if (data.SkillsRewards[i] != 0) {
                    QuestResultBars[i].InitializeUI(data, i, completionPercent, maxReward);
                }
            }
        }

        public void UpdateScoreResult(QuestData data, float completionPercent) {

        }

        public void SetButtonsVisibilty(bool value) {
            ButtonsPanel.SetActive(value);
            // Every show or hide of the buttons also starts the text fade-out.
            NextRound();
        }

        public void DisplayGoodResult() {
            RoundText.text = "GOOD";
            FadeInText();
            // The animation gets 0.6 as its timer multiplier, while a slow round uses 1.5.
            StartAnimation(0.6f);
        }

        public void DisplayBadResult() {
            RoundText.text = "SLOW";
            FadeInText();
            StartAnimation(1.5f);
        }

        public void DisplayStart() {
            RoundText.text = "READY";
            FadeInText();
        }

        /// <summary>
        /// Only the animation starts; RoundText keeps whatever it showed before.
        /// </summary>
        public void DisplayNormalResult() {
            StartAnimation(1);
        }

        public void NextRound() {
            FadeOutText();
        }


        /// <summary>
        /// Each fade builds a new sequence, as a sequence that has begun playing takes no more
        /// tweens; the text is scaled after its fade.
        /// </summary>
        void FadeInText() {
            textFadeIn = DOTween.Sequence();
            textFadeIn.Append(RoundText.DOFade(1, 1));
            // The scale to 2x is inserted at the 1-second mark and runs for 1 second.
            textFadeIn.Insert(1, RoundText.gameObject.transform.DOScale(new Vector3(2, 2, 2), 1));
        }

        void FadeOutText() {
            textFadeOut = DOTween.Sequence();
            textFadeOut.Append(RoundText.DOFade(0, 0.8f));
            // The fade lasts 0.8 seconds, and the shrink to half size begins at 1 second.
            textFadeOut.Insert(1, RoundText.gameObject.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1));
        }

        /// <summary>
        /// Requires spriteAnimation to have been created by SetNewSprite. The animation plays three
        /// cycles at the given multiplier.
        /// </summary>
        void StartAnimation(float speed) {
            spriteAnimation.Running = true;
            spriteAnimation.CycleLoops = 3;
            spriteAnimation.TimerMultiplier = speed;
        }

        public void SetNewSprite(QuestData data) {
            // The previous quest's animation is destroyed, so only one instance exists under
            // AnimationAnchor.
            if (spriteAnimation != null)
                Destroy(spriteAnimation.gameObject);

            spriteAnimation = Instantiate(data.QuestAnimation, AnimationAnchor);
        }
        public void AddScoreBonus() {
            // Two gems are taken only when at least two are held; otherwise nothing changes.
            if (GameManager.CurrentGems >= 2)
                GameManager.CurrentGems -= 2;
        }
    }
}
