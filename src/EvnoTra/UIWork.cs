/*
 * One work page in the works carousel: it holds its job data, hosts the job's animation and passes
 * start, stop and tap input to WorkManager, then has UIWorksManager reset the start and stop
 * buttons on every page.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EvnoTra
{
    public class UIWork : MonoBehaviour
    {
        [HideInInspector]
        public FactoryData JobData;
        public Transform AnimationTransform;

        public GameObject StartWorkingButton;
        public GameObject StopWorkingButton;

        public Text IdleTimerText;
        public void SetWorkUI(FactoryData data, GameObject animation)
        {
            JobData = data;
            // Each call spawns another copy of the animation prefab as a child of
            // AnimationTransform.
            Instantiate(animation, AnimationTransform);
        }
        public void OpenWork()
        {
            gameObject.SetActive(true);
        }
        public void CloseWork()
        {
            gameObject.SetActive(false);
        }
        public void StartWork()
        {
            WorkManager.Instance.StarNewJob(JobData);
            UIWorksManager.Instance.SetStopWorkButton(this);
            AudioManager.Instance.PlayClick();
            TutorialManager.Instance.ActivateStep("workSystem");
        }
        public void StopWork()
        {
            WorkManager.Instance.StopJob(JobData);
            UIWorksManager.Instance.SetStartWorkingButtons();
            AudioManager.Instance.PlayClick();
        }
        public void SetWorkingButton(bool value)
        {
            StartWorkingButton.SetActive(value);
        }
        public void SetStopWorkingButton(bool value)
        {
            StopWorkingButton.SetActive(value);
        }

        public void UpdateIdleTimer()
        {
            // Shows the time left, e.g. completion 60 and current 45 display 15, formatted.
            IdleTimerText.text = NumberFormater.Time(JobData.CompletionWorkTimer - JobData.CurrentWorkTimer, string.Empty);
        }

        public void WorkTap()
        {
            // The tap boosts whichever job WorkManager is running, not necessarily this page's
            // job.
            WorkManager.Instance.WorkTapped();
        }
    }
}
