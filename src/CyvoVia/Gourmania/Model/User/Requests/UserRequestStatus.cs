/*
 * States of a user request, held in UserRequest.Status.
 */
namespace CyvoVia.Gourmania.Model.User.Requests
{
    public enum UserRequestStatus
    {
        Requested,
        Sent,
    }
}
