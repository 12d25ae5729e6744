/*
 * Creates an upgrade asset holding its cost, multiplier, level limits, cost table, type and count.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu]
public class UpgradesData : ScriptableObject
{
    public int ID;
    public string Name;
    public Sprite Image;
    public string Description;
    public float Cost;
    public float Multiplayer;

    public bool Unlocked;
    public int Lvl;

    public int MaxLvl;

    public double[] Costs;

    public Upgrade UpgradeType;
    public double BaseCost;
    public double UpgradeMultipler;
    public int UpgradesCount;
}
