/*
 * Loads a text asset from Unity's Resources as raw bytes while blocking the calling thread. Load
 * first waits until Start has signaled that the component is ready. It then hands
 * TaskManager.RunOnMainThread a coroutine that polls the asynchronous load and reports progress,
 * while the caller sleeps in 100 ms steps until the result arrives. A missing or non-text asset
 * yields null. Destroying the component or quitting the application clears mAlive, which ends
 * either wait with null.
 */
using System;
using System.Collections;
using System.Threading;
using CyvoVia.Gourmania.Model.Storage;
using CyvoVia.Core;
using UnityEngine;

namespace CyvoVia.Gourmania.Storage
{
    sealed class DataStorage : MonoBehaviour, IDataStorage
    {
        const int WaitInterval = 100;

        bool mAlive;

        /// <summary>
        /// This is a manual-reset event, so once Start sets it, every later Load passes the first
        /// wait at once.
        /// </summary>
        readonly EventWaitHandle mInitialized = new ManualResetEvent(false);

        void Awake()
        {
            mAlive = true;
        }

        void Start()
        {
            gameObject.hideFlags |= HideFlags.NotEditable | HideFlags.DontSaveInBuild | HideFlags.DontSaveInEditor | HideFlags.HideAndDontSave;

            mInitialized.Set();
        }

        void OnDestroy()
        {
            mAlive = false;
        }

        void OnApplicationQuit()
        {
            mAlive = false;
        }

        public byte[] Load(string pPath, Action<float> pProgress)
        {
            // Each 100 ms timeout rechecks mAlive, and a false value returns null.
            while (!mInitialized.WaitOne(WaitInterval))
            {
                if (!mAlive) return null;
            }

            // The coroutine callback writes these and this thread reads them. lReady turns true
            // only after lData is assigned, so the loop below sees the data before it exits.
            byte[] lData = null;
            bool lReady = false;

            TaskManager.RunOnMainThread(() => StartCoroutine(LoadCoroutine(pPath, pData =>
            {
                lData = pData;
                lReady = true;
            }, pProgress)));

            while (mAlive && !lReady)
            {
                Thread.Sleep(WaitInterval);
            }

            return lData;
        }

        IEnumerator LoadCoroutine(string pPath, Action<byte[]> pFinish, Action<float> pProgress)
        {
            ResourceRequest lLoader = Resources.LoadAsync(pPath);

            while (!lLoader.isDone)
            {
                if (pProgress != null) pProgress(lLoader.progress);
                yield return null;
            }
            yield return lLoader;

            TextAsset lResoruce = lLoader.asset as TextAsset;

            if (pFinish != null) pFinish(lResoruce != null ? lResoruce.bytes : null);
        }
    }
}
