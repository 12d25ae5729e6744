/*
 * Groups upgrade data by Upgrade type and reports each type's combined bonus. The lookup table is
 * built on the first UpgradeValue call. Each bonus is then the sum of Lvl times Multiplayer over
 * that type's group, while AllUpgrades is a separate list shown by the upgrades screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra
{
    public class UpgradesManager : Singleton<UpgradesManager>
    {
        public UpgradesData[] AllUpgrades;

        public UpgradesData[] CurrencyWorkGainUpgrades;
        public UpgradesData[] ResourceBGainUpgrades;
        public UpgradesData[] ResourceAGainUpgrades;
        public UpgradesData[] RareRollChance;
        public UpgradesData[] ItemResourceGain;
        public UpgradesData[] MaxResourceB;

        /// <summary>
        /// Scratch total, reset to zero at the start of each UpgradeValue call.
        /// </summary>
        private double dUpgradeValue;
        private bool initialized;

        private Dictionary<Upgrade, UpgradesData[]> upgradesDictionary;

        /// <summary>
        /// Stores the group arrays as they are at first use, so a new array assigned to a field
        /// later is not seen. Every group must be assigned, or the loop in UpgradeValue throws.
        /// </summary>
        private void Initialize()
        {
            upgradesDictionary = new Dictionary<Upgrade, UpgradesData[]>();
            upgradesDictionary.Add(Upgrade.CurrencyWorkGain, CurrencyWorkGainUpgrades);
            upgradesDictionary.Add(Upgrade.ResourceAGain, ResourceAGainUpgrades);
            upgradesDictionary.Add(Upgrade.ResourceBGain, ResourceBGainUpgrades);
            upgradesDictionary.Add(Upgrade.ItemResourceGain, ItemResourceGain);
            upgradesDictionary.Add(Upgrade.RareRollChance, RareRollChance);
            upgradesDictionary.Add(Upgrade.MaxResourceB, MaxResourceB);
            initialized = true;
        }

        public double UpgradeValue(Upgrade upgradeType)
        {
            if (!initialized)
                Initialize();

            dUpgradeValue = 0d;

            // Two upgrades, one at Lvl 2 with 0.1 and one at Lvl 1 with 0.05, give 0.25; a group
            // with every level at zero gives 0.
            foreach (UpgradesData data in upgradesDictionary[upgradeType])
            {
                dUpgradeValue += data.Lvl * data.Multiplayer;
            }

            return dUpgradeValue;
        }

        /// <summary>
        /// Adds one level's step to the cap and records it in the MaxResourceB statistic.
        /// </summary>
        public void AddMaxResourceB(UpgradesData data)
        {
            GameManager.MaxResourceB += data.Multiplayer; 
            StatsManager.Instance.AddValue(StatType.MaxResourceB, data.Multiplayer);
        }
    }

    public enum Upgrade
    {
        ResourceAGain,
        ResourceBGain,
        CurrencyWorkGain,
        ItemResourceGain,
        RareRollChance,
        MaxResourceB
    }
}
