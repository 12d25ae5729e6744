/*
 * Pins down game rules with exact numbers: the item each seeded roll gives per tier, how much each
 * quest round adds to the score bar and takes from CurrentResourceB, what each reward asset does
 * when resolved, and how UpgradeValue totals upgrades. Rolls are made repeatable by reseeding
 * UnityEngine.Random right before each purchase, and quest rounds are played with
 * PlayTests.PlayRound.
 */
using UnityEngine.UI;
using Xunit;

namespace EvnoTra.Tests
{
    public class RuleTests : GameTest
    {
        [Fact]
        public void ItemRollsFallInBandsByTierAfterTheRareShare()
        {
            Call("UIPanelsManager", "OpenPanelWithString", "Items");
            // A balance of 1e9 pays for every roll and tier upgrade in this test.
            GameManager.CurrentBalance = 1e9;
            // Seed: roll. 35: 1.1 and 58: 2.7 (rare, then index 0 and 1), 14: 4.0, 3: 29.4, 26: 30.9,
            // 17: 60.7, 48: 80.3, 52: 89.2, 8: 90.6.
            int[] seeds = { 35, 58, 14, 3, 26, 17, 48, 52, 8 };
            // items[i] is the item that seeds[i] must add one of at the starting tier.
            string[] items = { "RareItem1", "RareItem2", "Item11", "Item11", "Item12", "Item13", "Item14", "Item14", "Item15" };
            for (int i = 0; i < seeds.Length; i++)
                Roll(seeds[i], items[i]);
            // Each loop raises the tier before rolling with seed 8, so the roll lands on ItemN5
            // for tiers 2 to 5. The fifth call still gives Item55.
            foreach (string item in new[] { "Item25", "Item35", "Item45", "Item55", "Item55" })
            {
                Call("ItemsManager", "UpgradeItemsTier");
                Roll(8, item);
            }
        }

        private static void Roll(int seed, string item)
        {
            // The count is read before the roll, so the check is for exactly one more.
            int amount = Asset<ItemData>(item).Amount;
            UnityEngine.Random.InitState(seed);
            Call("ItemsManager", "BuyNewItem");
            Assert.Equal(amount + 1, Asset<ItemData>(item).Amount);
        }

        [Fact]
        public void QuestRoundsScoreTheirShareAndSpendEnergyPerRound()
        {
            GameManager.ResourceBRefreshRate = 0;
            QuestData quest = Asset<QuestData>("Quest2");
            // The result levels on Quest2 are changed before StartNewQuest, which starts the quest
            // directly, without the quest panel.
            quest.GreatResultLevel = 1;
            quest.BadResultLevel = 0;
            Find<QuestManager>("QuestManager").StartNewQuest(quest);
            Image score = Find<UIQuest>("QuestGame").QuestScoreSlider;
            // A fully correct round fills the score bar to 0.2 and leaves CurrentResourceB at 17.
            PlayTests.PlayRound(1);
            Assert.Equal(0.2f, score.fillAmount, 5);
            Assert.Equal(17, GameManager.CurrentResourceB);
            // A round with no clicks adds 0.1, taking the bar from 0.2 to 0.3.
            PlayTests.PlayRound(0);
            Assert.Equal(0.3f, score.fillAmount, 5);
            // A round with one wrong click adds 0.16, reaching 0.46. CurrentResourceB has fallen
            // from 17 to 11, which is 3 for each of these two rounds.
            PlayTests.PlayRound(2);
            Assert.Equal(0.46f, score.fillAmount, 5);
            Assert.Equal(11, GameManager.CurrentResourceB);
        }

        [Fact]
        public void RewardsResolveByTheirType()
        {
            // These values are set before the eight rewards are resolved in order.
            GameManager.CurrentResourceA = 3;
            GameManager.Idleprofits = 30;
            GameManager.MaxSkillExp[2] = 200;
            double balance = GameManager.CurrentBalance;
            float open = Asset<QuestData>("Quest0").QuestCurrentTimer;
            float locked = Asset<QuestData>("Quest1").QuestCurrentTimer;
            foreach (string reward in new[] { "RewCoins", "RewCoinsByLvl", "RewDoubleIdle", "RewGems", "RewChestIron", "RewItemT2", "RewSkillStamina", "RewQuestTime" })
                Asset<RewardData>(reward).ResolveReward();
            // The balance rises by 100, 150 and 30; the last equals Idleprofits.
            Assert.Equal(balance + 100 + 150 + 30, GameManager.CurrentBalance);
            Assert.Equal(5, GameManager.CurrentGems);
            // RewChestIron adds one chest at index 1, RewItemT2 adds one Item21, and skill 2 ends
            // with 45 experience.
            Assert.Equal(new[] { 0, 1, 0 }, GameManager.CurrentChests);
            Assert.Equal(1, Asset<ItemData>("Item21").Amount);
            Assert.Equal(45, GameManager.CurrSkillExp[2]);
            // RewQuestTime adds 900 to Quest0's timer but leaves Quest1's timer unchanged.
            Assert.Equal(open + 900, Asset<QuestData>("Quest0").QuestCurrentTimer);
            Assert.Equal(locked, Asset<QuestData>("Quest1").QuestCurrentTimer);
        }

        [Fact]
        public void UpgradeValueSumsLevelTimesMultiplayerOverTheTypesUpgrades()
        {
            UpgradesManager manager = Find<UpgradesManager>("UpgradesManager");
            // The list is replaced with two assets, so the result must be a sum over more than one
            // upgrade.
            manager.ResourceAGainUpgrades = new[] { Asset<UpgradesData>("UpResourceAGain"), Asset<UpgradesData>("UpCurrencyWorkGain") };
            foreach (UpgradesData upgrade in manager.AllUpgrades)
                upgrade.Lvl = upgrade.ID * upgrade.ID + 1;
            // The same call is made twice to check that it gives the same value both times.
            Assert.Equal(0.6, manager.UpgradeValue(Upgrade.ResourceAGain), 5);
            Assert.Equal(0.6, manager.UpgradeValue(Upgrade.ResourceAGain), 5);
            Assert.Equal(0.4, manager.UpgradeValue(Upgrade.ResourceBGain), 5);
            Assert.Equal(0.5, manager.UpgradeValue(Upgrade.CurrencyWorkGain), 5);
            Assert.Equal(2, manager.UpgradeValue(Upgrade.ItemResourceGain), 5);
            Assert.Equal(17, manager.UpgradeValue(Upgrade.RareRollChance), 5);
            Assert.Equal(260, manager.UpgradeValue(Upgrade.MaxResourceB), 5);
        }
    }
}
