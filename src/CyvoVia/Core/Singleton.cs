using UnityEngine;

namespace CyvoVia.Core
{
    /// <summary>
    /// Instance is the last component of the type that woke.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T) this;
        }
    }
}
