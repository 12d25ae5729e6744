/*
 * Shows the stored idle profits as formatted currency in a popup that Init opens and Close hides.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIIdleProfits : MonoBehaviour
    {
        public Text ProfitsText;


        public void Init()
        {
            ProfitsText.text = NumberFormater.Currency(GameManager.Idleprofits, 1);

            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
