namespace CyvoVia.Gourmania.Model.User.Requests
{
    public sealed class UserRequest
    {
        public UserRequestType Type { get; set; }

        public UserRequestStatus Status { get; set; }

        /// <summary>
        /// The episode id for an Episode request.
        /// </summary>
        public object Data { get; set; }
    }
}
