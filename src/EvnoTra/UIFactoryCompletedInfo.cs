/*
 * Opens an animated popup for a finished factory and tells how many factories are still short of
 * level 5.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace EvnoTra
{
    public class UIFactoryCompletedInfo : Singleton<UIFactoryCompletedInfo>
    {
        public GameObject FactoryCompletedPanel;
        public RectTransform ContainerToScale;
        public Image FactoryImage;
        public Text FactoriesLeft;
        public void Open(Sprite factorySprite)
        {
            FactoryCompletedPanel.SetActive(true);

            PopUpAnimator.Instance.ShowUp(ContainerToScale);

            FactoryImage.sprite = factorySprite;

            // Counts down from 12 for each factory at Lvl 5; for example three such factories give
            // the text with 9 left, and twelve give the completion message.
            int factoriesLeft = 12;

            foreach (FactoryData fD in FactoriesManager.Instance.FDs)
            {
                if (fD.Lvl == 5)
                {
                    factoriesLeft -= 1;
                }
            }

            if (factoriesLeft == 0)
            {
                FactoriesLeft.text = "YOU HAVE BUILT ALL STADIUMS. NOW WE ARE READY FOR CHAMPIONSHIPS!";
            }
            else
            {
                FactoriesLeft.text = "YOU HAVE " + factoriesLeft.ToString() + " STADIUMS LEFT. KEEP GOING!";
            }

        }
    }
}
