namespace CyvoVia.Gourmania.Model.Static.Drops
{
    /// <summary>
    /// A daily bonus's reward; analytics only passes it along.
    /// </summary>
    public sealed class Drop
    {
    }
}
