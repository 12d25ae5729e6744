/*
 * The static fields hold the player's live state, and the component's own fields are new-game
 * settings. Awake resets the state, sizes RewardTimers from AdBarsCount, builds the stats database
 * and only then loads the save. Update counts every reward timer down to zero each frame. The
 * static helpers change the balance, resources and skill experience and report gains to
 * StatsManager.
 */
using System;
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Holds the player's state, which the game reads statically, and loads it on Awake and saves
    /// it on quit.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        public MainGameData MainGameData;

        [Header("New game")]
        public double FirstMaxSkillExp;
        public double StartingResourceB;
        public float BaseResourceBRefreshRate;
        public int AdBarsCount;

        public static event Action OnUpdateBalance;

        public static double CurrentBalance;
        public static double LifeTimeEarnings;
        public static double CurrentGems;
        public static double CurrentResourceA;
        public static double CurrentResourceB;
        public static double MaxResourceB;
        public static float ResourceBRefreshRate;
        public static double Idleprofits;
        public static double EarningsPerSecond;
        public static int[] CurrentChests;
        public static double[] MaxSkillExp;
        public static double[] CurrSkillExp;
        public static int[] CurrentSkillsLvl;
        public static int RollsTier;
        public static State CurrentState = State.Loading;
        public static int CurrentBuyMultiplier = 1;
        public static int CurrentlyChosenWork;
        public static float[] RewardTimers;
        public static bool MusicOff;
        public static float AudioVolume = 1;

        private void Awake()
        {
            CurrentState = State.Loading;
            ResourceBRefreshRate = BaseResourceBRefreshRate;
            // One timer per ad bar, at the same index as the bar.
            RewardTimers = new float[AdBarsCount];

            // The stats database is set up before loading, because the load follows it.
            StatsManager.Instance.InitializeDatabase();
            SaveGameData.LoadJson();
        }

        private void Update()
        {
            for (int i = 0; i < RewardTimers.Length; i++)
            {
                RewardTimers[i] -= Time.deltaTime;
                // Clamped so that a timer rests at 0 rather than going negative.
                if (RewardTimers[i] < 0)
                    RewardTimers[i] = 0;
            }
        }

        private void OnApplicationQuit()
        {
            CurrentState = State.Quitting;
            SaveGameData.SaveJson();
        }

        /// <summary>
        /// A negative amount spends; a profit also counts towards the lifetime earnings.
        /// </summary>
        public static void AddToBalance(double amount)
        {
            CurrentBalance += amount;

            if (amount > 0)
            {
                LifeTimeEarnings += amount;
                StatsManager.Instance.AddValue(StatType.Currency, amount);
            }

            // Listeners are told after every change, whether a spend or a profit.
            if (OnUpdateBalance != null)
                OnUpdateBalance();
        }

        public static double GetCurrentBalance()
        {
            return CurrentBalance;
        }

        public static bool CanBuy(double cost)
        {
            // A cost equal to the balance can be bought.
            return cost <= CurrentBalance;
        }

        /// <summary>
        /// The buy-amount button: how many shops each purchase buys; 150 or more buys as many as the
        /// balance allows.
        /// </summary>
        public void SetBuyMultiplier(int multiplier)
        {
            CurrentBuyMultiplier = multiplier;
        }

        public static string FormatNumber(double value)
        {
            return NumberFormater.Currency(value);
        }

        public static void AddResourceB(double amount)
        {
            CurrentResourceB += amount;
            // Capped at MaxResourceB.
            if (CurrentResourceB > MaxResourceB)
                CurrentResourceB = MaxResourceB;

            StatsManager.Instance.AddValue(StatType.ResourceB, amount);
        }

        /// <summary>
        /// Every full MaxSkillExp raises the skill's level and ResourceA by one; the surplus carries
        /// over.
        /// </summary>
        public static void AddSkillExp(double amount, int index)
        {
            CurrSkillExp[index] += amount;

            // Example with MaxSkillExp 100 and current experience 30, adding 250: experience goes
            // 280, then 180, then 80, the level rises by 2, and ResourceA rises by 2.
            while (CurrSkillExp[index] >= MaxSkillExp[index])
            {
                CurrSkillExp[index] -= MaxSkillExp[index];
                CurrentSkillsLvl[index]++;
                CurrentResourceA++;
                StatsManager.Instance.AddValue(StatType.ResourceA, 1);
            }
        }

        public static void CalculateEPS()
        {
            // Recomputed from zero as the sum of every factory's profit per second.
            EarningsPerSecond = 0;
            foreach (FactoryData data in FactoriesManager.Instance.FDs)
                EarningsPerSecond += FactoriesManager.Instance.CalculateProfitPerSecond(data);
        }

        public static double CalculateShareHolderBonus(double amount)
        {
            // Scales the amount by the prestige multiplier from MainGameData.
            return amount * Instance.MainGameData.PrestigeMultipler;
        }
    }
}
