/*
 * Forwards game events to analytics services and triggers interstitial ads at chosen moments. Each
 * IAnalytics callback builds a string-keyed parameter dictionary, usually adding the current level
 * from UserData, and hands it to the nested Flurry wrapper, which logs on the main thread through
 * TaskManager; installs, game entries and purchases also go to the nested RenatusTracking wrapper.
 * Some callbacks schedule Advertising's static interstitial calls, gated by level number, paying
 * status or remaining lives. UserData must be assigned before any callback that reads it.
 */
using System;
using System.Collections.Generic;
using CyvoVia.Core;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static;
using CyvoVia.Gourmania.Model.Static.Bank;
using CyvoVia.Gourmania.Model.Static.Drops;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.Static.Levels;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Items;
using CyvoVia.Gourmania.Model.User.Levels;
using CyvoVia.Gourmania.Model.User.Requests;
using CyvoVia.Gourmania.View;
using CyvoVia.Gourmania.View.Game;
using CyvoVia.Gourmania.View.Level;
using UnityEngine;

namespace CyvoVia.Gourmania.Model
{    
    internal sealed class Analytics : MonoBehaviour, IAnalytics
    {
        #region fields

        /// <summary>
        /// Makes sure the Flurry session is ended only once: OnDestroy and OnApplicationQuit both
        /// check it and then clear it.
        /// </summary>
        private bool mAlive;        

        #endregion

        #region properties

        /// <summary>
        /// Assigned from outside; most callbacks dereference it without a null check, so it must be
        /// set before events arrive.
        /// </summary>
        public User.UserData UserData { get; set; }

        #endregion

        #region events

        private void Awake()
        {
            mAlive = true;
        }

        /// <summary>
        /// Tracks the install before the Flurry session starts.
        /// </summary>
        private void Start()
        {
            RenatusTracking.SendInstall();

            Flurry.Start();
        }

        /// <summary>
        /// Whichever of OnDestroy and OnApplicationQuit runs first ends the session, and the other
        /// then skips it.
        /// </summary>
        private void OnDestroy()
        {
            if (mAlive)
            {
                Flurry.Stop();

                mAlive = false;
            }
        }

        private void OnApplicationQuit()
        {
            if (mAlive)
            {
                FlurryAgent.OnEndSession();

                mAlive = false;
            }
        }

        /// <summary>
        /// Logs a named event tagged with the current level id.
        /// </summary>
        internal void LogViralEvent(string pEvent)
        {
            Flurry.Event(pEvent, new Dictionary<string, string> 
            { 
                { "Last_Level", UserData.Levels.Current.Id.ToString() }
            });
        }

        #endregion

        #region methods

        #region IAnalytics        

        /// <summary>
        /// Deferred to the main thread. The entry interstitial is skipped on level 1; for example,
        /// with Current.Id 1 only the game-enter event is sent.
        /// </summary>
        public void OnGameLoaded()
        {
            TaskManager.RunOnMainThread(() =>
            {
                RenatusTracking.SendGameEnter();

                if (UserData.Levels.Current.Id > 1)
                {
                    Advertising.EnterGame();
                }
            });
        }

        /// <summary>
        /// Boss levels log an extra choice event, including the help value, before the common
        /// Play_Level event.
        /// </summary>
        public void OnLevelStart(UserLevel pLevel, int pBossHelp)
        {
            if (pLevel.Level.Type == LevelType.BOSS)
            {
                Flurry.Event("Play_Boss_Choise", new Dictionary<string, string>
                {
                    { "Level_Id", pLevel.Id.ToString() },
                    { "Boss_Help", pBossHelp.ToString() }
                });
            }

            Flurry.Event("Play_Level", new Dictionary<string, string>
            {
                { "Level_Id", pLevel.Id.ToString() }
            });
        }

