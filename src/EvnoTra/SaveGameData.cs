/*
 * Moves the game state between live objects and two JSON files. SaveJson packs GameManager's
 * static values and the per-entry fields of the tutorial, item, upgrade, quest and factory
 * managers into PlayerData and FactoriesData, and LoadJson unpacks them. Per-entry data travels as
 * parallel arrays indexed like the managers' own arrays, so a save only loads correctly if those
 * arrays keep their order. LoadJson either seeds a fresh game and returns, or restores the save
 * and then passes the seconds since LastSaveTime to the factory and quest managers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Saves the player and the factories as PlayerData.json and FactoriesData.json under
    /// Application.persistentDataPath. Loading with no save starts a new game; loading a save
    /// credits the time since it was written.
    /// </summary>
    public static class SaveGameData
    {
        private static string PlayerPath { get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); } }
        private static string FactoriesPath { get { return Path.Combine(Application.persistentDataPath, "FactoriesData.json"); } }

        public static void SaveJson()
        {
            FactoryData[] fDs = FactoriesManager.Instance.FDs;
            QuestData[] quests = QuestDataManager.Instance.QuestDataObjects;

            // LastSaveTime is whole Unix seconds in UTC, so the idle time LoadJson derives from it
            // does not shift with the device's time zone.
            PlayerData player = new PlayerData
            {
                LastSaveTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                Money = GameManager.CurrentBalance,
                LifeTimeEarnings = GameManager.LifeTimeEarnings,
                Gems = GameManager.CurrentGems,
                ResourceA = GameManager.CurrentResourceA,
                ResourceB = GameManager.CurrentResourceB,
                MaxResourceB = GameManager.MaxResourceB,
                ItemRollTier = GameManager.RollsTier,
                MaxSkillsExp = GameManager.MaxSkillExp,
                CurrSkillsExp = GameManager.CurrSkillExp,
                CurrSkillLvl = GameManager.CurrentSkillsLvl,
                Chests = GameManager.CurrentChests,
                FinishedTutorialSteps = TutorialDataManager.Instance.TutorialSteps.Select(s => s.Finished).ToArray(),
                ItemsAmount = ItemsManager.Instance.ItemsData.Select(i => i.Amount).ToArray(),
                UpgradesLevels = UpgradesManager.Instance.AllUpgrades.Select(u => u.Lvl).ToArray(),
                QuestsUnlockValues = quests.Select(q => q.Unlocked).ToArray(),
                QuestsTimers = quests.Select(q => q.QuestCurrentTimer).ToArray()
            };

            // Every array gets one slot per FactoryData, in fDs order, so index i in all twelve
            // arrays describes the same factory; LoadJson reads them back with a single index.
            FactoriesData factories = new FactoriesData
            {
                Count = fDs.Select(d => d.FactoryCount).ToArray(),
                UpgradesMultiplayer = fDs.Select(d => d.FactoryUpgradesMultiplier).ToArray(),
                CurrentTimer = fDs.Select(d => d.CurrentTimer).ToArray(),
                CompletionTimer = fDs.Select(d => d.CompletionTimer).ToArray(),
                CurrentWorkTimer = fDs.Select(d => d.CurrentWorkTimer).ToArray(),
                Running = fDs.Select(d => d.Running).ToArray(),
                Automated = fDs.Select(d => d.Automated).ToArray(),
                Unlocked = fDs.Select(d => d.Unlocked).ToArray(),
                Upgrading = fDs.Select(d => d.Upgrading).ToArray(),
                Lvl = fDs.Select(d => d.Lvl).ToArray(),
                UpgradeTimer = fDs.Select(d => d.UpgradeTimer).ToArray(),
                CurrentCurrency = fDs.Select(d => d.CurrentCurrency).ToArray()
            };

            // The player file is written first. LoadJson tests only this file's existence and then
            // reads FactoriesData.json unconditionally, so File.ReadAllText throws there if the
            // factories file is absent.
            File.WriteAllText(PlayerPath, JsonUtility.ToJson(player));
            File.WriteAllText(FactoriesPath, JsonUtility.ToJson(factories));
        }

        public static void LoadJson()
        {
            FactoryData[] fDs = FactoriesManager.Instance.FDs;
            QuestData[] quests = QuestDataManager.Instance.QuestDataObjects;
            int skills = QuestDataManager.Instance.SkillNames.Length;

            // Cleared before either branch, so the new-game path, which returns early, leaves it
            // at 0 and UIManager.Start skips IdleProfits.Init.
            GameManager.Idleprofits = 0;

            if (!File.Exists(PlayerPath))
            {
                GameManager.CurrentBalance = GameManager.Instance.MainGameData.StartingBalance;
                GameManager.LifeTimeEarnings = 0;
                GameManager.CurrentGems = 0;
                GameManager.CurrentResourceA = 0;
                GameManager.CurrentResourceB = GameManager.MaxResourceB = GameManager.Instance.StartingResourceB;
                GameManager.RollsTier = 0;
                // Example: with three skill names and FirstMaxSkillExp 100 this gives {100, 100,
                // 100}; experience and levels start as zero-filled arrays of the same length.
                GameManager.MaxSkillExp = Enumerable.Repeat(GameManager.Instance.FirstMaxSkillExp, skills).ToArray();
                GameManager.CurrSkillExp = new double[skills];
                GameManager.CurrentSkillsLvl = new int[skills];
                GameManager.CurrentChests = new int[3];
                // Only the first factory receives a starting count; the other FactoryData entries
                // are not touched here.
                fDs[0].FactoryCount = GameManager.Instance.MainGameData.FirstFactoryCount;
                // Returning here skips the restore loops and the idle-time calculation, since
                // there is no LastSaveTime to measure from.
                return;
            }

            PlayerData player = JsonUtility.FromJson<PlayerData>(File.ReadAllText(PlayerPath));
            FactoriesData factories = JsonUtility.FromJson<FactoriesData>(File.ReadAllText(FactoriesPath));

            GameManager.CurrentBalance = player.Money;
            GameManager.LifeTimeEarnings = player.LifeTimeEarnings;
            GameManager.CurrentGems = player.Gems;
            GameManager.CurrentResourceA = player.ResourceA;
            GameManager.CurrentResourceB = player.ResourceB;
            GameManager.MaxResourceB = player.MaxResourceB;
            GameManager.RollsTier = player.ItemRollTier;
            GameManager.MaxSkillExp = player.MaxSkillsExp;
            GameManager.CurrSkillExp = player.CurrSkillsExp;
            GameManager.CurrentSkillsLvl = player.CurrSkillLvl;
            GameManager.CurrentChests = player.Chests;

            // Each loop runs over the saved array's length: a save with fewer entries than the
            // manager leaves the remaining entries as they are, while one with more throws an
            // out-of-range exception on the manager's collection.
            for (int i = 0; i < player.FinishedTutorialSteps.Length; i++)
                TutorialDataManager.Instance.TutorialSteps[i].Finished = player.FinishedTutorialSteps[i];

            for (int i = 0; i < player.ItemsAmount.Length; i++)
                ItemsManager.Instance.ItemsData[i].Amount = player.ItemsAmount[i];

            for (int i = 0; i < player.UpgradesLevels.Length; i++)
                UpgradesManager.Instance.AllUpgrades[i].Lvl = player.UpgradesLevels[i];

            // QuestsTimers is read with the same index, relying on SaveJson having built both
            // arrays from the same quests array.
            for (int i = 0; i < player.QuestsUnlockValues.Length; i++)
            {
                quests[i].Unlocked = player.QuestsUnlockValues[i];
                quests[i].QuestCurrentTimer = player.QuestsTimers[i];
            }

            // Count's length drives the loop, so the other eleven factory arrays must be at least
            // as long; SaveJson makes them all equal.
            for (int i = 0; i < factories.Count.Length; i++)
            {
                fDs[i].FactoryCount = factories.Count[i];
                fDs[i].FactoryUpgradesMultiplier = factories.UpgradesMultiplayer[i];
                fDs[i].CurrentTimer = factories.CurrentTimer[i];
                fDs[i].CompletionTimer = factories.CompletionTimer[i];
                fDs[i].CurrentWorkTimer = factories.CurrentWorkTimer[i];
                fDs[i].Running = factories.Running[i];
                fDs[i].Automated = factories.Automated[i];
                fDs[i].Unlocked = factories.Unlocked[i];
                fDs[i].Upgrading = factories.Upgrading[i];
                fDs[i].Lvl = factories.Lvl[i];
                fDs[i].UpgradeTimer = factories.UpgradeTimer[i];
                fDs[i].CurrentCurrency = factories.CurrentCurrency[i];
            }

            // Example: LastSaveTime 1000 and now 1600 give 600 seconds. The long difference
            // becomes a float, and a clock set back since the save yields a negative value, which
            // is passed on unchanged.
            float secondsIdle = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - player.LastSaveTime;

            for (int i = 0; i < factories.Count.Length; i++)
                FactoriesManager.Instance.CalculateIdleProfit(secondsIdle, factories.CurrentTimer[i], fDs[i]);

            QuestDataManager.Instance.CalculateIdleTimeGain(secondsIdle);
        }
    }
}
