/*
 * Turns a stored chest into a random set of rewards and walks the player through them one at a
 * time. OpenChest spends one chest of the given level from GameManager.CurrentChests, fills
 * currentRewards from the three reward pools, starts that level's chest animation and shows the
 * first reward in the popup. Each reward card then calls ResolveReward, which applies the reward
 * at currentRewardIndex and either shows the next one or closes the popup and rewinds the index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra 
{
    public class ShopChest : Singleton<ShopChest>
    {
        public RewardData[] NormalRewards;
        public RewardData[] RareRewards;
        public RewardData[] EpicRewards;

        public GameObject ChestRewardsPopup;

        public UIShopChestReward RewardUI;

        public SpriteAnimator[] ChestAnimations;

        public float[] ChestsCosts;

        public string[] ChestDescriptions;


        private int currentRewardIndex;

        private List<RewardData> currentRewards;

        private int ChestAmount;

        public void OpenChest(int chestLevel)
        {
            // A fresh list each call, so an empty list after the switch means nothing was drawn:
            // either the level is not 0, 1 or 2, or no chest of that level is left.
            currentRewards = new List<RewardData>();

            switch (chestLevel)
            {
                case 0:
                    if(GameManager.CurrentChests[chestLevel] > 0)
                    {
                        // Level 0 yields three rewards, one rare and two normal; level 1 yields
                        // four and level 2 five. Draws are independent, so the same entry can
                        // appear twice.
                        currentRewards.Add(AddRareReward());
                        currentRewards.Add(AddNormalReward());
                        currentRewards.Add(AddNormalReward());

                        GameManager.CurrentChests[chestLevel]--;
                    }

                    break;

                case 1:
                    if (GameManager.CurrentChests[chestLevel] > 0)
                    {
                        currentRewards.Add(AddEpicReward());
                        currentRewards.Add(AddRareReward());
                        currentRewards.Add(AddRareReward());
                        currentRewards.Add(AddNormalReward());

                        GameManager.CurrentChests[chestLevel]--;
                    }

                    break;

                case 2:
                    if (GameManager.CurrentChests[chestLevel] > 0)
                    {
                        currentRewards.Add(AddEpicReward());
                        currentRewards.Add(AddEpicReward());
                        currentRewards.Add(AddEpicReward());
                        currentRewards.Add(AddRareReward());
                        currentRewards.Add(AddRareReward());

                        GameManager.CurrentChests[chestLevel]--;
                    }

                    break;

                default:
                    break;
            }

            if (currentRewards.Count == 0)
                return;

            SetChestAnimation(chestLevel);

            ShowReward(0);
        }

        private void ShowReward(int index)
        {
            ChestRewardsPopup.SetActive(true);

            RewardUI.SetReward(currentRewards[index]);

            RewardUI.gameObject.SetActive(true);
        }

        private void SetChestAnimation(int chestLevel)
        {
            ChestAnimations[chestLevel].gameObject.SetActive(true);
            ChestAnimations[chestLevel].Running = true;
        }

        public void ResolveReward(RewardData rewardData)
        {
            currentRewards[currentRewardIndex].ResolveReward();

            RewardUI.gameObject.SetActive(false);

            // Example with three rewards: resolving index 0 or 1 advances to the next card, while
            // resolving index 2 fails this test, closes the popup and rewinds to 0 for the next
            // chest.
            if ((currentRewardIndex + 1) < currentRewards.Count)
            {
                currentRewardIndex += 1;
                ShowReward(currentRewardIndex);
            }
            else
            {
                ChestRewardsPopup.SetActive(false);
                currentRewardIndex = 0;
            }
        }

        private RewardData AddNormalReward()
        {
            // Random.Range with integer bounds excludes the maximum, so the index runs from 0 to
            // Length - 1; an empty pool yields index 0 and the lookup throws.
            return NormalRewards[Random.Range(0, NormalRewards.Length)];
        }

        private RewardData AddRareReward()
        {
            return RareRewards[Random.Range(0, RareRewards.Length)];
        }

        private RewardData AddEpicReward()
        {
            return EpicRewards[Random.Range(0, EpicRewards.Length)];
        }
    }
}
