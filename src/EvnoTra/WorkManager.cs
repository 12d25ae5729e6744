/*
 * Tracks which workplace job is running, one at a time: StarNewJob sets it, StopJob clears it, and
 * Awake restores it from the Running flags.
 */
using UnityEngine;
namespace EvnoTra
{
    public class WorkManager : Singleton<WorkManager>
    {
        public FactoryData[] WorkplacesData;
        private FactoryData currentWork;

        private void Awake()
        {
            foreach (var item in WorkplacesData)
            {
                if (item.Running)
                {
                    // If several are flagged running, the last in the array becomes current.
                    currentWork = item;
                }
            }
        }

        public void StarNewJob(FactoryData newJobData)
        {
            foreach (var item in WorkplacesData)
            {
                item.Running = false;
            }
            currentWork = newJobData;
            newJobData.Running = true;
            newJobData.CurrentWorkTimer = 0;
        }

        public void StopJob(FactoryData jobData)
        {
            jobData.Running = false;
            currentWork = null;
        }

        public void WorkTapped()
        {
            if (currentWork != null)
            {
                // Each tap adds one full CompletionTimer to the running job's CurrentTimer; with
                // no job running taps do nothing.
                currentWork.CurrentTimer += currentWork.CompletionTimer;
            }
        }
    }
}
