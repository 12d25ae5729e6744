/*
 * Exercises saving and resuming. It waits for the autosave files, restarts the game to check that
 * state survives, restarts with an argument the test name ties to time away to check idle payouts,
 * calls CalculateIdleProfit directly on a stadium and a shop, and round-trips every saved field
 * through SaveJson and LoadJson. Fill and State work as a pair: Fill writes distinct values into
 * each saved field, and State turns those same fields into one JSON string, so two snapshots
 * compare with a single equality.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace EvnoTra.Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void GameAutosavesAndResumesWhereItWas()
        {
            // The save files must not exist at 4.5 seconds but must exist by 5, which places the
            // first autosave between those two waits.
            Wait(4.5f);
            Assert.False(File.Exists(Path.Combine(SaveFolder, "FactoriesData.json")));
            Wait(0.5f);
            Assert.True(File.Exists(Path.Combine(SaveFolder, "FactoriesData.json")));
            Assert.True(File.Exists(Path.Combine(SaveFolder, "PlayerData.json")));

            Call("StadiumCard(Clone)[0]", "UpgradeShop");
            GameManager.AddSkillExp(100, 0);
            // Read before Restart so the stadium's stored currency can be checked as unchanged
            // after reloading.
            double store = Asset<FactoryData>("Stadium0").CurrentCurrency;
            Restart();

            // The precision argument 4 compares to four decimals, so rounding error in the double
            // does not fail the check.
            Assert.Equal(40.3, GameManager.CurrentBalance, 4);
            Assert.Equal(2, Asset<FactoryData>("Shop0").FactoryCount);
            Assert.Equal(store, Asset<FactoryData>("Stadium0").CurrentCurrency);
            Assert.Equal(1, GameManager.CurrentSkillsLvl[0]);
            Wait(0.3f);
            Assert.Contains("ResourceAText: \"1\"", Show("UIManager"));
        }

        [Fact]
        public void TimeAwayPaysRunningFactoriesAndShowsTheTotal()
        {
            Restart(100);

            // The stadium holds 100, and the balance is 51.1: the 50 a new game starts with plus
            // the 1.1 idle profit, which the popup also shows.
            Assert.Equal(100, Asset<FactoryData>("Stadium0").CurrentCurrency);
            Assert.Equal(1.1, GameManager.Idleprofits, 6);
            Assert.Equal(51.1, GameManager.CurrentBalance, 6);
            Assert.InRange(Asset<QuestData>("Quest0").QuestCurrentTimer, 160, 161);
            Assert.Contains("IdleProfits/ProfitsText: \"$1.1\"", Show("UIManager"));
        }

        [Fact]
        public void IdleProfitFollowsTheFactorysKind()
        {
            FactoriesManager factories = FactoriesManager.Instance;
            FactoryData stadium = Asset<FactoryData>("Stadium0");
            FactoryData shop = Asset<FactoryData>("Shop0");
            // With 2 and 0.5 the stadium's timer lands at 1.5, and nothing is paid yet.
            factories.CalculateIdleProfit(2, 0.5f, stadium);
            Assert.Equal(1.5f, stadium.CurrentTimer);
            Assert.Equal(0, stadium.CurrentCurrency);
            // Each 21-second call completes one cycle. The first pays 50 and resets the timer; the
            // second brings the stored currency to 100 and leaves the stadium no longer running.
            factories.CalculateIdleProfit(21, 0, stadium);
            Assert.Equal(50, stadium.CurrentCurrency);
            Assert.Equal(0, stadium.CurrentTimer);
            factories.CalculateIdleProfit(21, 0, stadium);
            Assert.Equal(100, stadium.CurrentCurrency);
            Assert.False(stadium.Running);

            // A shop keeps no currency of its own. 101 seconds add 1.1 to the idle profits and to
            // the balance, so 50 becomes 51.1, while the stadium kept its earnings on itself.
            factories.CalculateIdleProfit(101, 0, shop);
            Assert.Equal(1.1, GameManager.Idleprofits, 6);
            Assert.Equal(51.1, GameManager.CurrentBalance, 6);
            Assert.Equal(0, shop.CurrentTimer);
        }

        [Fact]
        public void SaveThenLoadRestoresEveryField()
        {
            // Fill(2) after the save overwrites every field with different values, so any field
            // LoadJson fails to restore makes the two snapshots differ.
            Fill(1);
            string saved = State();
            SaveGameData.SaveJson();
            Fill(2);
            SaveGameData.LoadJson();
            Assert.Equal(saved, State());
        }

        private static void Fill(int v)
        {
            // N hands out consecutive numbers starting at v times 1001, so Fill(1) begins at 1001
            // and Fill(2) at 2002, and each field gets its own value.
            double n = v * 1001;
            double N() => n++;
            GameManager.CurrentBalance = N();
            GameManager.LifeTimeEarnings = N();
            GameManager.CurrentGems = N();
            GameManager.CurrentResourceA = N();
            GameManager.CurrentResourceB = N();
            GameManager.MaxResourceB = N();
            GameManager.RollsTier = (int)N();
            GameManager.MaxSkillExp = new[] { N(), N(), N(), N(), N() };
            GameManager.CurrSkillExp = new[] { N(), N(), N(), N(), N() };
            GameManager.CurrentSkillsLvl = new[] { (int)N(), (int)N(), (int)N(), (int)N(), (int)N() };
            GameManager.CurrentChests = new[] { (int)N(), (int)N(), (int)N() };
            foreach (TutorialStep step in TutorialDataManager.Instance.TutorialSteps)
                step.Finished = N() % 2 == 0;
            foreach (ItemData item in ItemsManager.Instance.ItemsData)
                item.Amount = (int)N();
            foreach (UpgradesData upgrade in UpgradesManager.Instance.AllUpgrades)
                upgrade.Lvl = (int)N();
            foreach (QuestData quest in QuestDataManager.Instance.QuestDataObjects)
            {
                quest.Unlocked = N() % 2 == 0;
                // Scaled by ten so that State, which keeps only whole tens, still tells the two
                // fills apart.
                quest.QuestCurrentTimer = (float)N() * 10;
            }
            for (int i = 0; i < FactoriesManager.Instance.FDs.Length; i++)
            {
                FactoryData f = FactoriesManager.Instance.FDs[i];
                f.FactoryCount = (int)N();
                f.Lvl = (int)N();
                f.FactoryUpgradesMultiplier = (float)N();
                f.CurrentTimer = (float)N();
                f.CompletionTimer = (float)N();
                f.CurrentWorkTimer = (float)N();
                f.UpgradeTimer = (float)N();
                f.CurrentCurrency = N();
                // Each flag compares one bit of the index with v's parity, so every flag is
                // inverted between Fill(1) and Fill(2). Factory 5, binary 0101, gets Running and
                // Unlocked true and Automated and Upgrading false under Fill(1), and the reverse
                // under Fill(2).
                f.Running = (i & 1) == v % 2;
                f.Automated = (i >> 1 & 1) == v % 2;
                f.Unlocked = (i >> 2 & 1) == v % 2;
                f.Upgrading = (i >> 3 & 1) == v % 2;
            }
        }

        /// <summary>What the save holds; quest timers in tens of seconds, as loading may credit one idle second.</summary>
        private static string State()
        {
            // Serialize enumerates the Select sequences during the call, so the string fixes the
            // values at that moment and a later Fill cannot change a snapshot already taken.
            return JsonSerializer.Serialize(new object[]
            {
                GameManager.CurrentBalance, GameManager.LifeTimeEarnings, GameManager.CurrentGems, GameManager.CurrentResourceA,
                GameManager.CurrentResourceB, GameManager.MaxResourceB, GameManager.RollsTier, GameManager.MaxSkillExp,
                GameManager.CurrSkillExp, GameManager.CurrentSkillsLvl, GameManager.CurrentChests,
                TutorialDataManager.Instance.TutorialSteps.Select(s => s.Finished), ItemsManager.Instance.ItemsData.Select(i => i.Amount),
                UpgradesManager.Instance.AllUpgrades.Select(u => u.Lvl),
                QuestDataManager.Instance.QuestDataObjects.Select(q => q.Unlocked + " " + Math.Floor(q.QuestCurrentTimer / 10)),
                FactoriesManager.Instance.FDs.Select(f => new object[] { f.FactoryCount, f.FactoryUpgradesMultiplier, f.CurrentTimer,
                    f.CompletionTimer, f.CurrentWorkTimer, f.Running, f.Automated, f.Unlocked, f.Upgrading, f.Lvl, f.UpgradeTimer, f.CurrentCurrency })
            });
        }
    }
}
