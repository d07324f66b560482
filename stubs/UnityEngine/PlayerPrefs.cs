// Stand-in for the engine's player preferences: integers kept in a file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Thread-safe. The file is read at first use and again when persistentDataPath changes;
    /// Save writes it.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        private static readonly object mLock = new object();
        private static Dictionary<string, int> mValues;
        private static string mPath;

        public static int GetInt(string pKey, int pDefault)
        {
            lock (mLock) return Values.TryGetValue(pKey, out int lValue) ? lValue : pDefault;
        }

        public static void SetInt(string pKey, int pValue)
        {
            lock (mLock) Values[pKey] = pValue;
        }

        public static void Save()
        {
            lock (mLock)
            {
                string lText = JsonSerializer.Serialize(Values);
                File.WriteAllText(mPath, lText);
            }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                string lPath = Path.Combine(Application.persistentDataPath, FileName);
                if (mValues == null || lPath != mPath)
                {
                    mPath = lPath;
                    mValues = File.Exists(lPath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(lPath)) : new Dictionary<string, int>();
                }
                return mValues;
            }
        }
    }
}