        /// <summary>
        /// On a win pStatistics must be non-null, because its fields are read directly; the loss
        /// path accepts null and then omits the score and remaining targets.
        /// </summary>
        public void OnLevelStop(UserLevel pLevel, PlayFieldStatistics pStatistics, bool pWin)
        {   
            Dictionary<string, string> parameters = null;            

            if(pWin)
            {
                parameters = new Dictionary<string, string>
                {
                    { "Level_Id", pLevel.Id.ToString() },
                    { "Score", pStatistics.Score.ToString() },
                    { "Stars", pStatistics.Stars.ToString() },
                    { "Moves_Left", pStatistics.MovesLeft.ToString() }                                                   
                };

                Flurry.Event("Level_Win", parameters);

                // The post-win interstitial requires a level above 1 and a non-paying user, and it
                // is scheduled with a 0.8f delay argument.
                if (UserData.Levels.Current.Id > 1 && !UserData.Resources.IsPaying)
                {
                    TaskManager.RunOnMainThread(() =>
                    {
                        Advertising.LevelComplete();
                    }, 0.8f);
                }
            }
            else
            {
                parameters = new Dictionary<string, string>
                {
                    { "Level_Id", pLevel.Id.ToString() }
                };                

                if (pStatistics != null)
                {
                    parameters["Score"] = pStatistics.Score.ToString();
                    parameters["Targets_Left"] = Utils.GetParametersString(pStatistics.CollectedLeft);
                }

                Flurry.Event("Level_Loose", parameters);

                // On a loss the interstitial is scheduled only when no statistics were supplied or
                // MovesRepair is 0; for example, MovesRepair 1 skips the ad.
                if(pStatistics == null || pStatistics.MovesRepair == 0)
                {
                    TaskManager.RunOnMainThread(() =>
                    {
                        Advertising.LevelFail();
                    }, 0.8f);
                }                
            }               
        }

        /// <summary>
        /// Logs the newly opened level as Id + 1, so completing level 7 logs 8, while the push tag
        /// records the completed id 7. Completing a boss level also triggers RateUs with the
        /// current level.
        /// </summary>
        public void OnLevelProgress(UserLevel pLevel)
        {
            Flurry.Event("Open_Level", new Dictionary<string, string>
            {
                { "Level_Id", (pLevel.Id + 1).ToString() },
                { "Install_Date", UserData.Resources.InstallTime.ToString() }
            });

            TaskManager.RunOnMainThread(() =>
            {
                OneSignal.SendTag("passed_level", pLevel.Id.ToString());
            });

            if(pLevel.Level.Type == LevelType.BOSS)
            {
                TaskManager.RunOnMainThread(() =>
                {
                    RateUs.Rate(UserData.Levels.Current.Id);
                });
            }            
        }
        
        /// <summary>
        /// Branch order matters: a purchase takes priority, then enough friend help (for example,
        /// Friends 3 with FriendsHelpCount 3 counts as friends), and otherwise time.
        /// Content_Lock_Complete is logged after any of the three.
        /// </summary>
        public void OnEpisodeOpen(UserEpisode pEpisode, bool pBuy)
        {   
            var parameters = new Dictionary<string, string>
                {
                    { "Episode_Id", pEpisode.Id.ToString() }
                };

            if (pBuy)
            {
                Flurry.Event("Content_Lock_Coins", parameters);
            }
            else if (pEpisode.Episode.Friends <= pEpisode.FriendsHelpCount)
            {
                Flurry.Event("Content_Lock_Friends", parameters);
            }
            else
            {
                Flurry.Event("Content_Lock_Time", parameters);
            }

            Flurry.Event("Content_Lock_Complete", parameters);                    
        }

        /// <summary>
        /// Only the listed item ids produce an event; all other purchases are ignored. Level_Id is
        /// added only when CurrentLevel is above 0.
        /// </summary>
        public void OnItemBuy(UserItem pItem, ItemPrice pPrice, int pCount)
        {
            Dictionary<string, string> parameters = null;

            switch (pItem.Id)
            {
                case 34:
                case 35:
                case 38:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                    parameters = new Dictionary<string, string>
                    {
                        { "Boost_Id", pItem.Id.ToString() }
                    };

                    int currentLevel = UserData.Resources.CurrentLevel;

                    if(currentLevel > 0)
                    {
                        parameters["Level_Id"] = currentLevel.ToString();
                    }

                    Flurry.Event("Buy_Booster_Success", parameters);
                break;
            }
        }

        /// <summary>
        /// Only item 12 is logged; other item uses produce no event.
        /// </summary>
        public void OnItemUse(UserItem pItem, int pCount)
        {            
            switch (pItem.Id)
            {
                case 12:
                    Flurry.Event("Lives_Refill", new Dictionary<string, string> 
                    { 
                        { "Last_Level", UserData.Levels.Current.Id.ToString() }
                    });
                break;
            }
        }

        public void OnTakeDailyBonus(int pDay, Drop pDrop)
        {            
            Flurry.Event("Bonus_Collect", new Dictionary<string, string>
            {
                { "Day", pDay.ToString() }
            });
        }        

