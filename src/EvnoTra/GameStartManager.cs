/*
 * Loads the scene named Main as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace EvnoTra
{
    public class GameStartManager : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            SceneManager.LoadScene("Main");
        }
    }
}
