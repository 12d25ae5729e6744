using UnityEngine;
using Xunit;

namespace EvnoTra.Tests
{
    public class FactoryTests : GameTest
    {
        private const string Card = "StadiumCard(Clone)[0]";

        private static FactoryData Data(string name)
        {
            return Asset<FactoryData>(name);
        }

        [Fact]
        public void BuildingAStadiumNeedsItsPriceAndStartsItsShop()
        {
            FactoryData stadium = Data("Stadium1");
            Call("LockedStadium(Clone)[1]", "Unlock");
            Assert.False(stadium.Unlocked);
            Assert.Contains("BuildButton: off", Show("LockedStadium(Clone)[1]"));

            GameManager.CurrentBalance = 1050;
            Call("LockedStadium(Clone)[1]", "Unlock");
            Assert.True(stadium.Unlocked && stadium.ConnectedFactory.Unlocked && stadium.ConnectedFactory.Running);
            Wait(3.2f);
            Assert.Equal(20, stadium.CurrentCurrency);
            Assert.Equal(51, GameManager.CurrentBalance);
            Assert.DoesNotContain("LockedPanel", Show("LockedStadium(Clone)[1]"));
        }

        [Fact]
        public void StadiumFillsToCapacityStopsAndIsCollected()
        {
            FactoryData stadium = Data("Stadium0");
            Wait(45);
            Assert.Equal(100, stadium.CurrentCurrency);
            Assert.False(stadium.Running);
            Assert.Contains("CollectedCurrency: \"$100.0\"", Show(Card));

            Call(Card, "CollectCurrency");
            Assert.Equal(151, GameManager.CurrentBalance);
            Call(Card, "OnFactoryTap");
            Wait(0.1f);
            Assert.Equal(5, stadium.CurrentCurrency);
            Call("FactoriesManager", "GatherFactoriesCurrency");
            Assert.Equal(156, GameManager.CurrentBalance);
        }

        [Fact]
        public void UpgradingAStadiumToLevelFiveOpensTheCompletionDialog()
        {
            FactoryData stadium = Data("Stadium0");
            GameManager.CurrentBalance = 100000;
            GameManager.CurrentGems = 70;
            Call(Card, "OpenUpgradePanel");
            string preview = Show("FactoryUpgrade");
            Assert.Contains("\"BUILD TIME: 00:10\"", preview);
            Assert.Contains("\"EARNINGS RATE: $10.0/s\"", preview);
            Assert.Contains("\"MAX CAPACITY: $200.0\"", preview);

            Call("FactoryUpgrade", "UpgradeFactory");
            Call(Card, "OnFactoryTap");
            Call(Card + "/BuildingPanel/RewardedVideo", "WatchAd");
            Assert.Equal(301, stadium.UpgradeTimer);
            Wait(0.1f);
            Assert.Equal(1, stadium.Lvl);
            for (int i = 1; i < 5; i++)
            {
                Call(Card, "OpenUpgradePanel");
                Call("FactoryUpgrade", "UpgradeFactory");
                Call(Card, "FinishWithGems");
                Wait(0.1f);
            }

            Assert.Equal(5, stadium.Lvl);
            Assert.Equal(0, GameManager.CurrentGems);
            Assert.Equal(21900, GameManager.CurrentBalance);
            Assert.Contains("FactoriesLeft: \"YOU HAVE 11 STADIUMS LEFT. KEEP GOING!\"", Show("UIFactoryCompletedInfo"));
            Assert.Contains("Analytics event: unlock_achievement", Engine.Log);
            Assert.Contains("Analytics event: level_up", Engine.Log);
        }

        [Fact]
        public void ShopsAreBoughtByCountEarnAndSell()
        {
            FactoryData shop = Data("Shop0");
            Call(Card, "UpgradeShop");
            Assert.Equal(39.3, GameManager.CurrentBalance, 4);
            Call("GameManager", "SetBuyMultiplier", 150);
            Call(Card, "UpgradeShop");
            Assert.Equal(5, shop.FactoryCount);
            Assert.Equal(2.4926, GameManager.CurrentBalance, 4);

            Wait(1.2f);
            Assert.Equal(7.4926, GameManager.CurrentBalance, 4);
            Call("GameManager", "SetBuyMultiplier", 2);
            Call("FactoriesManager", "SellFactories", shop);
            Assert.Equal(3, shop.FactoryCount);
            Assert.Equal(32.851, GameManager.CurrentBalance, 3);
        }

