using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Holds a reference to the coins panel; Start does nothing.
    /// </summary>
    public class UIPlatformScaller : MonoBehaviour
    {
        public RectTransform CoinsPanel;

        // Start is called before the first frame update
        void Start()
        {
        }
    }
}
