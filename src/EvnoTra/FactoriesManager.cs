/*
 * Runs the economy for the factories in FDs. Update advances cycle and upgrade timers every frame,
 * and a coroutine started in Start checks them every 0.1 s while the game state is Running. That
 * check pays each finished cycle into the factory's capped store or straight to the balance, and
 * it completes upgrades that are due. Public methods buy, sell, unlock, automate, tap, gather and
 * upgrade by changing the same FactoryData objects, and the UI reads them on its next refresh.
 * Factory prices form a geometric series priced in closed form, and CalculateIdleProfit replays
 * time spent offline.
 */
using System;
using System.Collections;
using Firebase.Analytics;
using UnityEngine;

// ReSharper disable CompareOfFloatsByEqualityOperator

namespace EvnoTra
{
    public class FactoriesManager : Singleton<FactoriesManager>
    {
	    //idle factor za offline profite
	    private const float IdleSlackPercent = 1f;
	    private const float IdleSlackFixed = 1f;

	    public FactoryData[] NewGameFactoriesData;
        public FactoryData[] FDs;

        private void Start()
        {
            StartCoroutine(ProcessTick());
        }

        private void Awake()
        {
	        DontDestroyOnLoad(gameObject);
        }

	    private void Update()
        {
            // ReSharper disable once ForCanBeConvertedToForeach
            foreach (var data in FDs)
            {
                // A stopped factory's timer is zeroed every frame, so a restarted cycle begins at
                // 0 and any tap made while stopped is lost.
                if (data.Running)
                    data.CurrentTimer += Time.deltaTime;
                else 
                    data.CurrentTimer = 0;

                if (data.Upgrading)
                    data.UpgradeTimer += Time.deltaTime;
            }
        }

		/// <summary>
		/// Completion is checked every 0.1 s, so a cycle can overrun by up to about 0.1 s; the
		/// overrun is dropped when the timer resets to 0.
		/// </summary>
		private IEnumerator ProcessTick()
        {
            while (true)
            {
                if (GameManager.CurrentState == State.Running)
                {
                    // ReSharper disable once ForCanBeConvertedToForeach
                    foreach (var data in FDs)
                    {
                        if (data.Running)
                        {
                            if (data.CurrentTimer > data.CompletionTimer)
                            {//definisana vreme zavrsetka rada factorije
                                // Manual factories stop after each cycle until OnStartTimer is
                                // called; automated ones keep looping.
                                if (!data.Automated)
                                    data.Running = false;

                                data.CurrentTimer = 0;
								
                                if (data.CollectibleCurrency)
                                {
	                                AddCurrencyToFactory(data, CalculateFactoryProfit(data));

	                                if (data.CurrentCurrency >= data.BaseFactoryCapacity[data.Lvl])
	                                {
		                                data.CurrentCurrency = data.BaseFactoryCapacity[data.Lvl];
		                                data.Running = false;
	                                }
									
                                    if (data.BurstIcons) UISwipablesManager.Instance.ShowFactoryEarned(data.ID, false);
                                }
                                else
                                {
									GameManager.AddToBalance(CalculateFactoryProfit(data));
                                    if (data.BurstIcons)
                                    {
	                                    UISwipablesManager.Instance.ShowFactoryEarned(data.ID, true);
                                    }
                                }
                            }
                        }
                        else
                        {//finishovali smo upgrade toolova kada nam se factory izgradi
                            // Upgrades complete here because StartUpgrading clears Running: the
                            // first check after UpgradeTimer exceeds the current level's build
                            // time calls FinishUpgrading.
                            if (data.Upgrading && data.UpgradeTimer > data.UpgradeTimers[data.Lvl])
                                FinishUpgrading(data);
                        }
                    }

                    UIManager.Instance.UpdateUI();
                }

                yield return new WaitForSeconds(.1f);
            }
        }

        /// <summary>
        /// Clamps the store to the current level's capacity and stops production when it is full.
        /// Example: capacity 100, store 95 and profit 10 give a store of 100 and a stopped factory.
        /// </summary>
        public void AddCurrencyToFactory(FactoryData data, double profit)
        {
	        data.CurrentCurrency += profit;//korigujem za profit
			
	        if (data.CurrentCurrency >= data.BaseFactoryCapacity[data.Lvl])
	        {
		        data.CurrentCurrency = data.BaseFactoryCapacity[data.Lvl];
		        data.Running = false;
	        }
        }

