using System;
using System.Collections.Generic;

namespace CyvoVia.Core.Serialization
{
    /// <summary>
    /// Typed reads from parsed JSON. Each gives null (0 for ToInt) when the dictionary is null, the
    /// key is missing or the value has another type.
    /// </summary>
    public static class DictionaryExtensions
    {
        public static string ToString(this IDictionary<string, object> pData, string pKey)
        {
            return Get(pData, pKey) as string;
        }

        public static IDictionary<string, object> ToDictionary(this IDictionary<string, object> pData, string pKey)
        {
            return Get(pData, pKey) as IDictionary<string, object>;
        }

        public static IList<object> ToList(this IDictionary<string, object> pData, string pKey)
        {
            return Get(pData, pKey) as IList<object>;
        }

        public static int ToInt(this IDictionary<string, object> pData, string pKey)
        {
            object lValue = Get(pData, pKey);
            return lValue is long || lValue is int || lValue is double ? Convert.ToInt32(lValue) : 0;
        }

        private static object Get(IDictionary<string, object> pData, string pKey)
        {
            object lValue;
            return pData != null && pData.TryGetValue(pKey, out lValue) ? lValue : null;
        }
    }
}
