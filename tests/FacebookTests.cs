/*
 * Checks the Facebook viral service through FB's recorded calls: login and logout, profile and
 * friend loading, requests, invites, shares and Open Graph stories. LogIn starts a game, counts
 * Logged events in the static mLogged, and waits until the profile and three friends arrive, since
 * they load after Login returns. Blocking calls go through Engine.Run. A missing connection is set
 * through Application.internetReachability and a Graph error through FB.GraphError.
 */
using System;
using System.Linq;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Viral;
using Facebook.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FacebookTests
    {
        /// <summary>
        /// LogIn resets this to 0, so each test counts only its own Logged events.
        /// </summary>
        private static int mLogged;

        private static IViral LogIn()
        {
            IViral lViral = Engine.StartGame().Service<FacebookViral>();
            mLogged = 0;
            lViral.Logged += () => mLogged++;
            Assert.True(Engine.Run(lViral.Login));
            Engine.RunUntil(() => lViral.Me.Name == "Robin Gray" && lViral.Friends.Count == 3);
            return lViral;
        }

        [Fact]
        public void LoginLoadsTheProfileAndLogoutClearsIt()
        {
            IViral lViral = LogIn();

            Assert.True(lViral.IsLogged);
            // Logged fires once on login and again on logout, so the count goes from 1 to 2.
            Assert.Equal(1, mLogged);
            Assert.Equal("100001", lViral.Id);
            Assert.True(FlurryAgent.Calls.Has("FBConnect_Click {Last_Level=1}"));
            Assert.True(FlurryAgent.Calls.Has("FBConnect_Success {Last_Level=1}"));

            Engine.Run(lViral.Logout);

            Assert.False(lViral.IsLogged);
            Assert.Equal(2, mLogged);
            // After logout the profile falls back to the default name and the friends list is
            // emptied.
            Assert.Equal("Player", lViral.Me.Name);
            Assert.Empty(lViral.Friends);
        }

        [Fact]
        public void ProfileAndFriendsComeFromTheAccount()
        {
            IViral lViral = LogIn();

            Assert.Equal(ProfileGender.Female, lViral.Me.Gender);
            Assert.Equal("Gray", lViral.Me.LastName);
            Assert.Equal("http://graph.facebook.com/100001/picture?g&width=128&height=128&type=square", lViral.Me.Picture);
            Assert.Equal(new[] { "Sam Hill", "Jo Brook", "Alex Stone" }, lViral.Friends.Values.Select(i => i.Name));
            Assert.Equal(ProfileGender.Male, lViral.Friends["100002"].Gender);
            // GetProfile returns the same friend object for a known id, a profile named ? for an
            // unknown id, and null for an empty id.
            Assert.Same(lViral.Friends["100003"], lViral.GetProfile("100003"));
            Assert.Equal("?", lViral.GetProfile("999").Name);
            Assert.Null(lViral.GetProfile(""));
            // With a null third argument, only the width goes into the picture address.
            Assert.Equal("http://graph.facebook.com/7/picture?g&width=50", FacebookViral.GetPicture("7", 50, null));

            // A Graph error during InfoUpdate logs the player out and resets the profile.
            FB.GraphError = "Session expired";
            Engine.Run(lViral.InfoUpdate);
            Assert.False(lViral.IsLogged);
            Assert.Equal("Player", lViral.Me.Name);
        }

        [Fact]
        public void RequestsInvitesAndShares()
        {
            IViral lViral = LogIn();

            Assert.True(Engine.Run(() => lViral.Request("Send a life", "100002", "100003")));
            Assert.True(FB.Calls.Has("app request \"Send a life\" to 100002,100003"));
            // Invite returns a count, 2 while logged in and 0 after logout.
            Assert.Equal(2, Engine.Run(() => lViral.Invite("Come and play")));
            Assert.True(Engine.Run(() => lViral.Publish("Title", "Message", "star")));
            Assert.True(FB.Calls.Has("share \"Title\" \"Message\" https://example.com/icons/star.png"));

            // Without a connection, Invite and InfoUpdate both throw the same message.
            Application.internetReachability = NetworkReachability.NotReachable;
            Exception lError = Assert.Throws<Exception>(() => Engine.Run(() => lViral.Invite("Come and play")));
            Assert.Equal("Internet not reachable", lError.Message);
            lError = Assert.Throws<Exception>(() => Engine.Run(lViral.InfoUpdate));
            Assert.Equal("Internet not reachable", lError.Message);

            // Once logged out, each call fails quietly with false or 0 instead of throwing.
            Engine.Run(lViral.Logout);
            Assert.False(Engine.Run(() => lViral.Request("Send a life")));
            Assert.Equal(0, Engine.Run(() => lViral.Invite("Come and play")));
            Assert.False(Engine.Run(() => lViral.Publish("Title", "Message", "star")));
        }

        [Fact]
        public void StoriesAskForPermissionOnceAndPostTheirText()
        {
            IViral lViral = LogIn();

            // Stories are posted on later frames, so each one is awaited by counting POST lines.
            lViral.PublishLevelComplete(4);
            Engine.RunUntil(() => FB.Calls.Count(i => i.StartsWith("POST")) == 1);
            lViral.PublishBeatFriend(lViral.Friends["100002"], 3, 1500, 1200);
            Engine.RunUntil(() => FB.Calls.Count(i => i.StartsWith("POST")) == 2);

            // Two stories lead to a single publish-permission login, so the permission is asked
            // for only once.
            Assert.Single(FB.Calls, "login publish publish_actions");
            Assert.Contains("POST /me/game_namespace:complete {locale=en_US, level=https://example.com/og/object?id=4&title=Level%204"
                + "&descr=She%20completed%20level%204%21&obj=level&action=complete, fb:explicitly_shared=true}", FB.Calls);
            // For the beat story, 1500 points against 1200 gives 300 more in the text, and the
            // friend's picture and page addresses are URL-encoded.
            Assert.Contains("POST /me/game_namespace:beat {locale=en_US, person=https://example.com/og/object?id=1&title=Sam%20Hill"
                + "&descr=Scored%201500%20points%20on%20level%203%2C%20300%20more%20than%20a%20friend%21"
                + "&image=http%3A%2F%2Fgraph.facebook.com%2F100002%2Fpicture%3Fg%26width%3D128%26height%3D128%26type%3Dsquare"
                + "&redirect_url=https%3A%2F%2Ffacebook.com%2F100002&obj=person&action=beat, fb:explicitly_shared=true}", FB.Calls);
        }
    }
}
