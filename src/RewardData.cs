/*
 * Creates a reward asset whose ResolveReward applies Amount according to the Reward type. Index
 * selects the chest, item or skill for the types that need one.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu]
public class RewardData : ScriptableObject
{
    public Sprite RewardImage;
    public string RewardDescription;
    public RewardType Reward;
    public double Amount;

    public int Index;

    public void ResolveReward()
    {
        switch (Reward)
        {
            case RewardType.Currency:
                GameManager.AddToBalance(Amount);
                break;
            case RewardType.CurrencyByLvl:
                // The amount is scaled by ResourceA. For example, 50 times 3 adds 150.
                GameManager.AddToBalance(Amount * GameManager.CurrentResourceA);
                break;
            case RewardType.DoubleIdle:
                // Amount is ignored here; the balance gains the idle profits once more.
                GameManager.AddToBalance(GameManager.Idleprofits);
                break;
            case RewardType.Gems:
                GameManager.CurrentGems += Amount;
                break;
            case RewardType.Chest:
                // The cast to int truncates Amount, so 2.7 adds 2.
                GameManager.CurrentChests[Index] += (int)Amount;
                break;
            case RewardType.Item:
                ItemsManager.Instance.ItemsData[Index].Amount += (int)Amount;
                break;
            case RewardType.SkillExp:
                // The amount is a fraction of that skill's max experience plus a flat 5. For
                // example, 0.1 times 200 plus 5 gives 25.
                GameManager.AddSkillExp((Amount * GameManager.MaxSkillExp[Index] + 5), Index);
                break;
            case RewardType.QuestTime:
                // Only unlocked quests are advanced, by Amount seconds.
                QuestDataManager.Instance.AddTime((float)Amount);
                break;
            default:
                break;
        }
    }
}
