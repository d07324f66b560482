namespace CyvoVia.Gourmania.Model.User
{
    public sealed class UserResources
    {
        public bool IsPaying { get; set; }

        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public long InstallTime { get; set; }

        /// <summary>
        /// The level being played, 0 on the map.
        /// </summary>
        public int CurrentLevel { get; set; }

        public int Lives { get; set; }
    }
}
