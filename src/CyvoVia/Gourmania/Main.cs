/*
 * Boots the game once, from this object's Awake. It keeps this object and the first Canvas and
 * EventSystem found in the scene alive across scene loads and sets the runtime options. It then
 * builds a MobileModel and a Game from components on this object and its children, and starts the
 * Game. Application pause is forwarded to the Game, loss of focus pauses audio, and quit disposes
 * the Game and flushes PlayerPrefs. mGame is the only shared state: start refuses to run twice,
 * and pause needs a started game.
 */
using Debug = System.Diagnostics.Debug;
using UnityEngine;
using Exception = System.Exception;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Storage;
using CyvoVia.Gourmania.View;
using CyvoVia.Core;
using CyvoVia.Gourmania.Storage;
using CyvoVia.Gourmania.View.Windows;
using CyvoVia.Gourmania.Utils;
using UnityEngine.EventSystems;

namespace CyvoVia.Gourmania
{
    internal sealed class Main : MonoBehaviour
    {
        private void Awake()
        {
            // The log provider is set before anything else so that logging during startup already
            // has a target.
            Log.LogProvider = new UnityLogProvider();

            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(GameObject.FindObjectOfType<Canvas>());
            DontDestroyOnLoad(GameObject.FindObjectOfType<EventSystem>());

            Application.runInBackground = true;
            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Runs last, so the logger, persistence and frame settings are in place before any
            // game code runs.
            OnGameStart();
        }

        private void OnApplicationPause(bool pPause)
        {
            OnGamePause(pPause);
        }

        private void OnApplicationFocus(bool pFocus)
        {
            AudioListener.pause = !pFocus;
        }

        private void OnApplicationQuit()
        {
            OnGameStop();
            
            // Saving after Dispose means that PlayerPrefs values set during disposal are written
            // too.
            PlayerPrefs.Save();
        }

        private void OnGameStart()
        {
            // A second start throws rather than creating a second Game.
            if (mGame != null) throw new Exception("Game already started");

            // The "Utils" child hosts TaskManager and both storage components, and survives scene
            // loads like its parent.
            GameObject lUtils = new GameObject("Utils");
            DontDestroyOnLoad(lUtils);
            lUtils.transform.SetParent(transform, false);
            lUtils.AddComponent<TaskManager>();

            Model.MobileModel lModel = new Model.MobileModel
            {
                IsTest = IsTest,
                DataStorage = lUtils.AddComponent<DataStorage>(),
                NetworkStorage = lUtils.AddComponent<NetworkStorage>(),
                DocumentsPath = Application.persistentDataPath,
                Language = UnityUtils.GetLanguageCode(Application.systemLanguage),
            };

            // Every service except View is looked up with GetComponentInChildren, so it may sit on
            // this object or on any child.
            mGame = new Game
            {
                Model = lModel,

                Viral = GetComponentInChildren<FacebookViral>(),
                Billing = GetComponentInChildren<Model.Billing>(),
                Analytics = GetComponentInChildren<Model.Analytics>(),
                Advertising = GetComponentInChildren<Model.Advertising>(),
                Achievements = GetComponentInChildren<Model.Achievements>(),
                Notifications = GetComponentInChildren<Model.Notifications>(),

                View = GetComponent<ViewController>(),
            };

            mGame.Start();
        }

        private void OnGamePause(bool pPause)
        {
            // A pause callback that arrives after OnGameStop has cleared mGame ends up here and
            // throws.
            if (mGame == null) throw new Exception("Game not started");

            mGame.Pause(pPause);
        }

        private void OnGameStop()
        {
            // Tolerates being called before start or a second time, because mGame is cleared after
            // Dispose.
            if (mGame != null)
            {
                mGame.Dispose();
                mGame = null;
            }
        }

        /// <summary>
        /// Copied into the model once at start, so changing it later does not reach the running
        /// model.
        /// </summary>
        public bool IsTest;

        private Game mGame;
    }
}
