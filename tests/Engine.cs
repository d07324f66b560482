using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ChartboostSDK;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.View;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Does the engine's part for the tests: a fresh scene and folder, frames on the test thread
    /// (the main thread) while a blocking call runs on a worker.
    /// </summary>
    internal static class Engine
    {
        private const double TimeOut = 15;

        /// <summary>
        /// Quits the last scene, gives the player a fresh folder and puts the stand-ins back as new.
        /// </summary>
        public static void Reset()
        {
            Player.Quit();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.version = "1.0";

            AccessToken.CurrentAccessToken = null;
            FB.GraphError = null;
            Chartboost.NoContent = AppLovin.NoContent = Advertisement.NoContent = MediabrixPlugin.NoContent = false;
            Chartboost.Skipped = AppLovin.Skipped = Advertisement.Skipped = false;
            AndroidInAppPurchaseManager.SetupError = null;
            AndroidInAppPurchaseManager.Paid = false;
            AndroidInAppPurchaseManager.ActionBillingSetupFinished = AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
            AndroidInAppPurchaseManager.ActionProductPurchased = AndroidInAppPurchaseManager.ActionProductConsumed = null;
            GooglePlayConnection.ActionConnectionResultReceived = null;
            GooglePlayManager.ActionAchievementsLoaded = null;
            GooglePlayManager.Instance.ResetAllAchievements();
            Billing.LastToken = null;
            ViewUtils.Strings = ViewUtils.DefaultStrings = null;

            foreach (var lCalls in new[] { FB.Calls, Chartboost.Calls, AppLovin.Calls, Advertisement.Calls, MediabrixPlugin.Calls,
                OneSignal.Calls, FlurryAgent.Calls, RenatusTracking.Calls, AndroidInAppPurchaseManager.Calls,
                AndroidNotificationManager.Calls, AndroidRateUsPopUp.Calls, GooglePlayConnection.Calls, GooglePlayManager.Calls })
            {
                lock (lCalls) lCalls.Clear();
            }
        }

        /// <summary>
        /// Builds the scene as the example does and runs frames until the game has loaded and the
        /// store's products are in. Returns Main's object.
        /// </summary>
        public static GameObject StartGame()
        {
            Reset();
            GameObject lMain = Example.Program.BuildScene();
            IBilling lBilling = lMain.transform.GetComponentInChildren<Billing>();
            RunUntil(() => lBilling.IsLoaded);
            return lMain;
        }

        public static T Service<T>(this GameObject pMain)
        {
            return pMain.transform.GetComponentInChildren<T>();
        }

        public static void RunUntil(Func<bool> pCondition)
        {
            DateTime lEnd = DateTime.UtcNow.AddSeconds(TimeOut);
            while (!pCondition())
            {
                if (DateTime.UtcNow > lEnd) throw new TimeoutException();
                Player.Frame();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs frames for the given real seconds, for what must not happen.
        /// </summary>
        public static void RunFor(double pSeconds)
        {
            DateTime lEnd = DateTime.UtcNow.AddSeconds(pSeconds);
            RunUntil(() => DateTime.UtcNow > lEnd);
        }

        /// <summary>
        /// Runs the call on a worker while frames run here; returns its result or throws its
        /// exception.
        /// </summary>
        public static T Run<T>(Func<T> pCall)
        {
            Task<T> lTask = Task.Run(pCall);
            RunUntil(() => lTask.IsCompleted);
            return lTask.GetAwaiter().GetResult();
        }

        public static void Run(Action pCall)
        {
            Run(() => { pCall(); return 0; });
        }

        public static bool Has(this System.Collections.Generic.List<string> pCalls, string pLine)
        {
            lock (pCalls) return pCalls.Contains(pLine);
        }
    }
}
