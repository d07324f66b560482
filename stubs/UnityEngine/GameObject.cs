// Stand-in for the engine's scene objects: GameObject, its components and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> mComponents = new List<Component>();

        public GameObject(string pName)
        {
            name = pName;
            transform = new Transform { gameObject = this };
            mComponents.Add(transform);
            Player.Add(this);
        }

        public Transform transform { get; private set; }

        internal Component[] Components
        {
            get { lock (Player.Lock) return mComponents.ToArray(); }
        }

        /// <summary>
        /// Runs the component's Awake at once, on the calling thread; its Start runs in the next
        /// Frame, before its first Update.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T lComponent = (T)Activator.CreateInstance(typeof(T), true);
            lComponent.gameObject = this;
            lock (Player.Lock) mComponents.Add(lComponent);
            Player.Send(lComponent, "Awake");
            Player.QueueStart(lComponent);
            return lComponent;
        }

        public T GetComponent<T>()
        {
            foreach (Component i in Components)
            {
                if (i is T lFound) return lFound;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal bool mStarted;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object's components first, then the children's, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T lFound = GetComponent<T>();
            if (lFound != null) return lFound;

            foreach (Transform i in transform.Children)
            {
                lFound = i.GetComponentInChildren<T>();
                if (lFound != null) return lFound;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> mChildren = new List<Transform>();
        private Transform mParent;

        internal Transform[] Children
        {
            get { lock (Player.Lock) return mChildren.ToArray(); }
        }

        public void SetParent(Transform pParent, bool pWorldPositionStays)
        {
            lock (Player.Lock)
            {
                if (mParent != null) mParent.mChildren.Remove(this);
                mParent = pParent;
                if (mParent != null) mParent.mChildren.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the first step at once, then one step a Frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator pRoutine)
        {
            Coroutine lCoroutine = new Coroutine(pRoutine);
            if (lCoroutine.MoveNext()) Player.Add(lCoroutine);
            return lCoroutine;
        }
    }

    public sealed class Coroutine
    {
        private readonly IEnumerator mRoutine;

        internal Coroutine(IEnumerator pRoutine)
        {
            mRoutine = pRoutine;
        }

        /// <summary>
        /// One step unless a yielded AsyncOperation or WWW is pending; false when finished. An
        /// exception is logged and ends the coroutine.
        /// </summary>
        internal bool Step()
        {
            object lWait = mRoutine.Current;
            if (lWait is AsyncOperation lOperation && !lOperation.isDone) return true;
            if (lWait is WWW lRequest && !lRequest.isDone) return true;
            return MoveNext();
        }

        internal bool MoveNext()
        {
            try
            {
                return mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }
    }
}
