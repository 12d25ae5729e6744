/*
 * Creates an item asset with a name, sprite, held amount and three bonus values.
 */
using UnityEngine;

[CreateAssetMenu]
public class ItemData : ScriptableObject
{
    public string Name;
    public Sprite Image;

    public int Amount;
    public double CurrencyBonus;
    public double ResourceABonus;
    public double ResourceBBonus;
}
