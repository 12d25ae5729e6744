/*
 * Drives one buyable factory row. It shows FD's name, level image, owned count, next price and
 * cycle progress, and forwards Buy and timer-bar clicks to FactoriesManager. It repaints whenever
 * the balance changes or UI loading completes, and it subscribes to those events only while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIFactory : MonoBehaviour
    {
        private const string StoreBuyButtonStr = "Buy ";

        [Header("--- UI Settings ---")]
        public Text FactoryName;

        public Image FactoryImage;

        public Text FactoryCountText;

        public Slider ProgressSlider;

        public Text BuyButtonText;

        public Button BuyButton;

        [Space]
        [Header("--- Managing Settings ---")]
        public FactoryData FD;

        public Sprite FactoryIcon;

        public GameObject ManagerPanel;

        /// <summary>
        /// The subscriptions are paired with OnDisable, so a disabled or destroyed row is not
        /// called back.
        /// </summary>
        private void OnEnable()
        {
            GameManager.OnUpdateBalance += UpdateUI;

            UIManager.OnLoadUIComplete += UpdateUI;
        }

        private void OnDisable()
        {
            GameManager.OnUpdateBalance -= UpdateUI;

            UIManager.OnLoadUIComplete -= UpdateUI;
        }

        private void Update()
        {
            if (FD.Running && GameManager.CurrentState == State.Running)
            {

                // The slider runs from 0 to 1 over a cycle; for example, 4 s into a 10 s cycle
                // shows 0.4. It freezes while the game state is not Running.
                ProgressSlider.value = FD.CurrentTimer / FD.CompletionTimer;
            }

            if (!FD.Running)
            {
                ProgressSlider.value = 0;
            }
        }
        

        public void InitializeUI()
        {
            FactoryName.text = FD.FactoryName;

            FactoryImage.sprite = FD.FactoryImage[FD.Lvl];
        }

        public void UpdateUI()
        {
            var cg = transform.GetComponent<CanvasGroup>();

            // A locked row stays hidden and non-interactive until the next purchase becomes
            // affordable. From then on FD.Unlocked stays set, so the row remains visible even if
            // the balance later drops.
            if (!FD.Unlocked && !GameManager.CanBuy(FactoriesManager.Instance.GetNextFactoryCost(FD)))
            {
                cg.interactable = false;
                cg.alpha = 0;
            }
            else
            {
                cg.interactable = true;
                cg.alpha = 1;
                FD.Unlocked = true;
            }

            if (GameManager.CanBuy(FactoriesManager.Instance.GetNextFactoryCost(FD)))
            {
                BuyButton.interactable = true;
            }
            else
            {
                BuyButton.interactable = false;
            }
            
            BuyButtonText.text = StoreBuyButtonStr + GameManager.FormatNumber(FactoriesManager.Instance.GetNextFactoryCost(FD));
            
			FactoryCountText.text = FD.FactoryCount.ToString();
        }

        public void BuyStoreOnClick()
        {
            FactoriesManager.Instance.BuyFactories(FD);
        }

        public void OnTimerClick()
        {
            FactoriesManager.Instance.OnStartTimer(FD);//onClick for timerbar
            UIManager.Instance.UpdateUI();
        }
    }
}
