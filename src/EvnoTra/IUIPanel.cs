/*
 * Screen panel contract with initialize, open, refresh and close steps, plus a PanelType that
 * tells callers which screen a panel is.
 */
using UnityEngine;

namespace EvnoTra
{
    public interface IUIPanel 
    {
        PanelType GetPanelType();
        void InitializePanel();
        void OpenPanel();
        void UpdatePanel();
        void ClosePanel();
    }

    public enum PanelType
    {
        Main,
        Quest,
        Work,
        Items,
        Shop,
        Upgrades,
        Engine
    }
}
