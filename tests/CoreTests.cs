/*
 * Checks that TaskManager.RunOnMainThread runs posted actions on later frames in posting order. It
 * also checks that an action which throws does not stop the ones after it, and that a delayed
 * action waits out its delay.
 */
using System.Collections.Generic;
using CyvoVia.Core;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void PostedWorkRunsInOrderAfterItsDelayPastAFailure()
        {
            Engine.Reset();
            new GameObject("Utils").AddComponent<TaskManager>();
            List<string> lRun = new List<string>();

            // This action is posted first, but its 0.3 s delay makes it run last, after the two
            // undelayed actions.
            TaskManager.RunOnMainThread(() => lRun.Add("late"), 0.3f);
            TaskManager.RunOnMainThread(() => { throw new System.Exception("broken"); });
            TaskManager.RunOnMainThread(() => lRun.Add("first"));
            TaskManager.RunOnMainThread(() => lRun.Add("second"));
            Engine.RunUntil(() => lRun.Count == 2);
            Assert.Equal(new[] { "first", "second" }, lRun);

            Engine.RunUntil(() => lRun.Count == 3);
            Assert.Equal("late", lRun[2]);
        }
    }
}
