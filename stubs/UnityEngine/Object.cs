// Stand-in for the engine's base object: a name, flags, a search of the live scene and the engine's
// null check, which is also true for an object that the scene dropped.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public string name { get; set; }

        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// No-op: there is one scene and it is never unloaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object pTarget)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// The first component of that type on any live GameObject, else null.
        /// </summary>
        public static Object FindObjectOfType(Type pType)
        {
            foreach (Component i in Player.Components())
            {
                if (pType.IsInstanceOfType(i)) return i;
            }
            return null;
        }

        public static bool operator ==(Object pLeft, Object pRight)
        {
            bool lLeftNull = (object)pLeft == null || pLeft.mDestroyed;
            bool lRightNull = (object)pRight == null || pRight.mDestroyed;
            return lLeftNull || lRightNull ? lLeftNull && lRightNull : ReferenceEquals(pLeft, pRight);
        }

        public static bool operator !=(Object pLeft, Object pRight)
        {
            return !(pLeft == pRight);
        }

        public override bool Equals(object pOther)
        {
            return this == pOther as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
