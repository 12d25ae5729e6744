/*
 * Tracks a progress level by comparing GameManager.CurrentResourceA against threshold values, and
 * reports the levels it reaches through progressGainedDelegate. The level is computed at Start and
 * again on each ProgressGained call, and it never moves down.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIProgressManager : Singleton<UIProgressManager>
    {
        public delegate void OnProgressGained(int level);

        public OnProgressGained progressGainedDelegate;
        public double[] ProgressValues;
        private int currentLevel;

        private void Start()
        {
            CalculateCurrentLevel();
        }

        public void ProgressGained()
        {
            CalculateCurrentLevel();
        }

        public int GetCurrentLevel()
        {
            return currentLevel;
        }

        /// <summary>
        /// Scans levels from currentLevel up to 4, so ProgressValues needs at least five entries.
        /// Each threshold that is met sets the level and fires the delegate, the current level
        /// included: with thresholds 0, 100, 500 and a resource of 150, it fires 0 then 1 and ends
        /// at level 1.
        /// </summary>
        private void CalculateCurrentLevel()
        {
            for (int i = currentLevel; i < 5; i++)
            {
                if (GameManager.CurrentResourceA >= ProgressValues[i])
                {
                    currentLevel = i;
                    if (progressGainedDelegate != null)
                    {
                        progressGainedDelegate(i);
                    }
                }
            }
        }
    }
}