        /// <summary>
        /// Price is included only when a price object is supplied.
        /// </summary>
        public void OnMovesRepair(UserLevel pLevel, Item pItem, ItemPrice pPrice)
        {                        
            var parameters = new Dictionary<string, string>
                {
                    { "Level_Id", pLevel.Id.ToString() },
                    { "Item_Id", pItem.Id.ToString() }                    
                };

            if(pPrice != null)
            {
                parameters["Price"] = pPrice.Count.ToString();
            }

            Flurry.Event("PlayOn", parameters);            
        }

        public void OnBoostUse(UserLevel pLevel, UserItem pItem)
        {            
            var parameters = new Dictionary<string, string>
            {
                { "Level_Id", pLevel.Id.ToString() },
                { "Boost_Id", pItem.Id.ToString() }
            };

            Flurry.Event("Boost_Use", parameters);
        }

        /// <summary>
        /// pData is cast according to pType; a null or mistyped value just omits the extra id.
        /// </summary>
        public void OnGiftAdvertising(GiftAdvertisingType pType, object pData)
        {
            var parameters = new Dictionary<string, string>
            {
                { "Ad_Type", pType.ToString() },
                { "Last_Level", UserData.Levels.Current.Id.ToString() }                
            };

            switch(pType)
            {
                case GiftAdvertisingType.Episode:
                    var episode = pData as UserEpisode;

                    if(episode != null)
                    {
                        parameters["Episode_Id"] = episode.Id.ToString();
                    }
                break;

                case GiftAdvertisingType.Boost:
                    var boost = pData as CyvoVia.Gourmania.Model.Static.Items.Item;

                    if(boost != null)
                    {
                        parameters["Boost_Id"] = boost.Id.ToString();
                    }
                break;
            }                        

            Flurry.Event("Show_Ads", parameters);
        }

        /// <summary>
        /// Only the Requested and Sent statuses log an event; other statuses and other request
        /// types log nothing. For episode requests, Episode_Id comes from Data.ToString().
        /// </summary>
        public void OnRequest(UserRequest pRequest, IList<string> pFriends)
        {            
            var parameters = new Dictionary<string, string>
            {
                { "Last_Level", UserData.Levels.Current.Id.ToString() },
                { "Friends_Count", pFriends.Count.ToString() }                
            };

            switch(pRequest.Type)
            {
                case UserRequestType.Life:
                    if (pRequest.Status == UserRequestStatus.Requested)
                    {
                        Flurry.Event("Ask_life", parameters);
                    }
                    else if (pRequest.Status == UserRequestStatus.Sent)
                    {                        
                        Flurry.Event("Ask_life_send", parameters);
                    }
                break;

                case UserRequestType.Episode:
                    parameters["Episode_Id"] = pRequest.Data.ToString();

                    if (pRequest.Status == UserRequestStatus.Requested)
                    {
                        Flurry.Event("Ask_unlock", parameters);
                    }
                    else if (pRequest.Status == UserRequestStatus.Sent)
                    {                        
                        Flurry.Event("Ask_unlock_send", parameters);
                    }
                break;
            }
        }

        /// <summary>
        /// Every payment is reported to RenatusTracking, but Flurry logs only coin products with
        /// ids 3 or 32.
        /// </summary>
        public void OnPay(BankProduct pProduct)
        {
            RenatusTracking.SendOrder(pProduct.Product);

            if (pProduct.Type == BankProductType.Coins)
            {
                switch (pProduct.Id)
                { 
                    case 3:
                        Flurry.Event("Coins_buy_Success", new Dictionary<string, string>
                        {
                            { "Coins_Count", pProduct.Count.ToString() },
                            { "Last_Level", UserData.Levels.Current.Id.ToString() },
                            { "Install_Date", UserData.Resources.InstallTime.ToString() }
                        });
                    break;

                    case 32:
                        Flurry.Event("InfinityLives_buy_Success", new Dictionary<string, string>
                        {
                            { "Last_Level", UserData.Levels.Current.Id.ToString() },
                            { "Install_Date", UserData.Resources.InstallTime.ToString() }
                        });
                    break;
                }
            }
        }

