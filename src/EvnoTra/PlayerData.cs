/*
 * Holds player progress in one serializable class: money, gems and resources as doubles, and
 * arrays for skills, chests, items, upgrades, tutorial steps and quest state.
 */
using EvnoTra;

namespace EvnoTra {
    [System.Serializable]
    public class PlayerData
    {
        /// <summary>
        /// Stored as a long rather than a float or double.
        /// </summary>
        public long LastSaveTime;
        public double Money;
        public double LifeTimeEarnings;
        public double Gems;

        // game progress
        public double ResourceA;
        public double ResourceB;
        public double MaxResourceB;

        public int ItemRollTier;
        public float DoubleEarningsTimer;

        /// <summary>
        /// Each array is sized and filled by whatever code fills this object; nothing here sets a
        /// length.
        /// </summary>
        public double[] CurrResourcesSupp;
        public double[] MaxSkillsExp;
        public double[] CurrSkillsExp;

        public int[] CurrSkillLvl;
        public int[] Chests;
        public bool[] FinishedTutorialSteps; // Array of bools signalizing which tutorials were already shown

        public int[] ItemsAmount;


        public int[] UpgradesLevels;
        public bool[] QuestsUnlockValues;
        public float[] QuestsTimers;
    }
}
