/*
 * Keeps StatData records reachable by StatType and checks them for achievements as values change.
 * InitializeDatabase must run before AddValue, which looks records up in the dictionary it builds;
 * a duplicate Type makes Dictionary.Add throw. Checks only happen while GameManager.CurrentState
 * is State.Running, and a record that DisplayAchivement accepts is flagged and handed to
 * AchivementUIManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra
{
    public class StatsManager : Singleton<StatsManager>
    {
        public StatData[] StatsData;

        private Dictionary<StatType, StatData> dataDictionary;

        public void InitializeDatabase()
        {
            dataDictionary = new Dictionary<StatType, StatData>();

            foreach(StatData data in StatsData)
            {
                dataDictionary.Add(data.Type, data);
            }
        }

        public void CheckAllAchivements()
        {
            foreach(StatData data in StatsData)
            {
                CheckIfAchivement(data);
            }
        }

        public void AddValue(StatType statType, double amount)
        {
            dataDictionary[statType].CurrentGameValue += amount;

            CheckIfAchivement(dataDictionary[statType]);
        }

        public void AchivementAccepted(StatData data)
        {
            data.AchivementLevel += 1;
            data.AchivementBeingDisplayed = false;

            // Rechecking right after the level rises lets a further achievement for the same
            // record show at once if DisplayAchivement now accepts it.
            CheckIfAchivement(data);
        }



        private void CheckIfAchivement(StatData data)
        {
            if (GameManager.CurrentState == State.Running)
            {
                if (data.DisplayAchivement())
                {
                    ShowGainedAchivement(data);
                }
            }
        }

        private void ShowGainedAchivement(StatData data)
        {
            data.AchivementBeingDisplayed = true;

            AchivementUIManager.Instance.DisplayNewAchivement(data);
        }
    }
}
