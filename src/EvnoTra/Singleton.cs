using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// One component per type, found in the scene on first use; null when the scene has none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>();

                return instance;
            }
        }
    }
}
