/*
 * Creates a ScriptableObject asset, listed in Unity's Create menu through CreateAssetMenu, that
 * holds one factory's images, name, base profit, cost and capacity values, timers, upgrade costs
 * and timers, flags, and a link to another FactoryData.
 */
using UnityEngine;

[CreateAssetMenu]
public class FactoryData : ScriptableObject
{
    public Sprite[] FactoryImage; // hardcoded to array of 3
    public string FactoryName;
    public float[] BaseFactoryProfit;
    public float BaseFactoryCost;
    public double[] BaseFactoryCapacity;

    /// <summary>
    /// Stored as a double, like the capacities, while the profits and base cost are floats.
    /// </summary>
    public double CurrentCurrency;


    public float BaseCompletionTimer;
    public float CompletionTimer;

    public float CurrentTimer;
    public float CurrentWorkTimer;
    public float CompletionWorkTimer;

    public float FactoryCostMultipler;
    public float FactoryUpgradesMultiplier;

    public int FactoryTimerDivision;

    public int FactoryCount;

    public int ID;

    public int Lvl;


    public float[] UpgradeTimers;
    public double[] UpgradeCosts;

    public float UpgradeTimer;


    public float AutomateCost;
    public string AutomateDescription;
    public bool Automated;

    public bool Unlocked;

    public bool Running;

    public bool Upgrading;

    public bool BurstIcons;

    public bool CollectibleCurrency;


    /// <summary>
    /// References another FactoryData asset; it is not checked for null here.
    /// </summary>
    public FactoryData ConnectedFactory;
}