        [Fact]
        public void ListRowsBuyStartAutomateAndMultiply()
        {
            FactoryData shop = Data("Shop0");
            Call("FactoryRow0", "BuyStoreOnClick");
            Wait(1.2f);
            Assert.False(shop.Running);
            Assert.Equal(41.3, GameManager.CurrentBalance, 4);
            Call("FactoryRow0", "OnTimerClick");
            Assert.True(shop.Running);
            Wait(1.2f);
            Assert.Equal(43.3, GameManager.CurrentBalance, 4);

            GameManager.CurrentBalance = 2500;
            Call("UpgradeRow0", "AutomateFactory");
            Call("UpgradeRow0", "UpgradeFactoryMultiplier");
            Wait(0.3f);
            Call("UpgradeRow0", "UpgradeFactoryMultiplier");
            Wait(0.3f);
            Assert.True(shop.Automated);
            Assert.Equal(3, shop.FactoryUpgradesMultiplier);
            Assert.Equal(200, GameManager.CurrentBalance);
            Assert.Contains("UpgradeText: \"x4 PROFIT FOR $20K\"", Show("UpgradeRow0"));
        }

        [Fact]
        public void ShopCostsSumEachUnitsPrice()
        {
            FactoriesManager factories = FactoriesManager.Instance;
            FactoryData shop = Data("Shop0");
            Assert.Equal(10.7, factories.GetNextFactoryCost(shop), 4);
            GameManager.CurrentBuyMultiplier = 3;
            Assert.Equal(34.3994, factories.GetNextFactoryCost(shop), 4);
            Assert.Equal(34.3994, factories.CostForXFactories(3, shop), 4);

            GameManager.CurrentBuyMultiplier = 150;
            Assert.Equal(47.5074, factories.GetNextFactoryCost(shop), 4);
            Assert.Equal(4, factories.BuyMax(shop));
            GameManager.CurrentBalance = 5;
            Assert.Equal(10, factories.GetNextFactoryCost(shop));
            Assert.Equal(0, factories.BuyMax(shop));
        }

        [Fact]
        public void StoreIsClampedAtTheLevelsCapacityAndStops()
        {
            FactoryData stadium = Data("Stadium0");
            FactoriesManager.Instance.AddCurrencyToFactory(stadium, 95);
            Assert.True(stadium.Running);
            FactoriesManager.Instance.AddCurrencyToFactory(stadium, 5);
            Assert.Equal(100, stadium.CurrentCurrency);
            Assert.False(stadium.Running);

            stadium.Lvl = 1;
            stadium.Running = true;
            FactoriesManager.Instance.AddCurrencyToFactory(stadium, 150);
            Assert.Equal(200, stadium.CurrentCurrency);
            Assert.False(stadium.Running);
        }

        [Fact]
        public void BuildTimerTapSpeedUpAndGemPrice()
        {
            FactoriesManager factories = FactoriesManager.Instance;
            FactoryData stadium = Data("Stadium0");
            GameManager.CurrentBalance = 150;
            Wait(2.2f);
            factories.UpgradeFactory(stadium);
            Call(Card, "CollectCurrency");
            Assert.False(stadium.Running);
            Wait(9.9f);
            Assert.Equal(0, stadium.Lvl);
            Assert.Equal(1, factories.GetFinishWithGemsPrice(stadium));
            Wait(0.3f);
            Assert.Equal(1, stadium.Lvl);
            Assert.True(stadium.Running);
            Assert.Equal(0, stadium.UpgradeTimer);

            factories.StartUpgrading(stadium);
            factories.FactoryTapped(stadium);
            factories.SpeedUpUpgrading(stadium);
            Assert.Equal(301, stadium.UpgradeTimer);
            stadium.UpgradeTimers[1] = 3600;
            factories.SpeedUpUpgrading(stadium);
            Assert.Equal(901, stadium.UpgradeTimer);
            Assert.Equal(23, factories.GetFinishWithGemsPrice(stadium));
            stadium.UpgradeTimer = 3360;
            Assert.Equal(2, factories.GetFinishWithGemsPrice(stadium));
        }
    }
}
