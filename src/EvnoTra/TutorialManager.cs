/*
 * Drives tutorial hints by key. Awake indexes the steps from TutorialDataManager by
 * ActivatedObjectKey and pairs ObjectsKeys with Objects by position, then shows each repeatable
 * step's object only if already finished, setting hidden ones to zero alpha. ActivateStep marks a
 * step finished on its first call and either fades its object in to stay (repeatable steps) or
 * plays a fade-in, hold and fade-out (ShowOnce steps); StepDone lets callers such as
 * UIPanelsManager gate later steps on earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


namespace EvnoTra
{
    public class TutorialManager : Singleton<TutorialManager>
    {
        public GameObject DescriptionPanel;
        public Text Description;
        public TutorialStep[] TutorialSteps;
        public string[] ObjectsKeys;
        public GameObject[] Objects;

        private Dictionary<string, GameObject> activatedObjects;
        private Dictionary<string, TutorialStep> tutorialStepsDictionary;

        private void Awake()
        {
            activatedObjects = new Dictionary<string, GameObject>();
            tutorialStepsDictionary = new Dictionary<string, TutorialStep>();


            foreach (TutorialStep data in TutorialDataManager.Instance.TutorialSteps)
            {
                // A second step with the same key throws; every step key must also appear in
                // ObjectsKeys, or the lookups below and in ActivateStep throw
                // KeyNotFoundException.
                tutorialStepsDictionary.Add(data.ActivatedObjectKey, data);
            }

            for (int i = 0; i < ObjectsKeys.Length; i++)
            {
                // Objects must have at least as many entries as ObjectsKeys, matched by index.
                activatedObjects.Add(ObjectsKeys[i], Objects[i]);
            }



            foreach (TutorialStep step in TutorialDataManager.Instance.TutorialSteps)
            {
                if (step.ShowOnce == false)
                {
                    activatedObjects[step.ActivatedObjectKey].SetActive(step.Finished);

                    // Zeroing alpha now means SetGameObjectActive later fades from invisible to
                    // full over one second.
                    if (activatedObjects[step.ActivatedObjectKey].activeSelf == false)
                        MakeTransparent(activatedObjects[step.ActivatedObjectKey]);
                }
            }
        }

        public void ActivateStep(string key)
        {
            // Finished guards against repeats, so a second call with the same key does nothing; an
            // unknown key throws.
            if (tutorialStepsDictionary[key].Finished == false)
            {
                tutorialStepsDictionary[key].Finished = true;

                if (tutorialStepsDictionary[key].ShowDescription)
                {
                    DescriptionPanel.SetActive(true);
                    Description.text = tutorialStepsDictionary[key].Description;
                }

                if (tutorialStepsDictionary[key].ShowOnce)
                    ShowGameObject(activatedObjects[key]);

                else
                    SetGameObjectActive(activatedObjects[key]);

            }
        }

        public bool StepDone(string key)
        {
            return tutorialStepsDictionary[key].Finished;
        }

        private void SetGameObjectActive(GameObject objectToActivate)
        {
            objectToActivate.SetActive(true);

            objectToActivate.GetComponent<Image>().DOFade(1, 1);
            objectToActivate.GetComponentInChildren<Image>().DOFade(1, 1);
        }

        private void ShowGameObject(GameObject objectToShow)
        {
            objectToShow.SetActive(true);
            Sequence seq = DOTween.Sequence();

            if (objectToShow.GetComponent<SpriteAnimator>())
            {
                foreach (GameObject obj in objectToShow.GetComponent<SpriteAnimator>().AnimationImages)
                {
                    seq.Join(obj.GetComponent<Image>().DOFade(1, 2));
                }

                seq.AppendInterval(3);

                seq.AppendInterval(1);

                foreach (GameObject obj in objectToShow.GetComponent<SpriteAnimator>().AnimationImages)
                {
                    seq.Join(obj.GetComponent<Image>().DOFade(0, 2));
                }
            }

            else
            {
                // Single image: fade in over 2 s, hold 5 s, fade out over 2 s, about nine seconds
                // in all, leaving the object active but transparent.
                seq.Append(objectToShow.GetComponent<Image>().DOFade(1, 2));

                seq.AppendInterval(5);

                seq.Append(objectToShow.GetComponent<Image>().DOFade(0, 2));
            }

        }

        private void MakeTransparent(GameObject obj)
        {
            Color temp = obj.GetComponent<Image>().color;
            temp.a = 0;
            obj.GetComponent<Image>().color = temp;

            temp = obj.GetComponentInChildren<Image>().color;
            temp.a = 0;
            obj.GetComponentInChildren<Image>().color = temp;
        }
    }
}
