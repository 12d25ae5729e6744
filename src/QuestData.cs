/*
 * Creates a quest asset that holds cooldown timers, unlock state, resource requirements, minigame
 * pacing, score thresholds and skill rewards.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu]
public class QuestData : ScriptableObject {
    public string QuestID;
    public SpriteAnimator QuestAnimation;
    public float QuestRefreshTimer;
    public float QuestCurrentTimer;

    public bool Unlocked;

    public double QuestResourceAReq;
    public double QuestResourceBReq;

    public string QuestTitle;

    public float QuestSpeed;
    public int PanelsPerRound;
    public int Rounds;

    /// <summary>
    /// Compared with the round's fraction of correct clicks; BadResultLevel marks the upper bound
    /// of a bad round.
    /// </summary>
    public float GreatResultLevel; // needed score to get great results
    public float BadResultLevel;

    /// <summary>
    /// One reward per skill, indexed the same way as the skill arrays.
    /// </summary>
    public double[] SkillsRewards;
}
