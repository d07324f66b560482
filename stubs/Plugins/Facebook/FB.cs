// Stand-in for the Facebook SDK's FB class: signs in one account read from a JSON file and answers
// from it, with no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    /// <summary>
    /// The account is read at each login from Resources/FacebookAccount.json in the output, or from
    /// the file that the FACEBOOK_ACCOUNT environment variable names. Test hook: GraphError set to
    /// a message makes every Graph call answer an OAuthException with it, until set back to null.
    /// </summary>
    public static class FB
    {
        public static readonly List<string> Calls = new List<string>();
        public static string GraphError;

        private static IDictionary<string, object> mAccount;
        private static int mLastId;

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate pOnInitComplete = null, HideUnityDelegate pOnHideUnity = null)
        {
            Print("init");
            pOnInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> pPermissions = null, FacebookDelegate<ILoginResult> pCallback = null)
        {
            LogIn("read", pPermissions, pCallback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> pPermissions = null, FacebookDelegate<ILoginResult> pCallback = null)
        {
            LogIn("publish", pPermissions, pCallback);
        }

        public static void LogOut()
        {
            Print("logout");
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers a new request id and the recipients: the given ones, or with the
        /// "app_non_users" filter the account's invitable friends.
        /// </summary>
        public static void AppRequest(string pMessage, IEnumerable<string> to = null, IEnumerable<object> filters = null, FacebookDelegate<IAppRequestResult> callback = null)
        {
            var lTo = filters != null && filters.Contains("app_non_users")
                ? Friends("invitable_friends").Select(i => ((IDictionary<string, object>)i)["id"]).ToList()
                : (to ?? Enumerable.Empty<string>()).Cast<object>().ToList();
            // No request dialog appears, whereas the SDK lets the player pick recipients and send
            // in a dialog.
            Print("app request \"" + pMessage + "\" to " + string.Join(",", lTo));
            callback?.Invoke(new FacebookResult(new Dictionary<string, object> { { "request", NewId() }, { "to", lTo } }, null));
        }

        /// <summary>
        /// A GET of "/me…" answers the account with its friends who play; any other method answers
        /// a new id.
        /// </summary>
        public static void API(string pQuery, HttpMethod pMethod, FacebookDelegate<IGraphResult> pCallback = null, IDictionary<string, string> pFormData = null)
        {
            Print(pMethod + " " + pQuery + StandInLog.Format(pFormData));
            string lError = GraphError ?? (IsLoggedIn ? null : "An active access token must be used.");
            object lAnswer;
            if (lError != null)
            {
                lAnswer = Error("OAuthException", lError);
            }
            else if (pMethod != HttpMethod.GET)
            {
                lAnswer = new Dictionary<string, object> { { "id", NewId() } };
            }
            else if (pQuery.StartsWith("/me", StringComparison.Ordinal))
            {
                // The query's fields are ignored: every account key except invitable_friends comes
                // back, unlike the Graph API.
                lAnswer = mAccount.Where(i => i.Key != "invitable_friends").ToDictionary(i => i.Key, i => i.Value);
            }
            else
            {
                lError = "Unsupported get request: " + pQuery;
                lAnswer = Error("GraphMethodException", lError);
            }
            pCallback?.Invoke(new FacebookResult(lAnswer, lError));
        }

        public static void ShareLink(Uri pContentURL = null, string pContentTitle = "", string pContentDescription = "", Uri pPhotoURL = null, FacebookDelegate<IShareResult> pCallback = null)
        {
            // No share dialog opens and pContentURL is ignored; the SDK shows a dialog the player
            // can cancel.
            Print("share \"" + pContentTitle + "\" \"" + pContentDescription + "\" " + pPhotoURL);
            pCallback?.Invoke(new FacebookResult(new Dictionary<string, object> { { "post_id", AccessToken.CurrentAccessToken?.UserId + "_" + NewId() } }, null));
        }

        private static void LogIn(string pKind, IEnumerable<string> pPermissions, FacebookDelegate<ILoginResult> pCallback)
        {
            var lPermissions = pPermissions ?? Enumerable.Empty<string>();
            Print("login " + pKind + " " + string.Join(",", lPermissions));
            try
            {
                // No login dialog appears, unlike the SDK, which lets the player decline.
                var lPath = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT") ?? Path.Combine(AppContext.BaseDirectory, "Resources", "FacebookAccount.json");
                mAccount = (IDictionary<string, object>)Json.Deserialize(File.ReadAllText(lPath));
            }
            catch (IOException lException)
            {
                pCallback?.Invoke(new FacebookResult(null, lException.Message));
                return;
            }
            var lGranted = (AccessToken.CurrentAccessToken?.Permissions ?? Enumerable.Empty<string>()).Union(lPermissions).ToList();
            var lToken = new AccessToken(Guid.NewGuid().ToString("N"), (string)mAccount["id"], lGranted);
            AccessToken.CurrentAccessToken = lToken;
            pCallback?.Invoke(new FacebookResult(new Dictionary<string, object>
            {
                { "user_id", lToken.UserId },
                { "access_token", lToken.TokenString },
                { "granted_permissions", lGranted }
            }, null));
        }

        private static object Error(string pType, string pMessage)
        {
            return new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "type", pType }, { "message", pMessage } } } };
        }

        private static List<object> Friends(string pKey)
        {
            return (List<object>)((IDictionary<string, object>)mAccount[pKey])["data"];
        }

        private static string NewId()
        {
            return Interlocked.Increment(ref mLastId).ToString();
        }

        private static void Print(string pLine)
        {
            StandInLog.Print(Calls, "Facebook", pLine);
        }
    }
}
