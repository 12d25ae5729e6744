using DG.Tweening;
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Handles scaling animations for all of the UI.
    /// </summary>
    public class PopUpAnimator : Singleton<PopUpAnimator>
    {
        /// <summary>
        /// Snaps the object to 0.7 scale at once, then tweens it back to full size over half a
        /// second.
        /// </summary>
        public void ShowUp(RectTransform objectToScale)
        {
            objectToScale.DOScale(0.7f, 0);
            objectToScale.DOScale(1, 0.5f);
        }
    }
}
