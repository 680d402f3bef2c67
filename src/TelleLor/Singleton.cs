using UnityEngine;

namespace TelleLor
{
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            // A second copy (e.g. a kept manager met again when its scene reloads) removes itself.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = (T)this;
            Setup();
        }

        protected virtual void Setup()
        {
        }
    }
}
