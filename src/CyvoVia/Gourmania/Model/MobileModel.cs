/*
 * Loads the game's catalogue, its strings and the player's saved progress into one UserData graph,
 * and writes that progress back. Load reads three JSON resources through DataStorage, plus the
 * player's file. Build then joins the catalogue's episodes, levels and items with the player's
 * finished levels, available items and friends' help. Save writes only those progress fields and
 * the resources. DocumentsPath, Language and DataStorage must be set before Load. Save reads
 * UserData without a check, so it has to follow a successful Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CyvoVia.Core;
using CyvoVia.Core.Serialization;
using CyvoVia.Gourmania.Model.Static;
using CyvoVia.Gourmania.Model.Static.Levels;
using CyvoVia.Gourmania.Model.Storage;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Items;
using CyvoVia.Gourmania.Model.User.Levels;
using Facebook.MiniJSON;

namespace CyvoVia.Gourmania.Model
{
    /// <summary>
    /// The catalogue (resource Data), the strings (Localization/&lt;Language&gt;) and the player's
    /// file User.json in DocumentsPath, all JSON.
    /// </summary>
    public sealed class MobileModel
    {
        private const string LogTag = "Model";
        private const string UserFile = "User.json";

        public bool IsTest { get; set; }

        public IDataStorage DataStorage { get; set; }

        public INetworkStorage NetworkStorage { get; set; }

        public string DocumentsPath { get; set; }

        /// <summary>
        /// Used as the resource name under Localization/; for example, "ru" loads Localization/ru.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// The player's language, English when it has no file.
        /// </summary>
        public IDictionary<string, object> Strings { get; private set; }

        /// <summary>
        /// Always Localization/en, or null when that resource is missing; Strings is then null too
        /// unless the player's language loads.
        /// </summary>
        public IDictionary<string, object> DefaultStrings { get; private set; }

        /// <summary>
        /// Null until loaded; Save writes it.
        /// </summary>
        public UserData UserData { get; private set; }

        /// <summary>
        /// Recomputed on each read, so a DocumentsPath changed after Load also changes where Save
        /// writes.
        /// </summary>
        private string UserPath
        {
            get { return Path.Combine(DocumentsPath, UserFile); }
        }

        /// <summary>
        /// Blocks until the main thread has loaded the resources, so call it off the main thread.
        /// A new player starts from the resource User, with the install time now, and is saved.
        /// </summary>
        public void Load()
        {
            IDictionary<string, object> lData = LoadResource("Data");
            DefaultStrings = LoadResource("Localization/en");
            Strings = LoadResource("Localization/" + Language) ?? DefaultStrings;

            // A player counts as new only when the file is absent. An existing file whose JSON is
            // not an object makes lUser null, and Load throws below.
            bool lNew = !File.Exists(UserPath);
            IDictionary<string, object> lUser = lNew ? LoadResource("User") : Json.Deserialize(File.ReadAllText(UserPath)) as IDictionary<string, object>;
            // Either gap stops Load before UserData is set, so UserData stays null and Game's Save
            // skips writing.
            if (lData == null || lUser == null) throw new Exception("Game data missing");
            // Only a new player gets a fresh install time in Unix seconds, replacing the
            // resource's value; a saved player keeps the time from the file.
            if (lNew) lUser["install_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            UserData = Build(lData, lUser);
            // Writes the file at once, so the next Load reads it instead of the User resource.
            if (lNew) Save();

            Log.Info(LogTag, "Loaded, language " + Language);
        }

        /// <summary>
        /// Writes only progress: finished level ids, available item ids, friends' help per episode
        /// and the four resources. The catalogue parts are rebuilt from Data on each Load.
        /// </summary>
        public void Save()
        {
            UserData lUser = UserData;
            // JSON object keys are strings, so friends_help is keyed by episode id as text. For
            // example, episode 3 with 2 helps saves {"3": 2}, and Build reads it back with
            // ToInt("3").
            Dictionary<string, object> lData = new Dictionary<string, object>
            {
                { "lives", lUser.Resources.Lives },
                { "paying", lUser.Resources.IsPaying },
                { "current_level", lUser.Resources.CurrentLevel },
                { "install_time", lUser.Resources.InstallTime },
                { "finished_levels", lUser.Levels.All.Values.Where(i => i.IsFinished).Select(i => i.Id).ToList() },
                { "items", lUser.Items.All.Values.Where(i => i.IsAvalible).Select(i => i.Id).ToList() },
                { "friends_help", lUser.Episodes.All.Values.ToDictionary(i => i.Id.ToString(), i => (object) i.FriendsHelpCount) },
            };

            // Creates the folder on the first save; does nothing when it already exists.
            Directory.CreateDirectory(DocumentsPath);
            // Replaces the whole file on each save.
            File.WriteAllText(UserPath, Json.Serialize(lData));
        }

        /// <summary>
        /// Passes no progress callback; null bytes or JSON that is not an object give null.
        /// </summary>
        private IDictionary<string, object> LoadResource(string pPath)
        {
            byte[] lBytes = DataStorage.Load(pPath, null);
            return lBytes != null ? Json.Deserialize(Encoding.UTF8.GetString(lBytes)) as IDictionary<string, object> : null;
        }

        private static UserData Build(IDictionary<string, object> pData, IDictionary<string, object> pUser)
        {
            // ToIds fails on a null list, so the player data must contain both finished_levels and
            // items.
            HashSet<int> lFinished = ToIds(pUser.ToList("finished_levels"));
            HashSet<int> lAvailable = ToIds(pUser.ToList("items"));
            // A missing friends_help gives null, and ToInt then gives 0 for every episode.
            IDictionary<string, object> lHelp = pUser.ToDictionary("friends_help");

            // paying and install_time are read directly and so must exist; paying is true only for
            // a JSON true.
            UserData lUser = new UserData
            {
                Resources = new UserResources
                {
                    IsPaying = true.Equals(pUser["paying"]),
                    InstallTime = Convert.ToInt64(pUser["install_time"]),
                    CurrentLevel = pUser.ToInt("current_level"),
                    Lives = pUser.ToInt("lives"),
                },
            };

            // Episodes and levels come from the catalogue alone. A finished id or a help entry
            // with no catalogue match is dropped, and the next Save leaves it out. Each episode
            // entry must be an object.
            foreach (IDictionary<string, object> lEpisodeData in pData.ToList("episodes"))
            {
                UserEpisode lEpisode = new UserEpisode
                {
                    Id = lEpisodeData.ToInt("id"),
                    Episode = new Episode { Friends = lEpisodeData.ToInt("friends") },
                };
                // Example: episode 3 reads friends_help["3"], and a missing entry gives 0.
                lEpisode.FriendsHelpCount = lHelp.ToInt(lEpisode.Id.ToString());
                lUser.Episodes.All[lEpisode.Id] = lEpisode;

                foreach (IDictionary<string, object> lLevelData in lEpisodeData.ToList("levels"))
                {
                    UserLevel lLevel = new UserLevel
                    {
                        Id = lLevelData.ToInt("id"),
                        Level = new Level { Type = (LevelType) Enum.Parse(typeof(LevelType), lLevelData.ToString("type")) },
                        Episode = lEpisode,
                    };
                    // Each level is listed per episode in catalogue order and indexed globally by
                    // id, and it points back to its episode.
                    lLevel.IsFinished = lFinished.Contains(lLevel.Id);
                    lEpisode.Levels.Add(lLevel);
                    lUser.Levels.All[lLevel.Id] = lLevel;
                }
            }

            // Every catalogue item gets an entry; the player's items list only sets its
            // availability.
            foreach (int lId in ToIds(pData.ToList("items")))
            {
                lUser.Items.All[lId] = new UserItem { Id = lId, IsAvalible = lAvailable.Contains(lId) };
            }

            return lUser;
        }

        private static HashSet<int> ToIds(IList<object> pList)
        {
            // JSON numbers arrive as long or double, and Convert.ToInt32 accepts both, rounding
            // doubles to even: 2.5 gives 2 and 3.5 gives 4. Duplicate ids collapse into one.
            return new HashSet<int>(pList.Select(i => Convert.ToInt32(i)));
        }
    }
}
