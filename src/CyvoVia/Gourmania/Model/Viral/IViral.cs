/*
 * Social service covering login state, the player's profile and friends, requests, invites and
 * story posts for levels, episodes, records, awards and boosts. Game holds it as Viral, and Logged
 * is its event for sign-in.
 */
using System;
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model.Viral
{
    public interface IViral
    {
        event Action Logged;

        string Id { get; }

        string Key { get; }

        IProfile Me { get; }

        IDictionary<string, IProfile> Friends { get; }

        bool IsLogged { get; }

        bool Login();

        void Logout();

        void InfoUpdate();

        /// <summary>
        /// With params, callers can name friends one by one or pass an array.
        /// </summary>
        bool Request(string pMessage, params string[] pFriends);

        bool Publish(string pTitle, string pMessage, string pPicture);

        int Invite(string pMessage);

        void PublishBeatFriend(IProfile pFriend, int pLevel, int pMyScore, int pFriendScore);

        void PublishPassFriend(IProfile pFriend, int pLevel);

        void PublishLevelComplete(int pLevel);

        void PublishEpisodeComplete(int pEpisode);

        void PublishDailyAward(int pDay);

        void PublishNewCollection(int pLevel, int pStars);

        void PublishNewRecord(int pLevel, int pScore);

        void PublishOpenBoost(int pBoost);

        IProfile GetProfile(string pId);
    }
}
