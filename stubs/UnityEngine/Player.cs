// Stand-in for the engine's player loop: the host API that runs the one process-wide scene.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The thread that calls Frame is the main thread. Other threads may create objects; user code
    /// always runs outside the scene lock. An exception from a message is logged, not thrown.
    /// </summary>
    public static class Player
    {
        internal static readonly object Lock = new object();

        private static readonly List<GameObject> mObjects = new List<GameObject>();
        private static readonly List<Component> mStarts = new List<Component>();
        private static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> mMessages = new ConcurrentDictionary<(Type, string), MethodInfo>();
        private static int mFrameCount;

        internal static int FrameCount
        {
            get { return Volatile.Read(ref mFrameCount); }
        }

        /// <summary>
        /// Pending Starts, then Update on every started component, then one step of each coroutine
        /// that was running when the frame began.
        /// </summary>
        public static void Frame()
        {
            Interlocked.Increment(ref mFrameCount);

            Component[] lStarts;
            Coroutine[] lCoroutines;
            lock (Lock)
            {
                lStarts = mStarts.ToArray();
                mStarts.Clear();
                lCoroutines = mCoroutines.ToArray();
            }

            foreach (Component i in lStarts)
            {
                i.mStarted = true;
                Send(i, "Start");
            }
            foreach (Component i in Components())
            {
                if (i.mStarted) Send(i, "Update");
            }
            foreach (Coroutine i in lCoroutines)
            {
                if (!i.Step()) lock (Lock) mCoroutines.Remove(i);
            }
        }

        public static void Pause(bool pPause)
        {
            SendAll("OnApplicationPause", pPause);
        }

        public static void Focus(bool pFocus)
        {
            SendAll("OnApplicationFocus", pFocus);
        }

        /// <summary>
        /// OnApplicationQuit to all, then OnDestroy to all; then the scene is cleared.
        /// </summary>
        public static void Quit()
        {
            SendAll("OnApplicationQuit");
            SendAll("OnDestroy");
            Clear();
        }

        /// <summary>
        /// Drops every object, so that it compares equal to null, and every coroutine, and resets
        /// Time.timeScale and AudioListener.pause.
        /// </summary>
        public static void Clear()
        {
            lock (Lock)
            {
                foreach (GameObject i in mObjects)
                {
                    i.mDestroyed = true;
                    foreach (Component lComponent in i.Components) lComponent.mDestroyed = true;
                }
                mObjects.Clear();
                mStarts.Clear();
                mCoroutines.Clear();
            }
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        /// <summary>
        /// A native plug-in's message to the components of the live object with that name, as the
        /// engine's UnitySendMessage.
        /// </summary>
        public static void SendMessage(string pObjectName, string pMessage, string pValue)
        {
            GameObject lObject;
            lock (Lock) lObject = mObjects.Find(i => i.name == pObjectName);
            if (lObject == null) return;

            foreach (Component i in lObject.Components) Send(i, pMessage, pValue);
        }

        internal static void Add(GameObject pObject)
        {
            lock (Lock) mObjects.Add(pObject);
        }

        internal static void Add(Coroutine pCoroutine)
        {
            lock (Lock) mCoroutines.Add(pCoroutine);
        }

        internal static void QueueStart(Component pComponent)
        {
            lock (Lock) mStarts.Add(pComponent);
        }

        internal static List<Component> Components()
        {
            List<Component> lComponents = new List<Component>();
            lock (Lock)
            {
                foreach (GameObject i in mObjects) lComponents.AddRange(i.Components);
            }
            return lComponents;
        }

        /// <summary>
        /// Calls the named method of the target's class or a base class, whatever its access.
        /// </summary>
        internal static void Send(Component pTarget, string pMessage, params object[] pArgs)
        {
            MethodInfo lMethod = mMessages.GetOrAdd((pTarget.GetType(), pMessage), pKey => Find(pKey.Item1, pKey.Item2, pArgs.Length));
            if (lMethod == null) return;

            try
            {
                lMethod.Invoke(pTarget, BindingFlags.DoNotWrapExceptions, null, pArgs, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private static void SendAll(string pMessage, params object[] pArgs)
        {
            foreach (Component i in Components()) Send(i, pMessage, pArgs);
        }

        private static MethodInfo Find(Type pType, string pName, int pCount)
        {
            for (Type lType = pType; lType != null; lType = lType.BaseType)
            {
                foreach (MethodInfo i in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (i.Name == pName && i.GetParameters().Length == pCount) return i;
                }
            }
            return null;
        }
    }
}
