/*
 * Reward kinds that choose how a reward's amount label is shown, and the statistic categories
 * recorded by StatsManager.
 */
namespace EvnoTra
{
    public enum RewardType
    {
        Currency,
        CurrencyByLvl,
        DoubleIdle,
        CurrencyMultipler,
        Gems,
        Chest,
        WoodenChest,
        IronChest,
        GoldChest,
        Item,
        SkillExp,
        QuestTime
    }

    public enum StatType { 
        Currency,
        ResourceA,
        ResourceB,
        MaxResourceB,
        Quests,
        Items,
        RareRolls
    }
}
