/*
 * What a request asks for; Episode requests carry the episode id in Data.
 */
namespace CyvoVia.Gourmania.Model.User.Requests
{
    public enum UserRequestType
    {
        Life,
        Episode,
    }
}
