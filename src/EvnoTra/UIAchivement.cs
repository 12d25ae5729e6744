/*
 * Shows one achievement card for a StatData record and pays its gem reward when accepted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIAchivement : MonoBehaviour
    {
        public Text Description;
        public Text GemsBonus;
        public Image AchivementImage;

        private StatData currentData;


        public void NewAchivment(StatData data)
        {
            currentData = data;

            // Title and reward are picked by the current AchivementLevel, so both arrays need an
            // entry for that level.
            Description.text = data.AchivmentTitle[data.AchivementLevel];
            GemsBonus.text = "+" + data.AchivmentReward[data.AchivementLevel];
            AchivementImage.sprite = data.AchivementImage;

            gameObject.SetActive(true);
        }

        public void AcceptAchivement()
        {
            // The reward is read before AchivementUIManager is told, so it matches the level the
            // card showed.
            GameManager.CurrentGems += currentData.AchivmentReward[currentData.AchivementLevel];

            gameObject.SetActive(false);

            AchivementUIManager.Instance.AchivementAccepted(currentData);
        }
    }
}
