/*
 * Builds one swipeable factory page and one locked overlay for each of the first 12 factories in
 * FactoriesManager.FDs, keeping both lists in the same order. It slides the two panels together
 * when moving between pages, and it forwards refreshes, earnings bursts and upgrade start and
 * finish events to the page at a given index.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
	public class UISwipablesManager : Singleton<UISwipablesManager>
	{
		private List<UISwipableFactory> FactoriesUIs;
		private List<UILockedFactory> LockedUIs;

		public GameObject FactoriesPanel;
		public GameObject LockedsPanel;

		public UIFactoryUpgrade FactoryUpgradeUI;

		public UISwipableFactory FactoryUIPrefab;
		public UILockedFactory LockedWorkPrefab;

		public Sprite[] CityBackgrounds;

		private float TargetPosition;

		private void Start()
		{
			FactoriesUIs = new List<UISwipableFactory>();
			LockedUIs = new List<UILockedFactory>();

			// Pages are stored in FDs order, and ShowFactoryEarned and the upgrade events look
			// pages up by FactoryData.ID. A factory's ID must therefore be the index of the page
			// that shows it, and CityBackgrounds needs at least 12 sprites.
			for (int i = 0; i < 12; i++)
				CreateFactoryUIs(FactoriesManager.Instance.FDs[i], i);
		}

		private void CreateFactoryUIs(FactoryData data, int backgroundIndex)
		{
			UISwipableFactory factory = Instantiate(FactoryUIPrefab, FactoriesPanel.transform);
			factory.SetUI(data, data.ConnectedFactory);
			factory.CityBackground.sprite = CityBackgrounds[backgroundIndex];
			// The button is hidden at creation even though SetUI's refresh may have shown it; the
			// next UpdateUIs call applies UpdateUI's rule again.
			factory.UpgradeButton.SetActive(false);

			UILockedFactory locked = Instantiate(LockedWorkPrefab, LockedsPanel.transform);
			locked.Initialize(data);
			locked.CityBackground.sprite = CityBackgrounds[backgroundIndex];

			FactoriesUIs.Add(factory);
			LockedUIs.Add(locked);
		}

		public void OpenUpgradePanel(FactoryData data)
		{
			// Closing first clears any factory that was bound before the new one is bound.
			FactoryUpgradeUI.ClosePanel();
			FactoryUpgradeUI.OpenPanel(data);
		}

		public void MoveRight()
		{
			int curr = GameManager.CurrentlyChosenWork;
			if (curr + 1 < FactoriesUIs.Count)
			{
				// Each step moves both panels by 677.8 toward an accumulated target, so quick
				// repeated swipes add up rather than starting from the mid-tween position.
				TargetPosition += -677.8f;
				FactoriesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, .5f);
				LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, .5f);
				GameManager.CurrentlyChosenWork = curr + 1;
				AudioManager.Instance.PlayNextWork();
			}
		}

		public void MoveLeft()
		{
			int curr = GameManager.CurrentlyChosenWork;
			if (curr - 1 >= 0)
			{
				TargetPosition -= -677.8f;
				FactoriesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, .5f);
				LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, .5f);
				GameManager.CurrentlyChosenWork = curr - 1;

				AudioManager.Instance.PlayNextWork();
			}
		}

		public void UpdateUIs()
		{
			foreach (UISwipableFactory factory in FactoriesUIs)
				factory.UpdateUI();

			foreach (UILockedFactory locked in LockedUIs)
				locked.UpdateLockedPanel();
		}
        
		public void ShowFactoryEarned(int index, bool isRootFactory)
		{
			FactoriesUIs[index].FactoryEarnedCurrency(isRootFactory);
		}
        
		public void FactoryUpgradeStarted(int index)
		{
			FactoriesUIs[index].UpgradingStarted();
		}

		public void FactoryUpgradeFinished(int index)
		{
			FactoriesUIs[index].UpgradingFinished();
		}
	}
}
