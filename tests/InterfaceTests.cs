/*
 * Drives the booted game's interface through the GameTest helpers and checks component state,
 * tutorial step assets or the text that Show returns. Each fact reaches scene objects by name with
 * Call or Find, and moves simulated time forward with Wait. Most facts start with a short Wait so
 * the scene has run some frames before the test acts. The two NumberFormater facts call the
 * formatter directly and use nothing from the scene.
 */
using System.IO;
using EvnoTra.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace EvnoTra.Tests
{
    public class InterfaceTests : GameTest
    {
        [Fact]
        public void TutorialStepsFinishAsTheirEventsHappenAndStaySaved()
        {
            // After 0.3 s the first tutorial step is on screen, so its text is shown and
            // DescriptionPanel is active.
            Wait(0.3f);
            Assert.Contains("Description: \"Buy shops to earn money.\"", Show("TutorialManager"));
            Assert.True(Program.Find("DescriptionPanel").activeSelf);
            // The locked card at index 1 costs $1.0K in StadiumsShowCostsAndBuildTimesFormatted,
            // so a balance of 1200 covers the Unlock call; the tutorial then moves to its tap
            // step.
            GameManager.CurrentBalance = 1200;
            Call("LockedStadium(Clone)[1]", "Unlock");
            Assert.Contains("Description: \"Tap the stadium to finish a cycle.\"", Show("TutorialManager"));
            // Upgrading the first stadium starts the build that
            // StadiumsShowCostsAndBuildTimesFormatted shows as BUILD TIME: 00:10.
            Call("StadiumCard(Clone)[0]", "OpenUpgradePanel");
            Call("FactoryUpgrade", "UpgradeFactory");
            // At 9.5 s, just under those ten seconds, TutSwipe is still unfinished; one more
            // second later the swipe text is showing.
            Wait(9.5f);
            Assert.False(Asset<TutorialStep>("TutSwipe").Finished);
            Wait(1);
            Assert.Contains("Description: \"Swipe to see the other stadiums.\"", Show("TutorialManager"));
            // Restart quits, which saves, and boots again, so TutTap and TutSwipe must come back
            // finished from the save; TutQuestAd, which this test never reaches, stays unfinished.
            Restart();
            Assert.All(new[] { "TutTap", "TutSwipe" }, s => Assert.True(Asset<TutorialStep>(s).Finished));
            Assert.False(Asset<TutorialStep>("TutQuestAd").Finished);
        }

        [Fact]
        public void PanelsOpenByNameRefreshLiveAndFinishTutorialStepsOnClose()
        {
            Wait(0.1f);
            // BuyNewItem has no visible effect at first: the panel does not show "1" right after
            // the call, only after the 0.3 s wait.
            Call("UIPanelsManager", "OpenPanelWithString", "Items");
            Call("ItemsManager", "BuyNewItem");
            Assert.DoesNotContain("\"1\"", Show("ItemsPanel"));
            Wait(0.3f);
            Assert.Contains("\"1\"", Show("ItemsPanel"));
            // Opening Work and then Upgrades finishes TutUpgrades as soon as that panel opens, and
            // opening Shop finishes TutShop in the same way.
            Call("UIPanelsManager", "OpenPanelWithString", "Work");
            Call("UIPanelsManager", "OpenPanelWithString", "Upgrades");
            Assert.True(Asset<TutorialStep>("TutUpgrades").Finished);
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            Assert.True(Asset<TutorialStep>("TutShop").Finished);
            // TutEngine is finished by ClosePanels, not by opening a panel, and the same call
            // hides the shop.
            Assert.False(Asset<TutorialStep>("TutEngine").Finished);
            Call("UIPanelsManager", "ClosePanels");
            Assert.True(Asset<TutorialStep>("TutEngine").Finished);
            Assert.False(Program.Find("ShopPanel").activeSelf);
        }

        [Fact]
        public void PanelsToggleAndCloseAllBackToMain()
        {
            Wait(0.1f);
            UIPanelsManager panels = Find<UIPanelsManager>("UIPanelsManager");
            // Opening Shop while Work is open hides Work, so one panel is active at a time and
            // GetActivePanelType reports it.
            Call("UIPanelsManager", "OpenPanelWithString", "Work");
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            Assert.False(Program.Find("WorkPanel").activeSelf);
            Assert.True(Program.Find("ShopPanel").activeSelf);
            Assert.Equal(PanelType.Shop, panels.GetActivePanelType());
            Call("UIPanelsManager", "ClosePanels");
            Assert.False(Program.Find("ShopPanel").activeSelf);
            Assert.Equal(PanelType.Main, panels.GetActivePanelType());
            // Opening the panel that is already open acts as a toggle: the second Shop call closes
            // it and goes back to Main, and a third call opens it again.
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            Assert.True(Program.Find("ShopPanel").activeSelf);
            // This second call with the same name is the toggle case.
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            Assert.False(Program.Find("ShopPanel").activeSelf);
            Assert.Equal(PanelType.Main, panels.GetActivePanelType());
            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            Assert.True(Program.Find("ShopPanel").activeSelf);
        }

        [Fact]
        public void OptionsToggleMusicSetTheVolumeAndSaveOnExit()
        {
            Wait(0.1f);
            // SetAudioLvl reads the slider, so the value has to be set before the call; 0.4 then
            // appears in both GameManager.AudioVolume and AudioListener.volume.
            Find<Slider>("AudioSlider").value = 0.4f;
            Call("UIOptionsPanel", "SetAudioLvl");
            Assert.Equal(0.4f, GameManager.AudioVolume);
            Assert.Equal(0.4f, AudioListener.volume);
            AudioSource music = Find<UIOptionsPanel>("UIOptionsPanel").MusicSource;
            // Each SetMusic call flips MusicOff: the first call mutes the source and hides
            // ToggleON, and the second call undoes both.
            Call("UIOptionsPanel", "SetMusic");
            Assert.True(GameManager.MusicOff);
            Assert.False(Program.Find("ToggleON").activeSelf);
            Assert.True(music.mute);
            Call("UIOptionsPanel", "SetMusic");
            Assert.False(GameManager.MusicOff);
            Assert.True(Program.Find("ToggleON").activeSelf);
            Assert.False(music.mute);
            // Muting and unmuting the music leaves the listener volume at the 0.4 from the slider.
            Assert.Equal(0.4f, AudioListener.volume);
            // ExitGame quits the game, and quitting writes FactoriesData.json and a
            // PlayerData.json whose Money equals the current balance.
            Call("UIOptionsPanel", "ExitGame");
            Assert.True(Engine.HasQuit);
            Assert.True(File.Exists(Path.Combine(SaveFolder, "FactoriesData.json")));
            Assert.Equal(GameManager.CurrentBalance, JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(SaveFolder, "PlayerData.json"))).Money);
        }

        [Fact]
        public void ProgressElementShowsTheImageOfTheLevelThresholdReached()
        {
            Wait(0.3f);
            // Twenty of Item15 let the loop consume one on each pass.
            Asset<ItemData>("Item15").Amount = 20;
            for (int i = 1; i <= 20; i++)
            {
                Call("ItemsManager", "ConsumeObject", Asset<ItemData>("Item15"));
                Wait(0.3f);
                // The expected image index goes up at 2, 5, 10 and 20 uses. For example, i = 7 is
                // under 10 but not under 5, which gives image 2, and i = 20 gives image 4.
                int image = i < 2 ? 0 : i < 5 ? 1 : i < 10 ? 2 : i < 20 ? 3 : 4;
                Assert.Contains("ProgressElement: image ProgressImages[" + image + "]", Show("UIManager"));
            }
        }

        [Fact]
        public void StadiumsShowCostsAndBuildTimesFormatted()
        {
            Wait(0.3f);
            Call("StadiumCard(Clone)[0]", "OpenUpgradePanel");
            // Show with an empty name returns text that covers both the upgrade panel and the
            // locked stadium cards, so all the checks use one string.
            string shown = Show("");
            Assert.Contains("FactoryUpgrade/BuildTimeText: \"BUILD TIME: 00:10\"", shown);
            Assert.Contains("FactoryUpgrade/UpgradeCostText: \"$100.0\"", shown);
            // The unlock costs for locked cards 1, 6 and 10 are printed through
            // NumberFormater.Currency with one decimal and a K, M or B suffix.
            Assert.Contains("[1]/LockedPanel/FactoryCost: \"$1.0K\"", shown);
            Assert.Contains("[6]/LockedPanel/FactoryCost: \"$3.1M\"", shown);
            Assert.Contains("[10]/LockedPanel/FactoryCost: \"$2.0B\"", shown);
        }

        [Fact]
        public void CurrencyTakesTheLevelUnderAThousandCappedAtTrillionsWithItsAccuracy()
        {
            // Values are scaled by thousands until they are under a thousand, but only up to T. So
            // 999 keeps no suffix, 2,500,000 becomes 2.5M, and 5e15 / 1e12 = 5000 gives $5000.0T.
            Assert.Equal("$999.0", NumberFormater.Currency(999));
            Assert.Equal("$1.0K", NumberFormater.Currency(1000));
            Assert.Equal("$2.5M", NumberFormater.Currency(2500000));
            Assert.Equal("$1.0B", NumberFormater.Currency(1e9));
            Assert.Equal("$1.0T", NumberFormater.Currency(1e12));
            Assert.Equal("$5000.0T", NumberFormater.Currency(5e15));
            // The second argument sets the number of decimals: 1234 with 2 gives 1.23K, and 1500
            // with 0 rounds 1.5 up to 2K.
            Assert.Equal("$1.23K", NumberFormater.Currency(1234, 2));
            Assert.Equal("$2K", NumberFormater.Currency(1500, 0));
        }

        [Fact]
        public void TimeShowsTheReadyTextThenMinutesThenHours()
        {
            // A time of zero or less shows the ready text passed in.
            Assert.Equal("READY", NumberFormater.Time(0, "READY"));
            Assert.Equal("READY", NumberFormater.Time(-5, "READY"));
            // 65.7 s shows as 01:05, so the fraction is dropped. 3600 s stays in minutes as 60:00,
            // and 3661 s gets an hours field as 1:01:01.
            Assert.Equal("01:05", NumberFormater.Time(65.7f, "READY"));
            Assert.Equal("60:00", NumberFormater.Time(3600, "READY"));
            Assert.Equal("1:01:01", NumberFormater.Time(3661, "READY"));
        }

        [Fact]
        public void PopUpsScaleInAndTheCompletionDialogCountsStadiumsLeft()
        {
            Wait(0.1f);
            // Open activates the info panel and scales its container up over time.
            Call("UIInfoPanel", "Open");
            Assert.True(Program.Find("UIInfoPanel").activeSelf);
            Wait(0.05f);
            // After 0.05 s the x scale is 0.73, and 0.5 s later it has reached 1.
            Assert.Equal(0.73f, Find<Transform>("UIInfoPanel/ContainerToScale").localScale.x, 3);
            Wait(0.5f);
            Assert.Equal(1, Find<Transform>("UIInfoPanel/ContainerToScale").localScale.x);
            // With Stadium0 at level 5, opening the completion dialog with null reports 11
            // stadiums left.
            Asset<FactoryData>("Stadium0").Lvl = 5;
            Find<UIFactoryCompletedInfo>("UIFactoryCompletedInfo").Open(null);
            Assert.Contains("FactoriesLeft: \"YOU HAVE 11 STADIUMS LEFT. KEEP GOING!\"", Show("FactoryCompletedPanel"));
        }

        [Fact]
        public void AnimationsStepThroughTheirImagesAndIconsRiseUntilFaded()
        {
            Wait(0.1f);
            // The first icon spawned under CurrencyBurster is kept in a variable so it can still
            // be checked after it becomes inactive.
            Find<UIFactoriesManager>("UIFactoriesManager").DisplayProfitsByIconsBurst(5, 1);
            Transform icon = Find<Transform>("CurrencyBurster/FallingIcon(Clone)[0]");
            Wait(0.5f);
            Assert.Contains("FallingIcon(Clone)[0]/NumberText: \"$5.00\"", Show("CurrencyBurster"));
            // After 0.5 s the icon shows $5.00 at y 75; by 1.1 s it is inactive.
            Assert.Equal(75, icon.position.y, 1);
            Wait(0.6f);
            Assert.False(icon.gameObject.activeSelf);

            Call("UIPanelsManager", "OpenPanelWithString", "Shop");
            // Buying gems and then chest 0 makes it possible to open chest 0, which starts the
            // ChestAnimation0 sprite animation.
            Call("ShopPanel", "BuyGems1");
            Call("ShopPanel", "BuyChest", 0);
            Call("ShopPanel", "OpenChest", 0);
            SpriteAnimator chest = Find<SpriteAnimator>("ChestAnimation0");
            // At 0.3 s the animation is on Frame1; by 1.3 s it has stopped on Frame0.
            Wait(0.3f);
            Assert.Contains("ChestAnimation0/Frame1", Show("ChestAnimation0"));
            Wait(1);
            Assert.False(chest.Running);
            Assert.Contains("ChestAnimation0/Frame0", Show("ChestAnimation0"));
            // With InfiniteLoop set and Running turned back on, the animation is still running a
            // second later.
            chest.InfiniteLoop = chest.Running = true;
            Wait(1);
            Assert.True(chest.Running);

            // About 11 s into the test Background1 is active instead of Background0, and 20 s
            // after that Background0 is active again.
            Wait(7.5f);
            Assert.True(Program.Find("Background1").activeSelf);
            Assert.False(Program.Find("Background0").activeSelf);
            Wait(20);
            Assert.True(Program.Find("Background0").activeSelf);
        }
    }
}
