/*
 * Swaps its Image sprite to match UIProgressManager's level: it draws the current level on Start
 * and redraws each time progressGainedDelegate fires until it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIProgressElement : MonoBehaviour
    {
        public Sprite[] ProgressImages;

        private int progressLevel;

       
        void Start()
        {



            if (UIProgressManager.Instance != null)
            {
                UIProgressManager.Instance.progressGainedDelegate += UpdateUI;
            }

            UpdateUI(UIProgressManager.Instance.GetCurrentLevel());
        }

        private void OnDestroy()
        {
            if (UIProgressManager.Instance != null)
            {
                UIProgressManager.Instance.progressGainedDelegate -= UpdateUI;
            }
        }

        void UpdateUI(int level)
        {
            // The level indexes ProgressImages directly, so it must lie from 0 to Length - 1.
            GetComponent<Image>().sprite = ProgressImages[level];
        }
    }
}
