namespace CyvoVia.Gourmania.Model.Static
{
    public sealed class Episode
    {
        /// <summary>
        /// Friends' help needed to open the episode.
        /// </summary>
        public int Friends { get; set; }
    }
}
