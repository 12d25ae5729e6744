/*
 * Drives the shop, items and upgrades panels through named scene objects and checks the money,
 * gems, chests, popups and energy that result. Chest tests buy gem packs, then read the reward
 * popup until it closes. Achievement tests buy items or upgrades until an achievement popup
 * appears, and one test calls DisplayAchivement directly on a StatData asset. The last test buys
 * an upgrade and lets energy regenerate over time.
 */
using EvnoTra.Player;
using UnityEngine.UI;
using Xunit;

namespace EvnoTra.Tests
{
    public class ShopTests : GameTest
    {
        [Fact]
        public void GemPacksPayForAChestWhoseRewardsAreTakenOneByOne()
        {
            Wait(0.1f);
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            // With no gems the chest purchase leaves the count at 0, and opening a chest with none
            // shows no rewards popup.
            Call("ShopPanel", "BuyChest", 0);
            Assert.Equal(0, GameManager.CurrentChests[0]);
            Call("ShopChest", "OpenChest", 0);
            Assert.False(Program.Find("ChestRewardsPopup").activeSelf);
            // Running totals after each pack, which add 20, 50, 125, 400 and 1000 gems in turn.
            double[] gems = { 20, 70, 195, 595, 1595 };
            for (int i = 0; i < 5; i++)
            {
                Call("ShopPanel", "BuyGems" + (i + 1));
                Assert.Equal(gems[i], GameManager.CurrentGems);
            }

            Call("ShopPanel", "BuyChest", 0);
            // The chest costs 10 gems, since 1595 drops to the 1585 used below.
            Assert.Equal(1, GameManager.CurrentChests[0]);
            Call("ShopPanel", "OpenChest", 0);
            Assert.Equal(0, GameManager.CurrentChests[0]);
            string shown = "";
            // Each ResolveReward applies the shown reward and moves on. The popup closing ends the
            // loop, and the collected text records the order and amounts.
            while (Program.Find("ChestRewardsPopup").activeSelf)
            {
                shown += Find<Text>("RewardDescription").text + " " + Find<Text>("RewardAdmount").text + ", ";
                Call("ChestReward", "ResolveReward");
            }

            Assert.Equal("GEMS x15, COINS x100, GEMS x5, ", shown);
            // The two gem rewards add 20 to the 1585 left after the chest, and the 100 coins take
            // the 50 starting balance to 150.
            Assert.Equal(1585 + 15 + 5, GameManager.CurrentGems);
            Assert.Equal(150, GameManager.CurrentBalance, 1);
        }

        [Fact]
        public void ARolledItemEarnsAnAchievementWhoseGemsAreTakenBeforeTheNextTier()
        {
            Wait(0.1f);
            Call("UIPanelsManager", "OpenPanelWithString", "Items");
            GameManager.CurrentBalance = 500;
            Call("ItemsManager", "BuyNewItem");
            Assert.Contains("Achivement/Description: \"FIRST ITEM\"\nAchivement/GemsBonus: \"+5\"", Show("Achivement"));
            Call("Achivement", "AcceptAchivement");
            Assert.Equal(5, GameManager.CurrentGems);
            Assert.False(Program.Find("Achivement").activeSelf);
            // Nine more purchases make ten items, and the next tier shows only after the first
            // bonus was accepted.
            for (int i = 0; i < 9; i++)
                Call("ItemsManager", "BuyNewItem");

            Assert.Contains("Achivement/Description: \"COLLECTOR\"\nAchivement/GemsBonus: \"+10\"", Show("Achivement"));
        }

        [Fact]
        public void AcceptingAnAchievementShowsANextTierAlreadyReached()
        {
            Wait(0.1f);
            Call("UIPanelsManager", "OpenPanelWithString", "Upgrades");
            GameManager.CurrentBalance = 3250;
            for (int i = 0; i < 3; i++)
                Call("UpgradeTab(Clone)[5]", "BuyUpgrade");

            // Three purchases reach both tiers, but only the first shows; accepting it pays 5 gems
            // and then shows ENDURANCE straight away.
            Assert.Contains("\"STAMINA\"", Show("Achivement"));
            Call("Achivement", "AcceptAchivement");
            Assert.Equal(5, GameManager.CurrentGems);
            Assert.Contains("Achivement/Description: \"ENDURANCE\"\nAchivement/GemsBonus: \"+10\"", Show("Achivement"));
        }

        [Fact]
        public void AchievementTierIsShownFromItsCapUntilDisplayedOrPastTheLast()
        {
            StatData stat = Asset<StatData>("StatQuests");
            stat.AchivementLevel = 1;
            stat.CurrentGameValue = 9;
            // At level 1 the cap is 10: 9 does not show, 10 does, and a popup already on screen
            // suppresses it. Level 3 is past the last tier, so even 1000 shows nothing.
            Assert.False(stat.DisplayAchivement());
            stat.CurrentGameValue = 10;
            Assert.True(stat.DisplayAchivement());
            stat.AchivementBeingDisplayed = true;
            Assert.False(stat.DisplayAchivement());
            stat.AchivementBeingDisplayed = false;
            stat.AchivementLevel = 3;
            stat.CurrentGameValue = 1000;
            Assert.False(stat.DisplayAchivement());
        }

        [Fact]
        public void EnergyRegeneratesWithTheRecoveryUpgradeUpToItsMaximum()
        {
            Wait(0.1f);
            Call("UIPanelsManager", "OpenPanelWithString", "Upgrades");
            GameManager.CurrentBalance = 100;
            Call("UpgradeTab(Clone)[1]", "BuyUpgrade");
            GameManager.CurrentResourceB = 10;
            Wait(10);
            // From 10 energy, 10 seconds add 1.2, about 0.12 a second. Eighty more seconds at that
            // rate would pass 20, so the value stops at the maximum of 20.
            Assert.Equal(11.2, GameManager.CurrentResourceB, 3);
            Wait(80);
            Assert.Equal(20, GameManager.CurrentResourceB);
            Assert.Contains("ResourceBText: \"20/20\"", Show("UIManager"));
        }
    }
}
