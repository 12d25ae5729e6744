/*
 * Holds factory state as separate arrays of counts, upgrade multipliers, timers, flags, levels and
 * currency in a serializable class with no behavior of its own.
 */
using EvnoTra;

namespace EvnoTra {
    /// <summary>
    /// The Serializable attribute lets Unity and .NET serializers write out these public array
    /// fields.
    /// </summary>
    [System.Serializable]
    public class FactoriesData {
        public int[] Count;             // index
        public float[] UpgradesMultiplayer; 
        public float[] CurrentTimer;

        public float[] CompletionTimer;

        public float[] CurrentWorkTimer;

        public bool[] Running;          
        public bool[] Automated;        
        public bool[] Unlocked;

        public bool[] Upgrading;

        public int[] Lvl;

        public float[] UpgradeTimer;

        public double[] CurrentCurrency;
    }
}
