// Does the engine's part to start the game: builds the scene in code, runs frames and passes the
// application events on. Reads the lines pause, resume, focus, blur and quit from standard input.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.View;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Example
{
    internal static class Program
    {
        private const int FrameInterval = 16;

        private static void Main()
        {
            BuildScene();

            ConcurrentQueue<string> lCommands = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string lLine;
                while ((lLine = Console.ReadLine()) != null) lCommands.Enqueue(lLine.Trim());
                lCommands.Enqueue("quit");
            }) { IsBackground = true }.Start();

            string lCommand = null;
            while (lCommand != "quit")
            {
                Player.Frame();

                while (lCommand != "quit" && lCommands.TryDequeue(out lCommand))
                {
                    if (lCommand == "pause") Player.Pause(true);
                    if (lCommand == "resume") Player.Pause(false);
                    if (lCommand == "focus") Player.Focus(true);
                    if (lCommand == "blur") Player.Focus(false);
                }

                Thread.Sleep(FrameInterval);
            }

            Player.Quit();
        }

        /// <summary>
        /// The scene as the engine loads it; Main, added last, starts the game. Returns Main's
        /// object.
        /// </summary>
        internal static GameObject BuildScene()
        {
            new GameObject("Canvas").AddComponent<Canvas>();
            new GameObject("EventSystem").AddComponent<EventSystem>();

            GameObject lMain = new GameObject("Main");
            lMain.AddComponent<ViewController>();

            GameObject lServices = new GameObject("Services");
            lServices.transform.SetParent(lMain.transform, false);
            FacebookViral lViral = lServices.AddComponent<FacebookViral>();
            SetField(lViral, "Namespace", "game_namespace");
            SetField(lViral, "BaseIconPath", "https://example.com/icons/");
            SetField(lViral, "OpenGraphPath", "https://example.com/og/object");
            lServices.AddComponent<Billing>();
            lServices.AddComponent<Analytics>();
            lServices.AddComponent<Advertising>();
            lServices.AddComponent<Achievements>();
            lServices.AddComponent<Notifications>();

            lMain.AddComponent<CyvoVia.Gourmania.Main>();
            return lMain;
        }

        /// <summary>
        /// Sets a serialized field as the scene file would.
        /// </summary>
        private static void SetField(object pTarget, string pName, string pValue)
        {
            pTarget.GetType().GetField(pName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pTarget, pValue);
        }
    }
}
