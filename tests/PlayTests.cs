/*
 * Plays the game through its inputs and checks the balance, CurrentResourceA and CurrentResourceB,
 * skill experience and on-screen state that each action leads to. Keys and swipes are sent as
 * commands to Program.Execute, while buttons and panels are triggered with Call. Time moves
 * forward with Wait, or frame by frame with Engine.Step inside PlayRound. PlayRound, which
 * RuleTests also uses, plays one round of the quest minigame by reading the sprite on each button.
 * GameManager statics are set directly to give a test the resources it needs before it acts.
 */
using System.IO;
using EvnoTra.Player;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace EvnoTra.Tests
{
    public class PlayTests : GameTest
    {
        [Fact]
        public void ArrowKeysAndSwipesMoveBetweenStadiumCards()
        {
            // What Program.Execute writes to this writer is never checked.
            TextWriter output = new StringWriter();
            Program.Execute("key RightArrow", output);
            Program.Execute("key RightArrow", output);
            // Two right arrows choose card 2. After 0.5 s of sliding, LockedsPanel is at x
            // −1355.6, which is twice the −677.8 that FactoriesPanel reaches for card 1 below.
            Wait(0.5f);
            Assert.Equal(2, GameManager.CurrentlyChosenWork);
            Assert.Equal(-1355.6f, Program.Find("UISwipablesManager/LockedsPanel").transform.localPosition.x, 2);
            // A +300 x swipe logs Right Swipe and moves the choice back from 2 to 1.
            Program.Execute("swipe 300 0", output);
            Wait(0.5f);
            Assert.Equal(1, GameManager.CurrentlyChosenWork);
            Assert.Equal(-677.8f, Program.Find("UISwipablesManager/FactoriesPanel").transform.localPosition.x, 2);
            Assert.Equal("Right Swipe", Engine.Log[^1]);
            // A −300 x swipe logs Left Swipe and moves the choice forward to 2 at once, with no
            // Wait; only the panel position is animated.
            Program.Execute("swipe -300 0", output);
            Assert.Equal("Left Swipe", Engine.Log[^1]);
            Assert.Equal(2, GameManager.CurrentlyChosenWork);
            // Three left arrows from card 2 stop at 0, and FactoriesPanel slides back to x 0.
            Program.Execute("key LeftArrow", output);
            Program.Execute("key LeftArrow", output);
            Program.Execute("key LeftArrow", output);
            Wait(0.5f);
            Assert.Equal(0, GameManager.CurrentlyChosenWork);
            Assert.Equal(0f, Program.Find("UISwipablesManager/FactoriesPanel").transform.localPosition.x, 2);
        }

        [Fact]
        public void WorksCarouselStartTapStopAndUnlock()
        {
            Wait(2);
            Call("UIPanelsManager", "OpenPanelWithString", "Work");
            // In the work panel, PreviousWork from 0 wraps around to 4, and NextWork from 4 wraps
            // around to 0.
            Call("WorkPanel", "PreviousWork");
            Assert.Equal(4, GameManager.CurrentlyChosenWork);
            Call("WorkPanel", "NextWork");
            Assert.Equal(0, GameManager.CurrentlyChosenWork);
            // Card 4 is inactive once the choice has left it.
            Assert.False(Program.Find("Work(Clone)[4]").activeSelf);
            // The unlock button on locked work 1 is off until CurrentResourceA reaches 1, and the
            // change shows only after the 0.25 s update.
            Assert.Contains("LockedWork(Clone)[1]/LockedPanel/UnlockButton: off", Show("WorkPanel"));
            GameManager.CurrentResourceA = 1;
            Wait(0.25f);
            Assert.Contains("LockedWork(Clone)[1]/LockedPanel/UnlockButton: on", Show("WorkPanel"));
            double balance = GameManager.CurrentBalance;
            // Unlocking takes exactly 1 from the balance, starts Work1 and hides its locked panel.
            Call("LockedWork(Clone)[1]", "Unlock");
            Assert.True(Asset<FactoryData>("Work1").Running);
            Assert.Equal(balance - 1, GameManager.CurrentBalance);
            Assert.False(Program.Find("LockedWork(Clone)[1]/LockedPanel").activeSelf);
            // Starting work 0 stops work 1. The panel then shows a stop button only on card 0 and
            // no start button at all.
            Call("Work(Clone)[0]", "StartWork");
            Assert.False(Asset<FactoryData>("Work1").Running);
            Assert.True(Asset<FactoryData>("Work0").Running);
            string shown = Show("WorkPanel");
            Assert.Contains("Work(Clone)[0]/StopWorkingButton: on", shown);
            Assert.DoesNotContain("[1]/StopWorkingButton", shown);
            Assert.DoesNotContain("StartWorkingButton", shown);
            // After the tap and half a second, the balance is back to its value from before the
            // unlock, so it has regained the 1 that was spent.
            Call("Work(Clone)[0]", "WorkTap");
            Wait(0.5f);
            Assert.Equal(balance, GameManager.CurrentBalance);
            // The balance does not change in the two seconds after StopWork, and the card switches
            // back to its start button.
            Call("Work(Clone)[0]", "StopWork");
            Wait(2);
            Assert.Equal(balance, GameManager.CurrentBalance);
            Assert.False(Asset<FactoryData>("Work0").Running);
            shown = Show("WorkPanel");
            Assert.Contains("Work(Clone)[0]/StartWorkingButton: on", shown);
            Assert.DoesNotContain("StopWorkingButton", shown);
        }

        [Fact]
        public void QuestRowsShowByLevelUnlockRestAndNeedEnergy()
        {
            Call("UIPanelsManager", "OpenPanelWithString", "Quest");
            Assert.False(Program.Find("QuestRow(Clone)[1]").activeSelf);
            // After 150 experience on skill 2, it shows LVL 1 with 50/100 and a fill of 0.50 (50
            // divided by 100). Row 1 can now be unlocked, while row 2 stays hidden.
            GameManager.AddSkillExp(150, 2);
            Wait(0.25f);
            string shown = Show("QuestPanel");
            Assert.Contains("QuestRow(Clone)[1]/UnlockPanel/UnlockQuestButton: on", shown);
            Assert.False(Program.Find("QuestRow(Clone)[2]").activeSelf);
            Assert.Contains("SkillValuesBars[2]: image none fill 0.50", shown);
            Assert.Contains("SkillProgressTexts[2]: \"50/100\"", shown);
            Assert.Contains("SkillLvlsTexts[2]: \"LVL 1\"", shown);
            // One second after the unlock the row is resting with 01:29 left, so the rest lasts
            // about 90 s; the start button stays off during the rest.
            Call("QuestRow(Clone)[1]", "UnlockQuest");
            Wait(1);
            shown = Show("QuestRow(Clone)[1]");
            Assert.Contains("StartButtonText: \"RESTING\"", shown);
            Assert.Contains("TimeText: \"01:29\"", shown);
            Assert.Contains("StartQuestButton: off", shown);
            // Once the 90 s have passed, the row offers TRAIN NOW!.
            Wait(90);
            Assert.Contains("StartButtonText: \"TRAIN NOW!\"", Show("QuestRow(Clone)[1]"));
            // With CurrentResourceB at 9, the timer shows READY but the button shows NO ENERGY and
            // stays off.
            GameManager.CurrentResourceB = 9;
            Wait(0.25f);
            shown = Show("QuestRow(Clone)[1]");
            Assert.Contains("TimeText: \"READY\"", shown);
            Assert.Contains("StartButtonText: \"NO ENERGY\"", shown);
            Assert.Contains("StartQuestButton: off", shown);
        }

        [Fact]
        public void PlayingAQuestScoresRoundsSpendsEnergyAndTrainsSkills()
        {
            // A refresh rate of 0 keeps CurrentResourceB from changing during the waits, so each
            // change in it comes from the quest.
            GameManager.ResourceBRefreshRate = 0;
            // Skill 0 starts with 90 experience, and 3 gems are there for the bonus calls at the
            // end.
            GameManager.CurrSkillExp[0] = 90;
            GameManager.CurrentGems = 3;
            Call("UIPanelsManager", "OpenPanelWithString", "Quest");
            Call("QuestRow(Clone)[0]", "StartQuest");
            UIQuest quest = Find<UIQuest>("QuestGame");
            // A fully correct round scores GOOD and leaves CurrentResourceB at 18.75; a round with
            // no clicks scores SLOW.
            PlayRound(1);
            Assert.Equal("GOOD", quest.RoundText.text);
            Assert.Equal(18.75, GameManager.CurrentResourceB);
            PlayRound(0);
            Assert.Equal("SLOW", quest.RoundText.text);
            // Half a second after SLOW appears, its text is at alpha 0.55 and x scale 0.52.
            Wait(0.5f);
            Assert.Equal(0.55f, quest.RoundText.color.a, 2);
            Assert.Equal(0.52f, quest.RoundText.transform.localScale.x, 2);
            PlayRound(1);
            PlayRound(1);
            // After the fourth round and one more second, CurrentResourceB is 15, and the result
            // panel lists a bar for skill 0 only.
            Wait(1);
            Assert.Equal(15, GameManager.CurrentResourceB);
            string shown = Show("QuestResultPanel");
            Assert.Contains("QuestResultBar0/CurrRewardBar: image none fill 0.88", shown);
            Assert.Contains("QuestResultBar0/RewardSkillValue: \"17/20\"", shown);
            Assert.DoesNotContain("QuestResultBar1", shown);
            // Skill 0, which started at 90 experience, is now level 1 with 7.5 experience. Skills
            // 2 and 3 gained experience without reaching a level.
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, GameManager.CurrentSkillsLvl);
            Assert.Equal(new[] { 7.5, 0, 13.125, 8.75, 0 }, GameManager.CurrSkillExp);
            Assert.Equal(1, GameManager.CurrentResourceA);
            // AddScoreBonus followed by AddBonusScore takes the gems from 3 to 1.
            Call("QuestGame", "AddScoreBonus");
            Call("QuestManager", "AddBonusScore");
            Assert.Equal(1, GameManager.CurrentGems);
            // A second AddScoreBonus on its own spends nothing, and the quest's buttons no longer
            // appear in the shown text.
            Call("QuestGame", "AddScoreBonus");
            Assert.Equal(1, GameManager.CurrentGems);
            Assert.DoesNotContain("QuestGame/Buttons", Show("QuestGame"));
        }

        [Fact]
        public void ItemsRollRaiseTheTierAndUse()
        {
            Call("UIPanelsManager", "OpenPanelWithString", "Items");
            // Reseeding right before the purchases fixes the item that each roll picks.
            UnityEngine.Random.InitState(1);
            // Two purchases bring the balance to 0, and the panel then shows one Item11.
            Call("ItemsManager", "BuyNewItem");
            Call("ItemsManager", "BuyNewItem");
            Assert.Equal(0, GameManager.CurrentBalance);
            Wait(0.25f);
            Assert.Contains("ItemsPanel/Item11: \"1\"", Show("ItemsPanel"));
            // Consuming Item11 adds 40 to the balance; the count goes back to 0 and its use button
            // turns off.
            Call("ItemsManager", "ConsumeObject", Asset<ItemData>("Item11"));
            Assert.Equal(40, GameManager.CurrentBalance);
            Wait(0.25f);
            string shown = Show("ItemsPanel");
            Assert.Contains("ItemsPanel/Item11: \"0\"", shown);
            Assert.Contains("ItemsPanel/UseItem11: off", shown);
            GameManager.CurrentBalance = 1500;
            // Starting from 1500, two UpgradeItemsTier calls leave RollsTier at 1.
            Call("ItemsManager", "UpgradeItemsTier");
            Call("ItemsManager", "UpgradeItemsTier");
            Assert.Equal(1, GameManager.RollsTier);
            // At tier 1, seed 1 rolls Item21 instead of Item11, and this purchase brings the
            // balance to 0.
            UnityEngine.Random.InitState(1);
            Call("ItemsManager", "BuyNewItem");
            Assert.Equal(1, Asset<ItemData>("Item21").Amount);
            Assert.Equal(0, GameManager.CurrentBalance);
        }

        [Fact]
        public void UpgradesBuyLevelsUpToMaxAndTakeEffect()
        {
            Call("UIPanelsManager", "OpenPanelWithString", "Upgrades");
            // The five buys on tab 5, one each on tabs 1 and 3, and two on tab 4 spend 32500 of
            // the 40000, leaving 7500.
            GameManager.CurrentBalance = 40000;
            for (int i = 0; i < 5; i++)
                Call("UpgradeTab(Clone)[5]", "BuyUpgrade");
            Call("UpgradeTab(Clone)[1]", "BuyUpgrade");
            Call("UpgradeTab(Clone)[3]", "BuyUpgrade");
            Call("UpgradeTab(Clone)[4]", "BuyUpgrade");
            Call("UpgradeTab(Clone)[4]", "BuyUpgrade");
            Assert.Equal(7500, GameManager.CurrentBalance);
            // After five buys tab 5 is at its maximum, shows +50 and has no buy button. Tab 4
            // after two buys shows +200%, and its next level costs $4.5K.
            Assert.Equal(70, GameManager.MaxResourceB);
            Assert.True(Program.Find("UpgradeTab(Clone)[5]/MaxLvlBox").activeSelf);
            Assert.False(Program.Find("UpgradeTab(Clone)[4]/MaxLvlBox").activeSelf);
            string shown = Show("UpgradesPanel");
            Assert.Contains("UpgradeTab(Clone)[5]/UpgradeLVL: \"+50\"", shown);
            Assert.Contains("UpgradeTab(Clone)[4]/UpgradeLVL: \"+200%\"", shown);
            Assert.Contains("UpgradeTab(Clone)[4]/UpgradeBox/UpgradeCost: \"$4.5K\"", shown);
            // Consuming Item12 with CurrentResourceB at 0 raises it to 12.
            Asset<ItemData>("Item12").Amount = 1;
            GameManager.CurrentResourceB = 0;
            Call("ItemsManager", "ConsumeObject", Asset<ItemData>("Item12"));
            Assert.Equal(12, GameManager.CurrentResourceB, 5);
            // Ten seconds later CurrentResourceB is 13.2, a rise of 1.2.
            Wait(10);
            Assert.Equal(13.2, GameManager.CurrentResourceB, 3);
            Call("UIPanelsManager", "OpenPanelWithString", "Items");
            // Seed 14 now gives RareItem2, while in ItemRollsFallInBandsByTierAfterTheRareShare
            // the same seed gives Item11.
            UnityEngine.Random.InitState(14);
            Call("ItemsManager", "BuyNewItem");
            Assert.Equal(1, Asset<ItemData>("RareItem2").Amount);
            // This check reads the text saved before the item was consumed, and confirms that tab
            // 5 had no buy button at its maximum.
            Assert.DoesNotContain("UpgradeTab(Clone)[5]/UpgradeBox/BuyButton", shown);
        }

        [Fact]
        public void RewardedAdPaysThroughThePopupThenCoolsDown()
        {
            // With CurrentResourceA at 2, ad bar 1's watch button is on after the 0.25 s update.
            GameManager.CurrentResourceA = 2;
            Wait(0.25f);
            Assert.Contains("AdBar1/WatchAdButton: on", Show("UIManager"));
            // With NoFill set, WatchAd still opens the Reward popup, which offers x200.
            RewardBasedVideoAd.NoFill = true;
            Call("UIManager/AdBar1", "WatchAd");
            Assert.Contains("Reward/RewardAdmount: \"x200\"", Show("Reward"));
            double balance = GameManager.CurrentBalance;
            // ResolveReward adds exactly 200 to the balance and hides the popup.
            Call("Reward", "ResolveReward");
            Assert.Equal(balance + 200, GameManager.CurrentBalance);
            Assert.False(Program.Find("Reward").activeSelf);
            Wait(0.25f);
            string shown = Show("UIManager");
            // After 0.25 s, bar 1 is on a cooldown that shows 14:59, and its button is off.
            Assert.Contains("AdBar1/TimerText: \"14:59\"", shown);
            Assert.Contains("AdBar1/WatchAdButton: off", shown);
            // Bar 0 shows 0:0 with its button off, and bar 2 shows NO ADS.
            Assert.Contains("AdBar0/TimerText: \"0:0\"", shown);
            Assert.Contains("AdBar0/WatchAdButton: off", shown);
            Assert.Contains("AdBar2/TimerText: \"NO ADS\"", shown);
            // After 60 more seconds the cooldown reads 13:59, one minute less.
            Wait(60);
            Assert.Contains("AdBar1/TimerText: \"13:59\"", Show("UIManager"));
        }

        /// <summary>
        /// Plays one round of the running quest, clicking on each panel every correct button (mode
        /// 1), also one wrong button (mode 2) or nothing (mode 0); returns once the round is scored.
        /// </summary>
        internal static void PlayRound(int mode)
        {
            UIQuest quest = Find<UIQuest>("QuestGame");
            // In modes 0 and 1, wrong starts as true, so a wrong button is never clicked. In mode
            // 2 it starts as false and turns true after the first wrong click, so at most one
            // wrong button is clicked.
            bool shown = false, wrong = mode < 2;
            // The loop stops after 400 frames, so PlayRound returns even if the round never ends.
            for (int frame = 0; frame < 400; frame++)
            {
                Engine.Step();
                bool active = quest.ButtonsPanel.activeSelf;
                // The round counts as scored once the buttons panel has been seen active and then
                // becomes inactive.
                if (shown && !active)
                    return;
                shown |= active;
                // Mode 0 skips this loop and clicks nothing.
                for (int i = 0; i < 4 && active && mode > 0; i++)
                {
                    Button button = quest.Buttons[i];
                    // A button is correct when its sprite is ButtonImages[1]; only buttons with
                    // ButtonImages[0] are clicked as wrong ones.
                    bool right = button.image.sprite == quest.ButtonImages[1];
                    // Only interactable buttons are clicked.
                    if (button.interactable && (right || !wrong && button.image.sprite == quest.ButtonImages[0]))
                    {
                        wrong |= !right;
                        Call("QuestGame", "ButtonClicked", i);
                    }
                }
            }
        }
    }
}
