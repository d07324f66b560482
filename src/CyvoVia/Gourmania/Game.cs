using System;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Viral;
using CyvoVia.Gourmania.View;

namespace CyvoVia.Gourmania
{
    /// <summary>
    /// Joins the model, the services and the view; Main builds it and passes the engine's start,
    /// pause and quit on.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public MobileModel Model { get; set; }

        public IViral Viral { get; set; }

        public IBilling Billing { get; set; }

        public IAnalytics Analytics { get; set; }

        public IAdvertising Advertising { get; set; }

        public IAchievements Achievements { get; set; }

        public INotifications Notifications { get; set; }

        public ViewController View { get; set; }

        /// <summary>
        /// Returns at once: loading waits for frames of the main thread and the store waits for
        /// its answer, so both run on a worker. Billing comes last because it throws when the
        /// store fails.
        /// </summary>
        public void Start()
        {
            View.Analytics = Analytics;

            CyvoVia.Gourmania.Model.Utils.RunAsync(() =>
            {
                Model.Load();

                ViewUtils.Strings = Model.Strings;
                ViewUtils.DefaultStrings = Model.DefaultStrings;
                Analytics.UserData = Model.UserData;
                Achievements.UserData = Model.UserData;

                Achievements.Initialize();
                Analytics.OnGameLoaded();
                Billing.Initialize();
            });
        }

        public void Pause(bool pPause)
        {
            if (pPause) Save();
        }

        public void Dispose()
        {
            Save();
        }

        private void Save()
        {
            // Nothing to save before the model is loaded.
            if (Model.UserData != null) Model.Save();
        }
    }
}
