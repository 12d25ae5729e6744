/*
 * Routes UI panel opening and closing. Start registers each Panels object's IUIPanel under its
 * PanelType, initializes them all and starts a coroutine that refreshes the open panel four times
 * a second. OpenPanelWithString parses a PanelType name and opens that panel, or closes it if it
 * is already open; ClosePanels hides everything, advances tutorial steps based on the panel being
 * left, resets the active panel to none and plays a click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace EvnoTra
{
    public class UIPanelsManager : Singleton<UIPanelsManager>
    {
        public GameObject[] Panels;


        private IDictionary<PanelType, IUIPanel> panels;

        private IUIPanel activePanel;

        private PanelType activePanelType;

        private void Start()
        {
            panels = new Dictionary<PanelType, IUIPanel>();

            foreach(GameObject panel in Panels)
            {
                // Every object in Panels needs an IUIPanel component with a distinct PanelType; a
                // duplicate type throws.
                panels.Add(panel.GetComponent<IUIPanel>().GetPanelType(), panel.GetComponent<IUIPanel>());
            }


            foreach(KeyValuePair<PanelType, IUIPanel> panel in panels)
            {
                panel.Value.InitializePanel();
            }


            StartCoroutine(UpdateActivePanel());
           
        }





        private void UpdatePanels()
        {
            foreach(KeyValuePair<PanelType, IUIPanel> panel in panels)
            {
                panel.Value.UpdatePanel();
            }
        }

        private void OpenPanel(PanelType panelType)
        {
            // Decided before SetPanels because SetPanels, via ClosePanels, resets activePanel.
            // Example: with Shop open, opening Shop again gives false and leaves no panel open,
            // while opening Quest gives true and records Quest as active.
            bool opening = activePanel == null || activePanelType != panelType;
            SetPanels(panels[panelType]);
            if (!opening)
                return;
            activePanel = panels[panelType];
            activePanelType = panelType;
        }

        public void ClosePanels()
        {
            foreach(KeyValuePair<PanelType, IUIPanel> panel in panels)
            {
                panel.Value.ClosePanel();
            }

            // Runs on activePanelType before it is reset below, so the tutorial reacts to the
            // panel just left; for example leaving Upgrades activates the shop step.
            switch (activePanelType)
            {
                case PanelType.Main:
                    break;

                case PanelType.Quest:

                    // Checked before the items step is activated, so on the call that first
                    // finishes items the work step waits for a later close.
                    if(TutorialManager.Instance.StepDone("items") && GameManager.CurrentResourceA > 0)
                    {
                        TutorialManager.Instance.ActivateStep("work");
                    }

                    if (GameManager.CurrSkillExp[2] > 0 || GameManager.CurrentSkillsLvl[2] > 0)
                    {
                        TutorialManager.Instance.ActivateStep("items");
                    }

                    break;

                case PanelType.Work:

                    TutorialManager.Instance.ActivateStep("upgrades");

                    break;

                case PanelType.Items:

                    if (GameManager.CurrentResourceA > 0)
                    {
                        TutorialManager.Instance.ActivateStep("work");
                    }

                    break;

                case PanelType.Shop:

                    TutorialManager.Instance.ActivateStep("engine");

                    break;

                case PanelType.Upgrades:

                    TutorialManager.Instance.ActivateStep("shop");

                    break;

                case PanelType.Engine:
                    break;

                default:
                    break;
            }

            activePanel = null;
            activePanelType = PanelType.Main;

            AudioManager.Instance.PlayClick();
        }

        public PanelType GetActivePanelType()
        {
            return activePanelType;
        }

        private void SetPanels(IUIPanel panel)
        {
            if (activePanel != null)
            {
                if (panel.GetPanelType() == activePanel.GetPanelType())
                {
                    // Toggling the open panel closes only that panel, skipping the tutorial checks
                    // in ClosePanels.
                    panel.ClosePanel();
                    activePanel = null;
                    activePanelType = PanelType.Main;
                    AudioManager.Instance.PlayClick();
                }
                else
                {
                    ClosePanels();
                    panel.OpenPanel();
                }
            }
            else
            {
                ClosePanels();
                panel.OpenPanel();
            }
        }

        private IEnumerator UpdateActivePanel()
        {
            while (true)
            {
                if (activePanel != null)
                {
                    activePanel.UpdatePanel();
                }

                yield return new WaitForSeconds(0.25f);
            }
        }

        public void OpenPanelWithString(string panelName)
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
            // not a PanelType member.
            PanelType type = (PanelType)System.Enum.Parse(typeof(PanelType), panelName);
            OpenPanel(type);
        }
    }
}
