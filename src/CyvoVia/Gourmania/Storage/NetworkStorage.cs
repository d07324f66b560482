/*
 * Sends HTTP requests through Unity's WWW class from a singleton component. The byte-array Request
 * blocks its caller: the main thread checks reachability and starts a coroutine, while the caller
 * waits in 100 ms slices on an event that the coroutine's callback sets. It then throws the
 * reported error or returns the response body. The dictionary overload posts form fields and
 * returns at once, ignoring the reply. mAlive is set in Start and cleared on quit, and it lets a
 * blocked caller give up with null.
 */
using CyvoVia.Core;
using CyvoVia.Gourmania.Model.Storage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace CyvoVia.Gourmania.Storage
{
    sealed class NetworkStorage : Singleton<NetworkStorage>, INetworkStorage
    {
        const int WaitInterval = 100;
        /// <summary>
        /// Measured in seconds of real time, not scaled game time.
        /// </summary>
        const float TimeOutInterval = 3;

        bool mAlive;

        public bool IsInternetReachable
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        void Start()
        {
            mAlive = true;
        }

        void OnApplicationQuit()
        {
            mAlive = false;
        }

        public byte[] Request(string pUri, byte[] pData)
        {
            byte[] lResponse = null;
            string lError = null;

            AutoResetEvent lQuery = new AutoResetEvent(false);
            TaskManager.RunOnMainThread(() =>
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    StartCoroutine(LoadCoroutine(pUri, pData, (pResponse, pError) =>
                    {
                        lResponse = pResponse;
                        lError = pError;
                        lQuery.Set();
                    }));
                }
                else
                {
                    // With no connection, no request starts. The error is stored before the event
                    // is set, so the waiting thread sees it and throws.
                    lError = "Internet not reachable";
                    lQuery.Set();
                }
            });
            while (!lQuery.WaitOne(WaitInterval))
            {
                // mAlive stays false until Start runs, so a wait that lasts longer than its first
                // 100 ms slice before then returns null.
                if (!mAlive) return null;
            }

            if (lError != null) throw new Exception(lError);

            return lResponse;
        }

        public void Request(string pUri, Dictionary<string, string> pData)
        {
            StartCoroutine(LoadCoroutine(pUri, pData));
        }

        IEnumerator LoadCoroutine(string pUri, byte[] pData, Action<byte[], string> pAction)
        {
            byte[] lResponse = null;
            string lError = null;

            float lStartTime = Time.realtimeSinceStartup;
            using (WWW lLoader = new WWW(pUri, pData))
            {
                while (!lLoader.isDone)
                {
                    float lDuration = Time.realtimeSinceStartup - lStartTime;

                    // Example: a request started at 10.0 s that reaches a frame at 13.2 s has a
                    // duration of 3.2, which is over 3. The callback gets the time-out message,
                    // and yield break skips the final callback, so the callback runs exactly once.
                    if (lDuration > TimeOutInterval)
                    {
                        lError = pUri + ": Time out";

                        if (pAction != null) pAction(lResponse, lError);
                        yield break;
                    }
                    yield return null;
                }

                yield return lLoader;

                if (lLoader.error != null)
                {
                    lError = pUri + ": " + lLoader.error;
                }
                else
                {
                    lResponse = lLoader.bytes;
                }
            }

            if (pAction != null) pAction(lResponse, lError);
        }
        IEnumerator LoadCoroutine(string pUri, Dictionary<string, string> pData)
        {
            WWWForm lForm = new WWWForm();

            foreach (KeyValuePair<string, string> i in pData)
            {
                lForm.AddField(i.Key, i.Value);
            }

            using (WWW lLoader = new WWW(pUri, lForm))
            {
                yield return lLoader;
            }
        }
    }
}
