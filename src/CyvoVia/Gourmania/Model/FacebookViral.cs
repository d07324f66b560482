/*
 * Wraps the Facebook SDK behind IViral as a MonoBehaviour, with blocking methods that a caller
 * waits on until the SDK replies. Each public operation first waits for mInitialized, which
 * OnInitComplete sets after FB.Init in Start. It then queues the SDK call with
 * TaskManager.RunOnMainThread and polls an AutoResetEvent every WaitInterval milliseconds until
 * the SDK callback sets it. If mAlive turns false during either wait, the method returns its
 * failure value. Graph results fill mMe, mProfiles and mFriends, which Friends and GetProfile
 * read; mProfiles is the lock for both collections.
 */
namespace CyvoVia.Gourmania.Model
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Collections.Generic;
	using System.Collections.Specialized;

	using UnityEngine;
	using Facebook.Unity;
	using Facebook.MiniJSON;

	using CyvoVia.Core;
	using CyvoVia.Core.Serialization;
	using CyvoVia.Gourmania.Model.Viral;
	using CyvoVia.Gourmania.View;

	internal sealed class FacebookViral : MonoBehaviour, IViral
	{
		/// <summary>
		/// Holds one user's data parsed from Graph API dictionaries; the Id is fixed by the first
		/// Update until Clear resets it.
		/// </summary>
		private sealed class FacebookProfile : IProfile
		{
			internal FacebookProfile()
			{
				// Starts from the same defaults a logout restores, so Name reads "Player" before
				// any data arrives.
				this.Clear();
			}

			// IProfile

			public string Id { get; private set; }

			public string FirstName { get; private set; }

			public string LastName { get; private set; }

			public string Name { get; private set; }

			public string Picture { get; private set; }

			public ProfileGender Gender { get; internal set; }

			/// <summary>
			/// Merges one Graph user object into this profile; the first query in InfoUpdate and
			/// the second each pass only part of the fields.
			/// </summary>
			internal void Update(IDictionary<string,object> pData) 
			{
				// An empty Id means the profile is new or cleared, so it adopts the incoming id
				// and builds the picture URL from it once.
				if (string.IsNullOrEmpty(this.Id)) 
				{
					this.Id = pData.ToString("id");
					this.Picture = GetPicture(this.Id);
				} 
				else if (this.Id != pData.ToString("id"))
					throw new Exception("Update other profile");

				this.FirstName = pData.ToString("first_name");
				this.LastName = pData.ToString("last_name");
				this.Name = pData.ToString("name");							

				// Gender is only taken while still Unknown, so the gender from InfoUpdate's first
				// query stays even though later updates lack that field; any value other than
				// "male" or "female" leaves it Unknown.
				if (this.Gender == ProfileGender.Unknown) 
				{
					switch (pData.ToString("gender")) 
					{
						case "male":
							this.Gender = ProfileGender.Male;
							break;
						case "female":
							this.Gender = ProfileGender.Female;
							break;
					}
				}
			}

			/// <summary>
			/// Resets to the placeholder state; Logout calls this on the main thread before
			/// FB.LogOut.
			/// </summary>
			internal void Clear()
			{
				this.Id = string.Empty;
				this.Name = "Player";
				this.FirstName = "Player";
				this.LastName = string.Empty;
				this.Picture = null;
				this.Gender = ProfileGender.Unknown;
			}

			public override string ToString()
			{
				return string.Format("[Id={0}, Name={1}]",Id, Name);
			}
		}

		// Constants

		internal const string LogTag = "Facebook";

		/// <summary>
		/// Poll period in milliseconds for every wait loop, which bounds how long a destroyed
		/// component keeps a caller blocked.
		/// </summary>
		private const int WaitInterval = 100;
		/// <summary>
		/// Upper limit on friends asked for in each InfoUpdate query.
		/// </summary>
		private const int FriendsLimit = 1000;
		/// <summary>
		/// Width and height in pixels used by the one-argument GetPicture.
		/// </summary>
		private const int PictureSize = 128;

		/// <summary>
		/// Manual reset, so once FB.Init completes every later wait passes at once.
		/// </summary>
		private readonly EventWaitHandle mInitialized = new ManualResetEvent(false);
		private readonly FacebookProfile mMe = new FacebookProfile();
		/// <summary>
		/// Profiles keyed by user id, holding friends and the placeholders made by GetProfile; also
		/// the lock object for mFriends.
		/// </summary>
		private readonly IDictionary<string,IProfile> mProfiles = new Dictionary<string, IProfile>();
		/// <summary>
		/// Ids of friends in the order they were first seen; UpdateFriends adds each id only once.
		/// </summary>
		private readonly IList<string> mFriends = new List<string>();

		/// <summary>
		/// Open Graph namespace put in front of the action name in the query that OpenGraph posts.
		/// </summary>
		[SerializeField]
		private string Namespace;
		/// <summary>
		/// Prefix that Feed joins with the picture name and ".png" to build the shared image URL.
		/// </summary>
		[SerializeField]
		private string BaseIconPath;
		/// <summary>
		/// Base URL of the object page that OpenGraph adds its parameter string to.
		/// </summary>
		[SerializeField]
		private string OpenGraphPath;

		/// <summary>
		/// Locale read by InfoUpdate's first query and passed to later queries and Open Graph
		/// posts; empty until then.
		/// </summary>
		private string mLocale = string.Empty;
		/// <summary>
		/// Set in Awake and cleared in OnDestroy or OnApplicationQuit; every wait loop checks it so
		/// that a blocked call can end.
		/// </summary>
		private bool mAlive;	

		// IViral

		#region implemented abstract members of Viral

		public event System.Action Logged; 

		/// <summary>
		/// Both Id and Key read the current access token and are null while no token exists.
		/// </summary>
		public string Id
		{
			get { return AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.UserId : null; }
		}
		public string Key
		{
			get { return AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : null; }
		}
		public IProfile Me 
		{
			get { return mMe; }
		}
		public IDictionary<string,IProfile> Friends 
		{
			// Builds a new snapshot on each access. Every id in mFriends has a matching entry in
			// mProfiles, because UpdateFriends adds both. mProfiles locks both lists, which the
			// profile loading fills on a worker.
			get { lock (mProfiles) return mFriends.ToDictionary(i => i, i => mProfiles[i]); }
		}
		public bool IsLogged 
		{
			get { return FB.IsLoggedIn; }
		}

		/// <summary>
		/// Logs in with read permissions and blocks until the SDK replies. It returns false at once
		/// if the component is not alive, and true if already logged in.
		/// </summary>
		public bool Login()
		{
			Log.Debug(LogTag, "Login");
			if (!mAlive)
				return false;
			if (FB.IsLoggedIn)
				return true;
			// Login needs FB.Init to be finished; this loop waits for OnInitComplete.
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return false;

			AutoResetEvent lQuery = new AutoResetEvent(false);
			string lError = null;
			// SDK calls are made on the main thread, while this method keeps waiting on its own
			// thread.
			TaskManager.RunOnMainThread(() => 
				{
				Analytics lAnalytics = FindObjectOfType(typeof(Analytics)) as Analytics;
				if (lAnalytics!=null)
					lAnalytics.LogViralEvent("FBConnect_Click");
				string[] lPermissions = { "public_profile", "user_friends"};

					FB.LogInWithReadPermissions(lPermissions, delegate(ILoginResult pResult) 
					{
						Log.Info(LogTag, "Logined");							
						try 
						{
							lError = pResult.Error;
						}
						finally 
						{
							// Set in finally so that the waiting thread is released even if
							// reading the result throws.
							lQuery.Set();
							if (FB.IsLoggedIn && lAnalytics!=null)
								lAnalytics.LogViralEvent("FBConnect_Success");
						}
					});
				});
			// Leaves the wait with false if the component is destroyed before the callback.
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return false;
			if (lError != null)
				throw new Exception(lError);

			// Profile and friend data load in the background, so Login returns without waiting for
			// the Graph queries.
			if (FB.IsLoggedIn)
				Utils.RunAsync(() =>
					{
					// Locking Me stops two background refreshes from running InfoUpdate at the
					// same time.
					lock(Me)
						InfoUpdate();
					});
			// Raised after every completed attempt, so listeners also hear about a cancelled login
			// and should check IsLogged.
			if (Logged!=null)
				Logged();
			return FB.IsLoggedIn;
		}

		/// <summary>
		/// Clears local profile data and logs out of the SDK, then raises Logged; Api also calls it
		/// when the token is rejected.
		/// </summary>
		public void Logout() 
		{
			Log.Debug(LogTag, "Logout");
			if (!mAlive)
				return;
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return;

			AutoResetEvent lQuery = new AutoResetEvent(false);
			TaskManager.RunOnMainThread(() => 
				{
					// Local data is cleared before FB.LogOut, so no one sees a logged-out state
					// that still has old friends.
					mMe.Clear();
					lock (mProfiles)
					{
						mProfiles.Clear();
						mFriends.Clear();
					}
					FB.LogOut();
					lQuery.Set();
				});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return;
			if (Logged!=null)
				Logged();
		}

		/// <summary>
		/// Refreshes the player and friends with two Graph queries that block the calling thread,
		/// so it runs in the background after Login.
		/// </summary>
		public void InfoUpdate() 
		{
			if (!mAlive)
				return;
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return;
			if (!FB.IsLoggedIn)
				return;
			
			// The first query gets the locale and gender, which the second query needs or which
			// must be read before names arrive.
			var lResult = Api(string.Format("/me?fields=locale,gender,friends.limit({0}).fields(gender)", FriendsLimit), HttpMethod.GET);
			var lMe = lResult as IDictionary<string,object>;
			if (lMe != null) 
			{
				// The locale stored here is added to the second query, so names come back in the
				// user's language.
				mLocale = lMe.ToString("locale");
				this.mMe.Update(lMe);

				var lFriends = lMe.ToDictionary("friends");
				if (lFriends != null)
					this.UpdateFriends(lFriends);
				else
					Debug.LogWarning("Friends unavailable");								
			}
			// Formatted with FriendsLimit 1000 and locale "en_US", the query is
			// "/me?fields=id,name,first_name,last_name,friends.limit(1000).fields(id,name,first_name,last_name)&locale=en_US".
			lResult = Api(string.Format("/me?fields={0},friends.limit({1}).fields({0})&locale={2}", 
				"id,name,first_name,last_name", FriendsLimit, mLocale), HttpMethod.GET);
			lMe = lResult as IDictionary<string,object>;
			if (lMe != null) 
			{
				this.mMe.Update(lMe);
				var lFriends = lMe.ToDictionary("friends");
				if (lFriends != null)
					this.UpdateFriends(lFriends);
				else
					Debug.LogWarning("Friends unavailable");
			}
		}

		/// <summary>
		/// Sends an app request to the given friend ids. It returns true only when the response
		/// holds a non-empty "request" id, and throws on an SDK error.
		/// </summary>
		public bool Request(string pMessage, params string[] pFriends) 
		{
			if (!mAlive)
				return false;
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return false;
			if (!FB.IsLoggedIn)
				return false;
			AutoResetEvent lQuery = new AutoResetEvent(false);
			object lObject = null;
			string lError = null;			

			TaskManager.RunOnMainThread(() => 
				{
				// With no network the dialog is skipped, and the error is reported through the
				// same path as an SDK error.
				if (Application.internetReachability != NetworkReachability.NotReachable) 
				{
					FB.AppRequest(pMessage, 
						to: pFriends,
						callback: delegate(IAppRequestResult pResult) 
						{
							Log.Info(LogTag, "Send: " + pResult.RawResult);							
							try 
							{
								lError = pResult.Error;
								lObject = pResult.ResultDictionary;
							}
							finally 
							{
								lQuery.Set();
							}
						});
					}
				else 
				{
					lError = "Internet not reachable";
					lQuery.Set();
				}});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return false;
			if (lError != null)
				throw new Exception(lError);

			var lData = lObject as IDictionary<string,object>;
			if (lData != null)
				return !string.IsNullOrEmpty(lData.ToString("request") );
			return false;
		}

		/// <summary>
		/// Shares a link through Feed and counts it a success only when the response has a
		/// non-empty "post_id".
		/// </summary>
		public bool Publish(string pTitle, string pMessage, string pPicture)
		{
			if (!mAlive)
				return false;
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return false;
			if (!FB.IsLoggedIn)
				return false;

			var lData = Feed(pTitle, pMessage, pPicture) as IDictionary<string,object>;
			if (lData != null)
				return !string.IsNullOrEmpty(lData.ToString("post_id") );
			return false;
		}

		/// <summary>
		/// Opens the invite dialog and returns how many recipients the response lists under "to",
		/// or 0 on any early exit.
		/// </summary>
		public int Invite(string pMessage)
		{
			if (!mAlive)
				return 0;
			while (!mInitialized.WaitOne(WaitInterval))
				if (!mAlive)
					return 0;
			if (!FB.IsLoggedIn)
				return 0;
			AutoResetEvent lQuery = new AutoResetEvent(false);
			object lObject = null;
			string lError = null;			

			TaskManager.RunOnMainThread(() => 
				{
					List<object> lFilters = new List<object>();

					// "app_non_users" limits the choice to friends who do not use the app yet.
					lFilters.Add("app_non_users");
					if (Application.internetReachability != NetworkReachability.NotReachable) 
					{
						FB.AppRequest(	pMessage, 
										filters: lFilters,
										callback: delegate(IAppRequestResult pResult) 
										{
											Log.Info(LogTag, "Invite: " + pResult.RawResult);							
											try 
											{
												lError = pResult.Error;
												lObject = pResult.ResultDictionary;
											}
											finally 
											{
												lQuery.Set();
											}
										});
					}
					else 
						{
							lError = "Internet not reachable";
							lQuery.Set();
						}
				});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return 0;
			if (lError != null)
				throw new Exception(lError);

			var lData = lObject as IDictionary<string,object>;
			if (lData != null) 
			{
				var lInvitations = lData.ToList("to");
				return lInvitations != null ? lInvitations.Count : 0;
			}
			return 0;				
		}

		/// <summary>
		/// Posts a "beat" story about a friend; the description gets the score gap, so 1500 against
		/// 1200 passes 300.
		/// </summary>
		public void PublishBeatFriend(IProfile pFriend, int pLevel, int pMyScore, int pFriendScore) 
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "beat";
			string lObject = "person";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", 1));
			lParameters.Add("title", pFriend.Name);
			lParameters.Add("descr", ViewUtils.TranslateFormat("beat_body", ViewUtils.TranslatePlural("point", pMyScore), pLevel, pMyScore - pFriendScore));
			lParameters.Add("image", pFriend.Picture);
			lParameters.Add("redirect_url", GetProfileUrl(pFriend.Id));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishPassFriend(IProfile pFriend, int pLevel) 
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "passed";
			string lObject = "person";
			var lParameters = new NameValueCollection();
			// The id is the level after pLevel; level 4 gives id "5" and a "pass_body" text built
			// with 5.
			lParameters.Add("id", string.Format("{0}", pLevel + 1));
			lParameters.Add("title", pFriend.Name);
			lParameters.Add("descr", ViewUtils.TranslateFormat("pass_body", pLevel + 1));
			lParameters.Add("image", pFriend.Picture);
			lParameters.Add("redirect_url", GetProfileUrl(pFriend.Id));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishLevelComplete(int pLevel)
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "complete";
			string lObject = "level";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", pLevel));
			lParameters.Add("title", ViewUtils.TranslateFormat("og_level_title", pLevel));
			lParameters.Add("descr", ViewUtils.TranslateFormat(string.Format("level_complete_title_{0}", ViewUtils.GetGenderString(this.Me.Gender)), pLevel));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishEpisodeComplete(int pEpisode)
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "complete";
			string lObject = "episode";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", pEpisode));
			lParameters.Add("episodeId", string.Format("{0}", pEpisode));
			lParameters.Add("title", ViewUtils.Translate("episode_finish"));
			lParameters.Add("descr", ViewUtils.Translate("og_episode_open"));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishDailyAward(int pDay) 
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "get";
			string lObject = "daily";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", 1));
			lParameters.Add("title", ViewUtils.Translate("og_daily_bonus_title"));
			lParameters.Add("descr", ViewUtils.Translate("og_daily_bonus_desc"));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishNewCollection(int pLevel, int pStars) 
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "open";
			string lObject = "recipe";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", pLevel));
			lParameters.Add("title", ViewUtils.Translate(string.Format("og_new_recipe_title_{0}", pStars)));
			lParameters.Add("descr", ViewUtils.TranslateFormat("og_new_recipe_desc", string.Empty, ViewUtils.Translate("game_name_fb")));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishNewRecord(int pLevel, int pScore) 
		{
			if (!FB.IsLoggedIn)
				return;
			string lAction = "get";
			string lObject = "record";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", pLevel + 1));
			lParameters.Add("title", ViewUtils.TranslateFormat("og_new_record_title", pLevel));
			lParameters.Add("descr", ViewUtils.TranslateFormat("og_new_record_desc", pScore, pLevel));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}

		public void PublishOpenBoost(int pBoost)
		{
			if (!FB.IsLoggedIn)
				return;		
			// Picks which of the numbered title and description text variants to use.
			int lText = Utils.Random.Next(1, 3);
			string lBooster = ViewUtils.Translate(string.Format("item_{0}", pBoost));
			string lAction = "open";
			string lObject = "booster";
			var lParameters = new NameValueCollection();
			lParameters.Add("id", string.Format("{0}", pBoost));
			lParameters.Add("title", ViewUtils.TranslateFormat(string.Format("og_new_booster_title_{0}", lText), lBooster));
			lParameters.Add("descr", ViewUtils.TranslateFormat(string.Format("og_new_booster_desc_{0}", lText), string.Empty, ViewUtils.Translate("game_name_fb")));
			this.OpenGraph(lAction, lObject, null, lParameters);
		}
		#endregion

		/// <summary>
		/// Square picture URL at PictureSize for a user id.
		/// </summary>
		public static string GetPicture(string pId) 
		{
			return GetPicture(pId, PictureSize, PictureSize, "square");
		}

		public static string GetPicture(string pId, int? pWidth, int? pHeight, string pType = null) 
		{
			var lUrl = string.Format("http://graph.facebook.com/{0}/picture", pId);
			// For "42" with 128, 128 and "square", the query is
			// "&width=128&height=128&type=square", giving
			// ".../42/picture?g&width=128&height=128&type=square"; with no options the bare URL is
			// returned.
			var lParameters = (pWidth.HasValue ? "&width=" + pWidth : string.Empty) +
				(pHeight.HasValue ? "&height=" + pHeight : string.Empty) +
				(pType != null ? "&type=" + pType : string.Empty);
			if (!string.IsNullOrEmpty(lParameters))
				lUrl += "?g" + lParameters;
			return lUrl;				
		}
	
		private string GetProfileUrl(string pId) 
		{
			return string.Format("https://facebook.com/{0}", pId);
		}

		/// <summary>
		/// Merges the "data" list of a friends object into mProfiles and mFriends while holding the
		/// mProfiles lock, and skips entries that are not dictionaries.
		/// </summary>
		private void UpdateFriends(IDictionary<string,object> pData)
		{
			var lFriends = pData.ToList("data");
			if (lFriends != null)
			lock (this.mProfiles)
			foreach (var friend in lFriends) 
			{
				var lFriend = friend as IDictionary<string,object>;
				if (lFriend != null) 
				{
					string lId = lFriend.ToString("id");

					IProfile lProfile;
					if (!this.mProfiles.TryGetValue(lId, out lProfile)) 
					{
						lProfile = new FacebookProfile();
						this.mProfiles.Add(lId, lProfile);
					}
					// Friends missing from a later response stay listed, since only Logout clears
					// mFriends.
					if (!this.mFriends.Contains(lId))
						this.mFriends.Add(lId);
					
					((FacebookProfile)lProfile).Update(lFriend);
				}
			}
		}

		/// <summary>
		/// Returns the cached profile for an id, or adds a placeholder with "?" names; empty or
		/// null ids give null.
		/// </summary>
		public IProfile GetProfile(string pId) 
		{
			if (string.IsNullOrEmpty(pId))
				return null;
			lock (this.mProfiles)
			{
				IProfile lProfile = null;
				if (this.mProfiles.TryGetValue(pId, out lProfile))
					return lProfile;

				var lFriend = new FacebookProfile();
				this.mProfiles.Add(pId, lFriend);
				// The placeholder has the real id, so a later UpdateFriends with that id updates
				// the same object rather than throwing. It is never added to mFriends, though, so
				// it does not show in Friends.
				lFriend.Update(new Dictionary<string,object> { { "id", pId }, 
								{ "first_name", "?" }, { "last_name", "?" }, { "name", "?" }});
				return lFriend;
			}
		}

		// Unity

		private void Start()
		{
			// Init is asynchronous; OnInitComplete releases all callers waiting on mInitialized.
			FB.Init(this.OnInitComplete, this.OnHideUnity);
		}

		private void Awake()
		{
			mAlive = true;
		}

		private void OnDestroy()
		{
			mAlive = false;
		}

		private void OnApplicationQuit()
		{
			mAlive = false;
		}

		private void OnInitComplete()
		{
			mInitialized.Set();
		}

		private void OnHideUnity(bool isUnityShown)
		{
			// Pauses game time while an SDK dialog hides Unity and resumes it when Unity is shown
			// again.
			Time.timeScale = isUnityShown ? 1 : 0;
		}

		/// <summary>
		/// Asks for publish_actions if the token lacks it, blocking like the other calls; it throws
		/// on an error, and that stops the post in OpenGraph.
		/// </summary>
		private void CheckPublishPermissions()
		{
			if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
				return;
			AutoResetEvent lQuery = new AutoResetEvent(false);
			string lError = null;			
			TaskManager.RunOnMainThread(() => 
				{
					string[] lPermissions = { "publish_actions" };
					if (Application.internetReachability != NetworkReachability.NotReachable) 
					{
						FB.LogInWithPublishPermissions(lPermissions, delegate(ILoginResult pResult) 
						{
							Log.Info(LogTag, "PublishPermissions");
							try {
								lError = pResult.Error;
							}
							finally {
								lQuery.Set();
							}
						});
					}
					else {
						lError = "Internet not reachable";
						lQuery.Set();
					}
				});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return;
			if (lError != null)
				throw new Exception(lError);
		}

		/// <summary>
		/// Runs one Graph API request and blocks until the result dictionary arrives. It returns
		/// null when logged out or after a token error, and throws on other errors.
		/// </summary>
		private object Api(string pQuery, HttpMethod pMethod, Dictionary<string,string> pData = null)
		{
			if (!FB.IsLoggedIn)
				return null;
			AutoResetEvent lQuery = new AutoResetEvent(false);
			IDictionary<string,object> lObject = null;
			string lError = null;
			TaskManager.RunOnMainThread(() =>
				{
					if (Application.internetReachability != NetworkReachability.NotReachable) 
					{
						FB.API(pQuery, pMethod, 
							delegate(IGraphResult pResult) 
							{
								Log.Info(LogTag, "Api Query:" + pQuery + " " + pMethod + "\nResult: " + pResult.RawResult);							
								try {
									lError = pResult.Error;
									lObject = pResult.ResultDictionary;
								}
								finally {
									lQuery.Set();
								}
							}, pData);
					}
					else {
						lError = "Internet not reachable";
						lQuery.Set();
					}
				});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return null;

			// An OAuthException means the token is no longer valid, so the session is ended and
			// null is returned instead of an exception.
			var lAuthException = lObject.ToDictionary("error");
			if (lAuthException!=null) 
			{
				var lType = lAuthException.ToString("type");
				if (lType == "OAuthException") 
				{
					this.Logout();
					return null;
				}
			}
			if (lError != null)
				throw new Exception(lError);
			return lObject;
		}

		/// <summary>
		/// Opens the share dialog with an image at BaseIconPath plus pPicture plus ".png", and
		/// returns the result dictionary.
		/// </summary>
		private object Feed(string pTitle, string pMessage, string pPicture) 
		{
			if (!FB.IsLoggedIn)
				return null;
			AutoResetEvent lQuery = new AutoResetEvent(false);
			object lObject = null;
			string lError = null;

			TaskManager.RunOnMainThread(() => 
				{
					if (Application.internetReachability != NetworkReachability.NotReachable) 
					{
						FB.ShareLink(null, pTitle, pMessage, new Uri(this.BaseIconPath + pPicture + ".png"), delegate(IShareResult pResult) 
						{
							Log.Info(LogTag, "Feed:" + pTitle + "\nResult: " + pResult.RawResult);							
							try 
							{
								lError = pResult.Error;
								lObject = pResult.ResultDictionary;
							}
							finally 
							{
								lQuery.Set();
							}
						});
					}
					else 
					{
						lError = "Internet not reachable";
						lQuery.Set();
					}
				});
			while (!lQuery.WaitOne(WaitInterval))
				if (!mAlive)
					return null;
			if (lError != null)
				throw new Exception(lError);
			return lObject;			
		}

		/// <summary>
		/// Builds an Open Graph action post and sends it in the background, so callers never wait
		/// and any error stays on the worker.
		/// </summary>
		private void OpenGraph(string pAction, string pObject, string pMessage, NameValueCollection pParameters) 
		{
			if (!FB.IsLoggedIn)
				return;
			pParameters["obj"] = pObject;
			pParameters["action"] =	pAction;
		
			// With Namespace "gourmania" and action "complete" the query is
			// "/me/gourmania:complete"; the object field points to OpenGraphPath with pParameters
			// as its query string.
			string lQuery = string.Format("/me/{0}:{1}", Namespace, pAction);
			Dictionary<string,string> lData = new Dictionary<string, string>()
			{ 
				{ "locale", mLocale },
				{ pObject, string.Format("{0}?{1}", this.OpenGraphPath, Utils.GetParametersString(pParameters)) },
				{ "fb:explicitly_shared", "true"}
			};
			if (!string.IsNullOrEmpty(pMessage))
				lData["message"] = pMessage;
	
			// Publish permission is checked first, so the POST is sent only after the permission
			// request succeeds or was not needed.
			Utils.RunAsync(() => 
				{
					this.CheckPublishPermissions();
					this.Api(lQuery, HttpMethod.POST, lData);
				});
		}
	}
}