        /// <summary>
        /// The first matching interface wins, so a window implementing several of them is logged
        /// only under the earliest check.
        /// </summary>
        public void OnWindowOpen(IWindow pWindow)
        {
            if (pWindow is IDailyBonusWindow)
            {                
                Flurry.Event("Bonus_Window");
            }
            else if (pWindow is ILivesAddWindow)
            {
                if (UserData.Resources.Lives == 0)
                {                    
                    Flurry.Event("NoLifes", new Dictionary<string, string>
                    {
                        { "Last_Level", UserData.Levels.Current.Id.ToString() }
                    });
                }
            }
            else if (pWindow is IBoostAddWindow)
            {                
                var boostAdd = (IBoostAddWindow)pWindow;
                var parameters = new Dictionary<string, string>
                {
                    { "Boost_Id", boostAdd.Item.Id.ToString() }
                };

                int currentLevel = UserData.Resources.CurrentLevel;

                if (currentLevel > 0)
                {
                    parameters["Level_Id"] = currentLevel.ToString();
                }

                Flurry.Event("Buy_Booster_Click", parameters);
            }
            else if (pWindow is IBankWindow)
            {
                var bankWindow = (IBankWindow)pWindow;
                                                               
                Flurry.Event("Coins_bank_open", new Dictionary<string, string> 
                { 
                    { "Bank_Referrer", bankWindow.Referrer.ToString() },
                    { "Last_Level", UserData.Levels.Current.Id.ToString() }
                });
            }
            else if (pWindow is ILevelTargetsFailWindow)
            {                
                var preLoose = (ILevelTargetsFailWindow)pWindow;
                var parameters = new Dictionary<string, string>
                {
                    { "Level_Id", preLoose.Statistics.Level.Id.ToString() },
                    { "Targets_Left", Utils.GetParametersString(preLoose.Statistics.CollectedLeft) }
                };

                Flurry.Event("PreLoose", parameters);
            }                        
        }

        /// <summary>
        /// Deferred to the main thread; closing the lives window with 0 lives, or the bank as a
        /// non-paying user, triggers an interstitial.
        /// </summary>
        public void OnWindowClose(IWindow pWindow)
        {
            TaskManager.RunOnMainThread(() =>
            {
                if (pWindow is ILivesAddWindow)
                {
                    if (UserData.Resources.Lives == 0)
                    {
                        Advertising.NoLives();
                    }
                }
                else if (pWindow is IBankWindow)
                {
                    if (!UserData.Resources.IsPaying)
                    {
                        Advertising.BankClose();
                    }
                }
            });
        }

        #endregion

        #region private

        /// <summary>
        /// The nested class has the same name as the SDK class, so the calls inside use global:: to
        /// reach the SDK.
        /// </summary>
        private static class RenatusTracking
        {
            #region methods

            public static void SendInstall()
            {
                global::RenatusTracking.SendInstall();
            }

            public static void SendGameEnter()
            {
                TaskManager.RunOnMainThread(() =>
                {
                    global::RenatusTracking.SendEvent("enter_game", null);
                });
            }

            /// <summary>
            /// pProduct must appear in InAppProducts, whose positions line up with
            /// InAppProductsTier; the index found in the first list selects the tier from the
            /// second.
            /// </summary>
            public static void SendOrder(string pProduct)
            {
                TaskManager.RunOnMainThread(() =>
                {
                    var parameters = new Dictionary<string, string>
            {
                { "r", Billing.LastToken },
                { "p", pProduct }
            };

                    int index = global::AndroidNativeSettings.Instance.InAppProducts.IndexOf(pProduct);

                    parameters.Add("t", global::AndroidNativeSettings.Instance.InAppProductsTier[index].ToString());

                    global::RenatusTracking.SendEvent("order", parameters);
                });
            }

            #endregion
        }

        /// <summary>
        /// Wraps FlurryAgent so that events can be logged from any thread; each call is queued to
        /// the main thread.
        /// </summary>
        private static class Flurry
        {
            #region constants

            private const string FlurryApiKey = "YOUR_FLURRY_API_KEY";

            #endregion

            #region methods

            public static void Start()
            {                
                // The version name is set before the session starts, so it applies to that
                // session.
                global::FlurryAgent.SetVersionName(UnityEngine.Application.version);
                global::FlurryAgent.OnStartSession(FlurryApiKey);
            }

            public static void Stop()
            {
                global::FlurryAgent.OnEndSession();
            }

            public static void Event(string pId)
            {
                TaskManager.RunOnMainThread(() =>
                {
                    global::FlurryAgent.LogEvent(pId);
                });
            }

            /// <summary>
            /// The dictionary is captured by the closure rather than copied, so callers must not
            /// change it after this call, because the logging runs later.
            /// </summary>
            public static void Event(string pId, Dictionary<string, string> pParameters)
            {                
                TaskManager.RunOnMainThread(() =>
                {
                    global::FlurryAgent.LogEvent(pId, pParameters);
                });
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
