// Stand-in for the Facebook SDK's token, result and delegate types.
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool pIsUnityShown);

    public delegate void FacebookDelegate<T>(T pResult) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public class AccessToken
    {
        internal AccessToken(string pTokenString, string pUserId, IEnumerable<string> pPermissions)
        {
            TokenString = pTokenString;
            UserId = pUserId;
            Permissions = pPermissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }

    /// <summary>
    /// Lacks the SDK's Cancelled flag, so results here are only success or Error.
    /// </summary>
    public interface IResult
    {
        string Error { get; }

        /// <summary>The answer as JSON text.</summary>
        string RawResult { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    internal sealed class FacebookResult : ILoginResult, IAppRequestResult, IGraphResult, IShareResult
    {
        internal FacebookResult(object pAnswer, string pError)
        {
            Error = pError;
            RawResult = Json.Serialize(pAnswer);
            ResultDictionary = Json.Deserialize(RawResult) as IDictionary<string, object>;
        }

        public string Error { get; }

        public string RawResult { get; }

        public IDictionary<string, object> ResultDictionary { get; }
    }
}
