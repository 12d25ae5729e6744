/*
 * Fills one skill row of a quest result: MaxRewardBar shows the full reward and CurrRewardBar the
 * earned share, both scaled by maxSkill. With reward 40, completion 0.5 and maxSkill 80, the bars
 * fill 0.5 and 0.25 and the label reads 20/40.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIQuestResultBar : MonoBehaviour
    {
        public Image CurrRewardBar;
        public Image MaxRewardBar;
        public Text RewardSkillValue;

        public void InitializeUI(QuestData data, int index, float completionPercent, double maxSkill)
        {
            gameObject.SetActive(true);
            MaxRewardBar.fillAmount = (float)(data.SkillsRewards[index] / maxSkill);
            CurrRewardBar.fillAmount = (float)(data.SkillsRewards[index] * completionPercent / maxSkill);
            RewardSkillValue.text = Mathf.Floor((float)(data.SkillsRewards[index] * completionPercent)) + "/" + data.SkillsRewards[index];
        }
    }
}
