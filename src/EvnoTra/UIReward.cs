/*
 * Shows one reward's image, description and amount label, then resolves it on request. SetReward
 * must run before ResolveReward, because SetReward stores the RewardData that ResolveReward hands
 * control back to; the amount label is chosen by RewardType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIReward : MonoBehaviour
    {
        public Image RewardImage;
        public Text RewardDescription;
        public Text RewardAdmount;

        /// <summary>
        /// Holds the data from the last SetReward call and stays null until then.
        /// </summary>
        private RewardData RewardData;
        public void SetReward(RewardData Data)
        {
            gameObject.SetActive(true);
            RewardImage.sprite = Data.RewardImage;
            RewardDescription.text = Data.RewardDescription;
            RewardData = Data;

            // Most types show the raw Amount, such as x5. CurrencyByLvl multiplies Amount by
            // GameManager.CurrentResourceA, so Amount 10 at 3 shows x30. DoubleIdle ignores Amount
            // and shows GameManager.Idleprofits. Types without their own case, such as Chest, fall
            // to the default.
            switch(Data.Reward)
            {
                case RewardType.Currency:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.CurrencyByLvl:
                    RewardAdmount.text = "x" + (Data.Amount * GameManager.CurrentResourceA).ToString();
                    break;
                case RewardType.DoubleIdle:
                    RewardAdmount.text = "x" + GameManager.Idleprofits.ToString();
                    break;
                case RewardType.CurrencyMultipler:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.Gems:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.WoodenChest:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.IronChest:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.GoldChest:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.Item:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;
                case RewardType.SkillExp:
                    // Shows the skill name at Data.Index in QuestDataManager.SkillNames instead of
                    // an amount.
                    RewardAdmount.text = "+" + QuestDataManager.Instance.SkillNames[Data.Index];
                    break;
                case RewardType.QuestTime:
                    RewardAdmount.text = "-15 MIN";
                    break;
                default:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;

            }
        }

        /// <summary>
        /// Hides the entry first, then lets RewardData apply the reward's effect.
        /// </summary>
        public void ResolveReward()
        {
            gameObject.SetActive(false);
            RewardData.ResolveReward();
        }
    }
}
