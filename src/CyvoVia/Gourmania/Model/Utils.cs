using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using CyvoVia.Core;

namespace CyvoVia.Gourmania.Model
{
    public static class Utils
    {
        private const string LogTag = "Utils";

        /// <summary>
        /// Safe to use from any thread.
        /// </summary>
        public static Random Random
        {
            get { return System.Random.Shared; }
        }

        /// <summary>
        /// Runs the action on a new background thread; an exception it throws is logged.
        /// </summary>
        public static void RunAsync(Action pAction)
        {
            new Thread(() =>
            {
                try
                {
                    pAction();
                }
                catch (Exception e)
                {
                    Log.Warning(LogTag, e.ToString());
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Example: a=1, b="x y" gives "a=1&amp;b=x%20y".
        /// </summary>
        public static string GetParametersString(NameValueCollection pParameters)
        {
            return string.Join("&", pParameters.AllKeys.Select(i => Escape(i) + "=" + Escape(pParameters[i])));
        }

        /// <summary>
        /// Example: {3: 10, 7: 2} gives "3=10&amp;7=2".
        /// </summary>
        public static string GetParametersString(IDictionary<int, int> pParameters)
        {
            return string.Join("&", pParameters.Select(i => i.Key + "=" + i.Value));
        }

        private static string Escape(string pValue)
        {
            return Uri.EscapeDataString(pValue ?? string.Empty);
        }
    }
}
