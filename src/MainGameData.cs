/*
 * Creates a game settings asset with starting balance, name, first factory count and prestige
 * multiplier.
 */
using UnityEngine;


[CreateAssetMenu]
public class MainGameData : ScriptableObject
{
    public double StartingBalance;
    public string GameName;
    public int FirstFactoryCount;


    public float PrestigeMultipler;
}
