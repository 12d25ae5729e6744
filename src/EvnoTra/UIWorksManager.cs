/*
 * Builds and navigates the work carousel: one work page, cloth and locked overlay for each of the
 * first five workplaces, laid out in three panels that slide together in 678-unit steps.
 * InitializePanel must run before the other members, since it creates the lists; it also selects
 * the running job and scrolls to it. MoveLeft and MoveRight slide the panels, while NextWork and
 * PreviousWork wrap around and toggle page visibility instead. The button helpers keep start and
 * stop buttons in line with which job is running.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
namespace EvnoTra
{
    public class UIWorksManager : Singleton<UIWorksManager>, IUIPanel
    {
        private List<UIWork> WorksUIs;
        private List<UILockedWork> LockedUIs;

        public GameObject WorksPanel;
        public GameObject ClothesPanel;
        public GameObject LockedsPanel;

        public GameObject[] WorkAnimations;
        public Sprite[] WorkClothes;

        public UIWork WorkPrefab;
        public UILockedWork LockedWorkPrefab;
        public GameObject[] ClothPrefab;

        private float TargetPosition;
        public PanelType UIPanelType;
        public PanelType GetPanelType() { return UIPanelType; }

        public void InitializePanel()
        {
            WorksUIs = new List<UIWork>();
            LockedUIs = new List<UILockedWork>();

            // Exactly five workplaces are built, so WorkplacesData, ClothPrefab and WorkAnimations
            // each need at least five entries.
            for (int i = 0; i < 5; i++)
            {
                CreateWorkUIs(WorkManager.Instance.WorkplacesData[i], i);
            }

            for (int i = 0; i < WorksUIs.Count; i++)
            {
                // If several jobs are flagged running, the last one becomes the selection.
                if (WorksUIs[i].JobData.Running)
                {
                    GameManager.CurrentlyChosenWork = i;
                    SetStopWorkButton(WorksUIs[i]);
                }
            }
            TargetPosition = WorksPanel.GetComponent<RectTransform>().localPosition.x;
            // Each page is 678 units wide, so selecting index 2 puts the target 1356 units left of
            // the current x.
            TargetPosition -= GameManager.CurrentlyChosenWork * 678;
            // All three panels get the same target so pages, clothes and locked overlays stay
            // aligned during the 0.5 s tween.
            WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
            ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
            LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
        }

        private void CreateWorkUIs(FactoryData data, int index)
        {
            var newUI = Instantiate(WorkPrefab, WorksPanel.transform);
            var newCloth = Instantiate(ClothPrefab[index], ClothesPanel.transform);
            newUI.SetWorkUI(data, WorkAnimations[index]);
            var newLocked = Instantiate(LockedWorkPrefab, LockedsPanel.transform);
            newLocked.Initialize(data);
            WorksUIs.Add(newUI);
            LockedUIs.Add(newLocked);
        }

        public void UpdatePanel()
        {
            foreach (var work in WorksUIs)
            {
                work.UpdateIdleTimer();
            }
            foreach (var lockeds in LockedUIs)
            {
                lockeds.UpdateLockedPanel();
            }
        }

        public void NextWork()
        {
            int currentWork = GameManager.CurrentlyChosenWork;
            Debug.Log(GameManager.CurrentlyChosenWork);
            // Wraps to the first page after the last; PreviousWork mirrors this by going to the
            // last page.
            if (currentWork + 1 >= WorksUIs.Count)
            {
                currentWork = 0;
            }
            else
            {
                currentWork++;
            }
            SetWork(currentWork);
        }

        public void PreviousWork()
        {
            int currentWork = GameManager.CurrentlyChosenWork;
            if (currentWork - 1 < 0)
            {
                currentWork = WorksUIs.Count - 1;
            }
            else
            {
                currentWork--;
            }
            SetWork(currentWork);
        }

        private void SetWork(int workIndex)
        {
            // Opens the new page before closing the one in CurrentlyChosenWork, which is updated
            // only afterwards.
            WorksUIs[workIndex].OpenWork();
            WorksUIs[GameManager.CurrentlyChosenWork].CloseWork();
            GameManager.CurrentlyChosenWork = workIndex;
        }

        public void MoveRight()
        {
            int currentWork = GameManager.CurrentlyChosenWork;
            // Sliding stops at either end instead of wrapping; TargetPosition accumulates, so it
            // must stay in step with CurrentlyChosenWork.
            if (currentWork + 1 < WorksUIs.Count)
            {
                TargetPosition += -678f;
                WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
                ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
                LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
                GameManager.CurrentlyChosenWork = currentWork + 1;
                AudioManager.Instance.PlayNextWork();
            }
        }
        public void MoveLeft()
        {
            int currentWork = GameManager.CurrentlyChosenWork;
            if (currentWork - 1 >= 0)
            {
                // Subtracting -678 moves the panels 678 units right, toward the first page.
                TargetPosition -= -678;
                WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
                ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);
                LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f);

                GameManager.CurrentlyChosenWork = currentWork - 1;
                AudioManager.Instance.PlayNextWork();
            }
        }

        public void SetStopWorkButton(UIWork newWork)
        {
            // While a job runs, start buttons are hidden on every page and only running pages show
            // a stop button.
            foreach (var work in WorksUIs)
            {
                work.SetWorkingButton(false);
                if (work.JobData.Running)
                {
                    work.SetStopWorkingButton(true);
                }
            }
        }

        public void SetStartWorkingButtons()
        {
            foreach (var work in WorksUIs)
            {
                work.SetStopWorkingButton(false);
                work.SetWorkingButton(true);
            }
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);
            // Refreshes idle timers and locked overlays as soon as the panel is shown.
            UpdatePanel();
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }

}
