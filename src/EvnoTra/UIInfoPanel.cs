/*
 * Opens a panel, starting PopUpAnimator's show animation on its container before activating it.
 */
using UnityEngine;
using DG.Tweening;

namespace EvnoTra
{
    public class UIInfoPanel : MonoBehaviour
    {
        public RectTransform ContainerToScale;
        public void Open()
        {
            PopUpAnimator.Instance.ShowUp(ContainerToScale);

            gameObject.SetActive(true);
        }
    }
}
