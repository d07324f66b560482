/*
 * Checks Main's start-up, pause, focus and quit handling through the Player's frame and lifecycle
 * calls. The User.json file in Application.persistentDataPath serves as evidence of a save.
 * Start-up is expected to load the levels, write the install time, share one UserData between
 * analytics and achievements, and connect Google Play, billing and tracking. Saves happen on pause
 * and on quit, and calling the pause handler after quit throws.
 */
using System;
using System.IO;
using System.Reflection;
using CyvoVia.Gourmania;
using CyvoVia.Gourmania.Model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        /// <summary>
        /// Path of the saved user file in the current test's folder.
        /// </summary>
        private static string UserFile
        {
            get { return Path.Combine(Application.persistentDataPath, "User.json"); }
        }

        [Fact]
        public void StartLoadsTheGameAndConnectsTheServices()
        {
            long lNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            GameObject lMain = Engine.StartGame();
            IAnalytics lAnalytics = lMain.Service<Analytics>();
            // Achievement increments come on later frames, so the test waits for one before
            // checking.
            Engine.RunUntil(() => GooglePlayManager.Calls.Has("increment PP_open_all_boosters 2"));

            Assert.Same(lAnalytics.UserData, lMain.Service<Achievements>().UserData);
            Assert.Equal(12, lAnalytics.UserData.Levels.All.Count);
            // The install time is a Unix time in seconds, taken within a minute after lNow.
            Assert.InRange(lAnalytics.UserData.Resources.InstallTime, lNow, lNow + 60);
            Assert.Contains("\"install_time\":" + lAnalytics.UserData.Resources.InstallTime, File.ReadAllText(UserFile));
            Assert.True(GooglePlayConnection.Instance.IsConnected);
            Assert.True(GooglePlayManager.Calls.Has("unlock PP_open_34"));
            Assert.True(RenatusTracking.Calls.Has("enter_game"));
            Assert.Equal("$0.99", lMain.Service<IBilling>().GetPrice("coins_small"));
        }

        [Fact]
        public void PauseSavesAndFocusPausesAudio()
        {
            GameObject lMain = Engine.StartGame();
            // Deleting the file first means its reappearance proves a new save.
            File.Delete(UserFile);

            // Pause(false) must not save, while Pause(true) must.
            Player.Pause(false);
            Assert.False(File.Exists(UserFile));
            Player.Pause(true);
            Assert.True(File.Exists(UserFile));

            Player.Focus(false);
            Assert.True(AudioListener.pause);
            Player.Focus(true);
            Assert.False(AudioListener.pause);

            Player.Quit();
            // The handler is private, so it is called through reflection, and Invoke wraps its
            // exception in TargetInvocationException.
            MethodInfo lPause = typeof(Main).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic);
            Exception lError = Assert.Throws<TargetInvocationException>(() => lPause.Invoke(lMain.GetComponent<Main>(), new object[] { true }));
            Assert.Equal("Game not started", lError.InnerException.Message);
        }

        [Fact]
        public void QuitSavesTheGameAndThePreferences()
        {
            GameObject lMain = Engine.StartGame();
            long lInstallTime = lMain.Service<IAnalytics>().UserData.Resources.InstallTime;
            string lFolder = Application.persistentDataPath;
            File.Delete(UserFile);
            PlayerPrefs.SetInt("Answer", 42);

            Player.Quit();
            Assert.True(File.Exists(UserFile));

            // The next run reads the preferences from the folder.
            Application.persistentDataPath = Path.Combine(lFolder, "other");
            Assert.Equal(0, PlayerPrefs.GetInt("Answer", 0));
            Application.persistentDataPath = lFolder;
            Assert.Equal(42, PlayerPrefs.GetInt("Answer", 0));
            // Rebuilding in the same folder must load the saved install time instead of making a
            // new one.
            lMain = Example.Program.BuildScene();
            Engine.RunUntil(() => lMain.Service<IAnalytics>().UserData != null);
            Assert.Equal(lInstallTime, lMain.Service<IAnalytics>().UserData.Resources.InstallTime);
        }
    }
}
