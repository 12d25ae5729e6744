/*
 * Runs the item economy: buying a random item at the current tier's price, paying to raise that
 * tier, and consuming an owned item for its bonuses. A purchase deducts the balance first, then
 * RollNewItem picks a rare or tiered item and AddItem raises its count, records stats and bursts
 * one icon in the items panel.
 */
using UnityEngine;
namespace EvnoTra
{
    public class ItemsManager : Singleton<ItemsManager>
    {
        public ItemData[] ItemsData;

        public double[] ItemsRollsCosts;
        public double[] TierUpgradeCost;
        public ItemData[] RareRolls;
        public ItemData[] Tier1Rolls;
        public ItemData[] Tier2Rolls;
        public ItemData[] Tier3Rolls;
        public ItemData[] Tier4Rolls;
        public ItemData[] Tier5Rolls;

        public float RareRollChance;

        public void ConsumeObject(ItemData data)
        {
            data.Amount -= 1;
            // Only positive bonuses apply; a resource B bonus is scaled by the upgrade, e.g. 10
            // with upgrade 0.2 adds 12.
            if (data.CurrencyBonus > 0)
            {
                GameManager.AddToBalance(data.CurrencyBonus);
            }
            if (data.ResourceABonus > 0)
            {
                GameManager.CurrentResourceA += data.ResourceABonus;
            }
            if (data.ResourceBBonus > 0)
            {
                GameManager.AddResourceB((data.ResourceBBonus) * ( 1.0 + UpgradesManager.Instance.UpgradeValue(Upgrade.ItemResourceGain)));
            }
        }

        public void UpgradeItemsTier()
        {
            // Tier 4 (Tier5Rolls) is the highest, so it can't be raised further.
            if (GameManager.RollsTier < 4 && TierUpgradeCost[GameManager.RollsTier] <= GameManager.GetCurrentBalance())
            {
                GameManager.AddToBalance(-TierUpgradeCost[GameManager.RollsTier]);
                GameManager.RollsTier++;
            }
        }

        public void BuyNewItem()
        {
            // ItemsRollsCosts is indexed by tier, so it needs an entry for each tier from 0 to 4.
            if (ItemsRollsCosts[GameManager.RollsTier] <= GameManager.GetCurrentBalance())
            {
                GameManager.AddToBalance(-ItemsRollsCosts[GameManager.RollsTier]);
                RollNewItem();
            }
        }

        private void RollNewItem()
        {
            float roll = Random.Range(0f, 100f);

            // The rare check runs first and claims the lowest rolls, e.g. a total chance of 5
            // takes 0 to 5, so slot 0 below gets only rolls above 5 up to 30.
            if (roll <= RareRollChance + UpgradesManager.Instance.UpgradeValue(Upgrade.RareRollChance))
            {
                int index = Random.Range(0, RareRolls.Length);
                AddItem(RareRolls[index]);
                StatsManager.Instance.AddValue(StatType.RareRolls, 1);
            }
            else if (roll <= 30)
            {
                // Cumulative bands give slots 0 to 4 about 30, 30, 20, 10 and 10 percent before
                // the rare share is removed, so each tier array needs five entries.
                AddItem(CurrentTierItems()[0]);
            }
            else if(roll <= 60)
            {
                AddItem(CurrentTierItems()[1]);
            }
            else if (roll <= 80)
            {
                AddItem(CurrentTierItems()[2]);
            }
            else if (roll <= 90)
            {
                AddItem(CurrentTierItems()[3]);
            }
            else
            {
                AddItem(CurrentTierItems()[4]);
            }
        }

        private ItemData[] CurrentTierItems()
        {
            switch (GameManager.RollsTier)
            {
                case 0:
                    return Tier1Rolls;
                case 1:
                    return Tier2Rolls;
                case 2:
                    return Tier3Rolls;
                case 3:
                    return Tier4Rolls;
                case 4:
                    return Tier5Rolls;
                // Any tier outside 0 to 4 falls back to the first tier's items.
                default:
                    return Tier1Rolls;
            }
        }

        private void AddItem(ItemData data)
        {
            data.Amount += 1;
            StatsManager.Instance.AddValue(StatType.Items, 1);
            ItemsPanelUI.Instance.ItemBurster.BurstIcons(amount: 1, sprite: data.Image);
        }
    }
}
