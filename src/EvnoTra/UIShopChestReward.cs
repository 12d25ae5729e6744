/*
 * Fills one reward card in ShopChest's popup and forwards the player's confirm back to ShopChest.
 * SetReward sets the image and description, keeps the RewardData, and writes an amount text whose
 * form depends on RewardType.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace EvnoTra
{
    public class UIShopChestReward : MonoBehaviour
    {
        public Image RewardImage;

        public Text RewardDescription;

        public Text RewardAdmount;


        private RewardData RewardData;


        public void SetReward(RewardData Data)
        {
            RewardImage.sprite = Data.RewardImage;
            RewardDescription.text = Data.RewardDescription;
            // Kept for ResolveReward, which hands it back to ShopChest.ResolveReward.
            RewardData = Data;



            switch (Data.Reward)
            {
                case RewardType.Currency:
                    RewardAdmount.text = "x" + Data.Amount.ToString();
                    break;

                case RewardType.CurrencyByLvl:
                    // Scaled by GameManager.CurrentResourceA: Amount 5 with CurrentResourceA 3
                    // reads x15.
                    RewardAdmount.text = "x" + (Data.Amount * GameManager.CurrentResourceA).ToString();
                    break;

                case RewardType.DoubleIdle:
                    // Shows the current idle profits rather than Amount.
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
                    // Shows the skill name at Data.Index instead of a count, so Index must be a
                    // valid SkillNames position.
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

        public void ResolveReward()
        {
            // ShopChest applies whichever reward is at its current index, then shows the next card
            // or closes the popup.
            ShopChest.Instance.ResolveReward(RewardData);
        }
    }
}
