namespace CyvoVia.Gourmania.View.Game
{
    public interface IBankWindow : IWindow
    {
        /// <summary>
        /// What opened the bank.
        /// </summary>
        string Referrer { get; }
    }
}