		/// <summary>
		/// Gathering restarts every factory that held currency, including those stopped at
		/// capacity, but not one that is being upgraded.
		/// </summary>
		public void GatherFactoriesCurrency()
		{
			foreach (var data in FDs)
				if (data.CurrentCurrency > 0)
				{
					GameManager.AddToBalance(data.CurrentCurrency);

					data.CurrentCurrency = 0;

					data.Running = !data.Upgrading;
				}
		}

		public void GatherFactoryCurrency(FactoryData data)
		{
			if (data.CurrentCurrency > 0)
			{
				GameManager.AddToBalance(data.CurrentCurrency);

				data.CurrentCurrency = 0;
				
				AudioManager.Instance.PlayCollect();

				data.Running = !data.Upgrading;
			}
		}

        /// <summary>
        /// Profit per completed cycle. Example: base profit 5, 4 factories and multiplier 1.5 give
        /// 30. A modifier of 1 previews the next level, so BaseFactoryProfit needs an entry at Lvl
        /// + 1.
        /// </summary>
        public double CalculateFactoryProfit(FactoryData data, int modifier = 0) {
			return data.BaseFactoryProfit[data.Lvl + modifier] * data.FactoryCount * data.FactoryUpgradesMultiplier;
        }//samo racunamo koliki je profit 

        public void CalculateIdleProfit(float SecondsIdle, float LastTimerValue, FactoryData data)
        {
	        // With the constant at 1, 100 s away counts as 99 s.
	        SecondsIdle = (SecondsIdle - IdleSlackFixed) * IdleSlackFixed;

	        double calculated = 0;


	        if (data.Running && SecondsIdle > 0)
	        {							
		        if (SecondsIdle > data.CompletionTimer - LastTimerValue)
		        {
			        if (data.Automated)
			        {
				        // Automated factories earn for every cycle completed in the idle time, counting
				        // the saved progress. Example: 100 s with a 10 s cycle gives 10 payouts.
				        calculated = CalculateFactoryProfit(data) *
				                     Mathf.Floor((SecondsIdle + LastTimerValue) / data.CompletionTimer);
				        // Leftover progress carries over. Example: 95 s idle, 7 s saved and a 10 s
				        // cycle give floor(102/10) = 10 payouts and a timer of 2.
				        data.CurrentTimer = (SecondsIdle + LastTimerValue) %
				                            data.CompletionTimer;
			        }
			        else
			        {
				        // A manual factory completes at most one cycle while the game is closed, then
				        // stops as in live play.
				        calculated = CalculateFactoryProfit(data);
				        data.CurrentTimer = 0;
				        data.Running = false;
			        }
				
			        if (data.CollectibleCurrency)
			        {
				        if (data.CurrentCurrency + calculated >= data.BaseFactoryCapacity[data.Lvl])
				        {//ograniceno
					        data.CurrentCurrency = data.BaseFactoryCapacity[data.Lvl];
					        data.Running = false;
				        }
				        else
					        data.CurrentCurrency += calculated;
			        }
			        else
			        {
				        // Direct-paying factories add the offline amount plus the shareholder
				        // bonus to both Idleprofits and the balance.
				        GameManager.Idleprofits += calculated +
				                                   GameManager.CalculateShareHolderBonus(calculated);

				        GameManager.AddToBalance(calculated +
				                                 GameManager.CalculateShareHolderBonus(calculated));
			        }
		        }
		        else
		        {
			        data.CurrentTimer = LastTimerValue + SecondsIdle;
		        }
	        }
        }
		
		public double CalculateProfitPerSecond(FactoryData data)
		{
			if (data.Running)
				return CalculateFactoryProfit(data)/data.CompletionTimer;
			else
				return 0;
		}

