// Stand-in for the engine's resource loading: files under <output>/Resources read as text assets.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Reads <output>/Resources/<path>.<any extension>; the request is done from the next Frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string pPath)
        {
            return new ResourceRequest(Load(pPath));
        }

        /// <summary>
        /// Any matching file becomes a TextAsset of raw bytes, whatever its type, and is read at
        /// once on the calling thread.
        /// </summary>
        private static TextAsset Load(string pPath)
        {
            string lFile = Path.Combine(AppContext.BaseDirectory, "Resources", pPath);
            string lFolder = Path.GetDirectoryName(lFile);
            string lName = Path.GetFileName(lFile);
            if (!Directory.Exists(lFolder)) return null;

            string[] lFiles = Directory.GetFiles(lFolder, lName + ".*");
            Array.Sort(lFiles, StringComparer.Ordinal);
            foreach (string i in lFiles)
            {
                if (Path.GetFileNameWithoutExtension(i) == lName) return new TextAsset(File.ReadAllBytes(i));
            }
            return null;
        }
    }

    public abstract class AsyncOperation
    {
        public abstract bool isDone { get; }

        public float progress
        {
            get { return isDone ? 1 : 0; }
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        private readonly int mFrame = Player.FrameCount;
        private readonly Object mAsset;

        internal ResourceRequest(Object pAsset)
        {
            mAsset = pAsset;
        }

        public override bool isDone
        {
            get { return Player.FrameCount > mFrame; }
        }

        /// <summary>
        /// Null until done, or when there is no such file.
        /// </summary>
        public Object asset
        {
            get { return isDone ? mAsset : null; }
        }
    }

    public sealed class TextAsset : Object
    {
        internal TextAsset(byte[] pBytes)
        {
            bytes = pBytes;
        }

        public byte[] bytes { get; private set; }
    }
}
