/*
 * Drives the running game: Update refills resource B every frame, and a coroutine ticks every 0.25
 * s to recompute EPS, refresh the UI, advance quest time and autosave. Ticks do work only while
 * the state is Running.
 */
using System.Collections;
using UnityEngine;
namespace EvnoTra
{
    public class GameUpdateManager : MonoBehaviour
    {
        int AutoSaveTick = 0;
        float UIUpdateFrequency = 0.25f;
        // Use this for initialization
        void Start()
        {
            StartCoroutine(GameUpdate());
            GameManager.CurrentState = State.Running;
            TutorialManager.Instance.ActivateStep("Buy");
        }

        void Update()
        {
            if (GameManager.CurrentResourceB < GameManager.MaxResourceB)
            {
                // Scales with frame time and the gain upgrade, e.g. rate 2, upgrade 0.5 and 0.02 s
                // add 2 × 1.5 × 0.02 = 0.06, then the total is clamped to the max.
                GameManager.CurrentResourceB += GameManager.ResourceBRefreshRate * (1.0 + UpgradesManager.Instance.UpgradeValue(Upgrade.ResourceBGain)) * Time.deltaTime;
                if (GameManager.CurrentResourceB > GameManager.MaxResourceB)
                {
                    GameManager.CurrentResourceB = GameManager.MaxResourceB;
                }
            }
        }


        private IEnumerator GameUpdate()
        {
            while (true)
            {
                if (GameManager.CurrentState == State.Running)
                {
                    AutoSaveTick++;

                    GameManager.CalculateEPS();
                    UIManager.Instance.UpdateUI();
                    QuestDataManager.Instance.AddTime(UIUpdateFrequency);

                    // Twenty ticks of 0.25 s give a save about every 5 s of running time; ticks
                    // while not running don't count.
                    if (AutoSaveTick >= 20)
                    {
                        AutoSaveTick = 0;
                        SaveGameData.SaveJson();
                    }
                }
                yield return new WaitForSeconds(UIUpdateFrequency);
            }
        }
    }
}
