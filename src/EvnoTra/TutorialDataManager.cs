/*
 * Holds the tutorial step list that TutorialManager reads when it wakes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


namespace EvnoTra
{
    public class TutorialDataManager : Singleton<TutorialDataManager>
    {
        public TutorialStep[] TutorialSteps;
    }
}