        /// <summary>
        /// Below a multiplier of 150, sums the prices of the next CurrentBuyMultiplier factories,
        /// the i-th costing BaseFactoryCost × FactoryCostMultipler^(FactoryCount + i). At 150 or
        /// more, it keeps adding factories while the total stays below the balance. Example: base
        /// 10, ratio 2, 3 owned, buying 2: 80 + 160 = 240.
        /// </summary>
        public double GetNextFactoryCost(FactoryData data)
        {
            double buyCost = 0;
            var i = 0;

			if (GameManager.CurrentBuyMultiplier < 150)
                for (; GameManager.CurrentBuyMultiplier > i; i++)
	                buyCost += data.BaseFactoryCost *
	                           Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i);
            
            else
				for (; buyCost + data.BaseFactoryCost * Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i) < GameManager.CurrentBalance; buyCost += data.BaseFactoryCost * Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i), i++) { }

            // A zero total, as when not even one factory is affordable in the balance-driven mode,
            // falls back to the base cost.
            if (buyCost == 0)
	            buyCost = data.BaseFactoryCost;
            

            return buyCost;
        }

        /// <summary>
        /// Buys the multiplier's count when its cost is strictly below the balance, otherwise as
        /// many as BuyMax allows, possibly none; the cycle time is then recomputed from the new
        /// count.
        /// </summary>
        public void BuyFactories(FactoryData data)
        {
			double cost = CostForXFactories(GameManager.CurrentBuyMultiplier, data);
            
            if (cost < GameManager.CurrentBalance)
            {
                GameManager.CurrentBalance -= cost;

                data.FactoryCount += GameManager.CurrentBuyMultiplier;
            }
            else
            {
				int max = BuyMax(data); 
				cost = CostForXFactories(max, data);
                GameManager.CurrentBalance -= cost;

				data.FactoryCount += max;
            }

			AudioManager.Instance.PlayUpgrade();
			// Example: base cycle 10 s, 60 owned and division 25 give floor(60/25) + 1 = 3, so a
			// cycle takes 10/3 s.
			data.CompletionTimer = data.BaseCompletionTimer / (Mathf.Floor(data.FactoryCount / data.FactoryTimerDivision) + 1);
        }

        /// <summary>
        /// Lowers the count first so that CostForXFactories prices exactly the sold units at what
        /// they cost. Example: owning 5 and selling 2 refunds the 4th and 5th purchase prices.
        /// </summary>
        public void SellFactories(FactoryData data)
        {
			int count = Math.Min(GameManager.CurrentBuyMultiplier, data.FactoryCount);
			data.FactoryCount -= count;
			GameManager.CurrentBalance += CostForXFactories(count, data);
			data.CompletionTimer = data.BaseCompletionTimer / (Mathf.Floor(data.FactoryCount / data.FactoryTimerDivision) + 1);
        }

        /// <summary>
        /// Closed form of the series that GetNextFactoryCost sums: base × r^count × (r^n − 1)/(r −
        /// 1), with r = FactoryCostMultipler, which must not be 1. Example: base 10, r 2, 3 owned,
        /// n 2: 10 × 8 × 3 = 240.
        /// </summary>
        public double CostForXFactories(int NumberofStores, FactoryData data)
        {
			double k = Math.Pow(data.FactoryCostMultipler, data.FactoryCount) * (Math.Pow(data.FactoryCostMultipler, NumberofStores) -1);

			return data.BaseFactoryCost * (k / (data.FactoryCostMultipler - 1));
        }

        /// <summary>
        /// Inverts CostForXFactories to get the largest affordable n: floor(ln(balance·(r −
        /// 1)/(base·r^count) + 1)/ln r). Example: balance 250, base 10, r 2, 3 owned: ln(4.125)/ln
        /// 2 ≈ 2.04, so 2 factories costing 240.
        /// </summary>
        public int BuyMax(FactoryData data)
        {
            double n1 = GameManager.CurrentBalance*(data.FactoryCostMultipler-1);
            double d1 = data.BaseFactoryCost * Math.Pow(data.FactoryCostMultipler, data.FactoryCount);
            
            double c1 = Math.Log(n1 / d1 + 1);

            double d2 = c1 / Math.Log(data.FactoryCostMultipler);

            return (int)Math.Floor(d2);
        }

		public void OnStartTimer(FactoryData data)
		{
			if (!data.Running && data.FactoryCount > 0)
				data.Running = true;
		}

		public void Unlock(FactoryData data)
		{
			if (GameManager.CurrentBalance >= data.BaseFactoryCost)
			{
				data.Unlocked = true;
				data.Running = true;
				data.ConnectedFactory.Unlocked = true;
				data.ConnectedFactory.Running = true;
				GameManager.CurrentBalance -= data.BaseFactoryCost;
				
				TutorialManager.Instance.ActivateStep("Tap");
			}
		}

        public void Automate(FactoryData data)
        {
            if (data.Automated)
                return;

            if (GameManager.CanBuy(data.AutomateCost))
            {
                GameManager.AddToBalance(-data.AutomateCost);
                
                data.Automated = true;
            }
        }

        public void UpgradeMultiplier(FactoryData data, UpgradesData upgrade)
        {
            if (GameManager.CanBuy(upgrade.Cost))
            {
                GameManager.AddToBalance(-(upgrade.Cost));
                data.FactoryUpgradesMultiplier += upgrade.Multiplayer;
                
                upgrade.Unlocked = true;
            }
        }

        /// <summary>
        /// A tap on a producing factory adds a whole cycle, so the next tick pays out; during an
        /// upgrade each tap adds 1 s to the build timer.
        /// </summary>
        public void FactoryTapped(FactoryData data)
        {
            if(!data.Upgrading)
                data.CurrentTimer += data.CompletionTimer;
            else
                data.UpgradeTimer++;

	        AudioManager.Instance.PlayCoin();
        }

        public double GetNextUpgradeCost(FactoryData data)
        {
            return data.UpgradeCosts[data.Lvl];
        }

        public void StartUpgrading(FactoryData data)
        {
            data.Upgrading = true;
            data.Running = false;
        }

        /// <summary>
        /// Adds 600 to the build timer when the current level's build time is 3600 or more,
        /// otherwise 300.
        /// </summary>
        public void SpeedUpUpgrading(FactoryData data)
        {
            if (data.UpgradeTimers[data.Lvl] >= 3600)
                data.UpgradeTimer += 300 * 2;    
            else
                data.UpgradeTimer += 150 * 2;
        }

        /// <summary>
        /// Rounds the remaining build time up in steps of 120. Example: a build of 1000 with 750
        /// elapsed gives 250/120 ≈ 2.08, so 3 gems.
        /// </summary>
        public double GetFinishWithGemsPrice(FactoryData data)
        {
            return Mathf.Ceil((data.UpgradeTimers[data.Lvl] - data.UpgradeTimer)/120);
        }

        /// <summary>
        /// Sets the timer equal to the build time. The tick needs it strictly greater, so the
        /// upgrade finishes once Update adds the next frame's time.
        /// </summary>
        public void FinishUpgradeWithGems(FactoryData data)
        {
            if (GameManager.CurrentGems >= GetFinishWithGemsPrice(data)) {
                GameManager.CurrentGems -= GetFinishWithGemsPrice(data);
                
                data.UpgradeTimer = data.UpgradeTimers[data.Lvl];
            }
        }

        /// <summary>
        /// Levels up, restarts production, resets the build timer, and notifies the tutorial and
        /// the page found by ID. Reaching level 5 also opens the completion popup with that level's
        /// image and logs an achievement.
        /// </summary>
        public void FinishUpgrading(FactoryData data)
        {
            data.Upgrading = false;

            data.Running = true;

            data.Lvl++;

            data.UpgradeTimer = 0;

            TutorialManager.Instance.ActivateStep("Swipe");
            
            UISwipablesManager.Instance.FactoryUpgradeFinished(data.ID);

			if (data.Lvl == 5)
			{
				UIFactoryCompletedInfo.Instance.Open(data.FactoryImage[data.Lvl]);
				FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventUnlockAchievement);
			}

			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp);
        }

        /// <summary>
        /// Strict comparison: a balance exactly equal to the cost is not enough.
        /// </summary>
        public bool CanUpgradeFactory(FactoryData data)
        {
            if (GetNextUpgradeCost(data) < GameManager.CurrentBalance)
                return true;

            return false;
        }

        public void UpgradeFactory(FactoryData data)
        {
            if (CanUpgradeFactory(data))
            {
                GameManager.AddToBalance(-(data.UpgradeCosts[data.Lvl]));

                StartUpgrading(data);
            }
        }

    }
}
