/*
 * Creates a stat asset with lifetime and current values and achievement tiers stored in parallel
 * arrays, indexed by AchivementLevel.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu]
public class StatData : ScriptableObject {
    public StatType Type;
    public string Name;
    public string Description;
    public Sprite AchivementImage;

    [Header("Display Data")]
    public double LifetimeValue;
    public double CurrentGameValue;
    public bool AchivementBeingDisplayed;

    [Header("Achivements Setup")]
	public int AchivementLevel;
	public double[] AchivmentCap;
	public double[] AchivmentReward;
	public string[] AchivmentTitle;
	public string[] AchivmentDescription;


    /// <summary>
    /// Returns true only when nothing is being shown, a tier remains and the current value reaches
    /// that tier's cap. For example, caps [10, 100] at level 1 with a value of 150 give true.
    /// </summary>
    public bool DisplayAchivement() { // checks if achivement should be desplayed
        if (AchivementBeingDisplayed || (AchivementLevel >= AchivmentCap.Length))
            return false;

        if (CurrentGameValue >= AchivmentCap[AchivementLevel]) {
            return true;
        }

        return false;
    }
}
