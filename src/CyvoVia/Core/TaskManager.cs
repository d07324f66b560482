using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvoVia.Core
{
    /// <summary>
    /// Runs actions posted from any thread on the main thread, in its Update, in the order posted.
    /// </summary>
    public sealed class TaskManager : Singleton<TaskManager>
    {
        private const string LogTag = "TaskManager";

        private sealed class Entry
        {
            public Action Action;
            public float Delay;
            public float? Due;
        }

        private readonly List<Entry> mEntries = new List<Entry>();

        public static void RunOnMainThread(Action pAction)
        {
            RunOnMainThread(pAction, 0);
        }

        /// <summary>
        /// The delay is in real seconds and counts from the first Update after posting, because
        /// the engine's clock is read on the main thread only.
        /// </summary>
        public static void RunOnMainThread(Action pAction, float pSeconds)
        {
            TaskManager lInstance = Instance;
            if (lInstance == null) throw new InvalidOperationException("TaskManager not created");

            lock (lInstance.mEntries)
            {
                lInstance.mEntries.Add(new Entry { Action = pAction, Delay = pSeconds });
            }
        }

        private void Update()
        {
            float lNow = Time.realtimeSinceStartup;
            List<Action> lDue = new List<Action>();

            lock (mEntries)
            {
                foreach (Entry lEntry in mEntries)
                {
                    if (lEntry.Due == null) lEntry.Due = lNow + lEntry.Delay;
                    if (lEntry.Due <= lNow) lDue.Add(lEntry.Action);
                }
                mEntries.RemoveAll(i => i.Due <= lNow);
            }

            // Run outside the lock: an action may post more actions, which wait for the next
            // Update.
            foreach (Action lAction in lDue)
            {
                try
                {
                    lAction();
                }
                catch (Exception e)
                {
                    Log.Warning(LogTag, e.ToString());
                }
            }
        }
    }
}
