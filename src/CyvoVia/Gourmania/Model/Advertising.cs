/*
 * Shows interstitial and rewarded video ads through several ad SDKs, choosing among them by a
 * priority order fixed at each call site. Four provider wrappers are created once as static
 * instances and initialized in Start. ShowAd and ShowGift walk a provider list and use the first
 * provider that reports a ready ad, while HasGift asks whether any provider in the list has one. A
 * reward callback runs only when the provider confirms the view, and every reward delivered
 * through ShowGiftAdvertising increments a static counter that IsNeedGiftAdvertising uses to cap
 * non-episode gifts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyvoVia.Core;
using UnityEngine;
using UnityEngine.Advertisements;

namespace CyvoVia.Gourmania.Model
{
    internal sealed class Advertising : MonoBehaviour, IAdvertising
    {                
        #region constants

        private const string LogTag = "Advertising";

        #endregion        

        #region fields
        
        /// <summary>
        /// Counts rewards paid out through ShowGiftAdvertising. It is static, so all instances
        /// share it, and nothing in this class resets it, so the cap of 3 in IsNeedGiftAdvertising
        /// holds for as long as the type is loaded.
        /// </summary>
        private static int GiftCount = 0;

        #region ad

        /// <summary>
        /// Interstitial trigger points; each value is used by one of the static entry methods near
        /// the end of the class.
        /// </summary>
        private enum AdType
        {
            EnterGame,
            LevelComplete,
            LevelFail,
            NoLives,            
            BankClose,
        }

        /// <summary>
        /// Interstitial provider contract: callers check HasAd first so that an unready provider
        /// can be skipped in favour of the next one.
        /// </summary>
        private interface IAd
        {
            bool HasAd(AdType pType);
            void ShowAd(AdType pType);
        }

        /// <summary>
        /// Rewarded provider contract: ShowGift receives the reward callback, and the provider
        /// invokes it only when the view qualifies.
        /// </summary>
        private interface IGift
        {
            bool HasGift(GiftAdvertisingType pType);
            void ShowGift(GiftAdvertisingType pType, Action pReward);
        }

        /// <summary>
        /// Maps each AdType and GiftAdvertisingType to a named Chartboost location; a type that has
        /// no entry in these maps is reported as unavailable and is not shown.
        /// </summary>
        private class ChartBoostAd : IAd, IGift
        {                        
            private readonly IDictionary<AdType, ChartboostSDK.CBLocation> mInterstitials = new Dictionary<AdType, ChartboostSDK.CBLocation>();
            private readonly IDictionary<GiftAdvertisingType, ChartboostSDK.CBLocation> mRewardedVideos = new Dictionary<GiftAdvertisingType, ChartboostSDK.CBLocation>();
            /// <summary>
            /// A single pending reward slot: a second ShowGift call before the first video
            /// completes replaces the earlier callback.
            /// </summary>
            private Action mReward;
                        
            public ChartBoostAd()
            {                
                // Runs while the static field is initialized, so the handler is attached before
                // Initialize; it is never detached, which matches the static lifetime of the
                // instance.
                ChartboostSDK.Chartboost.didCompleteRewardedVideo += OnCompleteRewardedVideo;
            }

            public void Initialize()
            {
                mInterstitials[AdType.EnterGame] = ChartboostSDK.CBLocation.locationFromName("enter_game_ppa");
                mInterstitials[AdType.LevelComplete] = ChartboostSDK.CBLocation.locationFromName("level_completed_ppa");
                mInterstitials[AdType.LevelFail] = ChartboostSDK.CBLocation.locationFromName("level_failed_ppa");
                mInterstitials[AdType.NoLives] = ChartboostSDK.CBLocation.locationFromName("no_lives_ppa");
                mInterstitials[AdType.BankClose] = ChartboostSDK.CBLocation.locationFromName("bank_close_ppa");                                

                mRewardedVideos[GiftAdvertisingType.Bank] = ChartboostSDK.CBLocation.locationFromName("bank_ppa");
                mRewardedVideos[GiftAdvertisingType.Moves] = ChartboostSDK.CBLocation.locationFromName("out_of_moves_ppa");
                mRewardedVideos[GiftAdvertisingType.Lives] = ChartboostSDK.CBLocation.locationFromName("out_of_lives_ppa");                
                mRewardedVideos[GiftAdvertisingType.Episode] = ChartboostSDK.CBLocation.locationFromName("unlock_ppa");
                mRewardedVideos[GiftAdvertisingType.Boost] = ChartboostSDK.CBLocation.locationFromName("level_boosters_ppa");

                // Asks Chartboost to cache every mapped location up front, so that hasInterstitial
                // and hasRewardedVideo can report ready content later.
                foreach (var i in mInterstitials)
                {
                    ChartboostSDK.Chartboost.cacheInterstitial(i.Value);
                }

                foreach (var v in mRewardedVideos)
                {
                    ChartboostSDK.Chartboost.cacheRewardedVideo(v.Value);
                }
            }

            #region IAd

            public bool HasAd(AdType pType)
            {
                ChartboostSDK.CBLocation location;

                // TryGetValue makes unmapped types return false instead of throwing.
                return mInterstitials.TryGetValue(pType, out location) && ChartboostSDK.Chartboost.hasInterstitial(location);
            }

            public void ShowAd(AdType pType)
            {
                ChartboostSDK.CBLocation location;

                if (mInterstitials.TryGetValue(pType, out location))
                {
                    ChartboostSDK.Chartboost.showInterstitial(location);
                }
            }

            #endregion

            #region IGift

            public bool HasGift(GiftAdvertisingType pType)
            {
                ChartboostSDK.CBLocation location;

                return mRewardedVideos.TryGetValue(pType, out location) && ChartboostSDK.Chartboost.hasRewardedVideo(location);
            }

            public void ShowGift(GiftAdvertisingType pType, System.Action pReward)
            {
                ChartboostSDK.CBLocation location;

                if (mRewardedVideos.TryGetValue(pType, out location))
                {
                    // The reward waits for the video's completion.
                    mReward = pReward;
                    ChartboostSDK.Chartboost.showRewardedVideo(location);
                }
            }

            /// <summary>
            /// Ignores the location and the reward amount. The slot is cleared before the callback
            /// runs, so a repeated completion event finds null and cannot pay twice; for example,
            /// two completion events after one ShowGift call invoke the reward once.
            /// </summary>
            private void OnCompleteRewardedVideo(ChartboostSDK.CBLocation pLocation, int pReward)
            {
                if (mReward != null)
                {
                    Action lReward = mReward;
                    mReward = null;
                    lReward();
                }
            }

            #endregion
        }        

        private class AppLovinAd : IAd, IGift
        {
            private const string SdkKey = "YOUR_APPLOVIN_SDK_KEY";

            private Action mReward;

            public AppLovinAd()
            {                
            }

            /// <summary>
            /// The SDK key is set before the SDK is initialized, and then one interstitial and one
            /// rewarded interstitial are preloaded.
            /// </summary>
            public void Initialize()
            {
                global::AppLovin.SetSdkKey(SdkKey);
                global::AppLovin.InitializeSdk();
                global::AppLovin.PreloadInterstitial();
                global::AppLovin.LoadRewardedInterstitial();
            }

            #region IAd

            /// <summary>
            /// pType is ignored: every placement shares the single preloaded interstitial.
            /// </summary>
            public bool HasAd(AdType pType)
            {
                return global::AppLovin.HasPreloadedInterstitial();
            }

            public void ShowAd(AdType pType)
            {
                global::AppLovin.ShowInterstitial();
            }

            #endregion

            #region IGift

            public bool HasGift(GiftAdvertisingType pType)
            {
                return global::AppLovin.IsIncentInterstitialReady();
            }

            /// <summary>
            /// Uses the same single-slot pattern as ChartBoostAd: a later call overwrites a reward
            /// that is still pending.
            /// </summary>
            public void ShowGift(GiftAdvertisingType pType, System.Action pReward)
            {
                // The reward waits for the SDK to approve the view.
                mReward = pReward;
                global::AppLovin.ShowRewardedInterstitial();
            }

            /// <summary>
            /// Only events whose text begins with the approval prefix release the reward, and all
            /// others are ignored. The slot is cleared before invoking, so only the first approval
            /// pays.
            /// </summary>
            public void OnEvent(string pEvent)
            {
                if (pEvent.StartsWith("REWARDAPPROVEDINFO") && mReward != null)
                {
                    Action lReward = mReward;
                    mReward = null;
                    lReward();
                }
            }

            #endregion
        }        
        
        /// <summary>
        /// Serves rewarded videos only and keeps no state; the reward is bound into the result
        /// callback of each Show call.
        /// </summary>
        private class UnityAd : IGift
        {
            private const string SdkKey = "YOUR_UNITY_ADS_GAME_ID";

            public UnityAd()
            {                
            }

            public void Initialize()
            {
                // Initializes only on supported platforms; HasGift and ShowGift test both flags,
                // so an unsupported or uninitialized SDK reports no gift.
                if (Advertisement.isSupported)
                {
                    Advertisement.Initialize(SdkKey);
                }
            }

            #region IGift

            public bool HasGift(GiftAdvertisingType pType)
            {
                if (!Advertisement.isSupported || !Advertisement.isInitialized)
                {
                    return false;
                }

                // pType is ignored; readiness is checked for the default placement.
                return Advertisement.IsReady();
            }

            public void ShowGift(GiftAdvertisingType pType, System.Action pReward)
            {                
                if (Advertisement.isSupported && Advertisement.isInitialized)
                {
                    if (Advertisement.IsReady())
                    {
                        // Only a video watched to its end gives the reward.
                        Advertisement.Show(null, new ShowOptions
                        {
                            resultCallback = pResult =>
                            {
                                // A Skipped or Failed result drops the reward, as does a null
                                // callback.
                                if (pResult == ShowResult.Finished && pReward != null)
                                {
                                    pReward();
                                }
                            }
                        });
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Uses one view identifier for every gift type and hands the reward callback straight to
        /// the plugin.
        /// </summary>
        private class MediaBrixAd : IGift
        {
            public const string ServerURL = "http://mobile.mediabrix.com/v2/manifest/";
            public const string AppId = "YOUR_MEDIABRIX_APP_ID";
            public const string ViewsIdentifier = "Android_Rescue";

            public MediaBrixAd()
            {
            }

            public void Initialize()
            {
                MediabrixPlugin.Initialize(ServerURL, AppId);                                                
                // Loads the view with a reward-text parameter shown by the plugin.
                MediabrixPlugin.Load(ViewsIdentifier, new Dictionary<string, string> { { "rewardText", "FREE GIFT" } });
            }

            #region IGift

            public bool HasGift(GiftAdvertisingType pType)
            {
                return MediabrixPlugin.serviceAvailable && MediabrixPlugin.IsLoaded(ViewsIdentifier);
            }

            public void ShowGift(GiftAdvertisingType pType, System.Action pReward)
            {
                MediabrixPlugin.Show(ViewsIdentifier, pReward);
            }

            #endregion
        }        

        #endregion

        /// <summary>
        /// Static providers are shared by the instance methods and the static entry points. Their
        /// constructors run at type initialization, so the Chartboost completion handler is
        /// attached before Start.
        /// </summary>
        private static readonly ChartBoostAd ChartBoost = new ChartBoostAd();
        private static readonly AppLovinAd AppLovin = new AppLovinAd();
        private static readonly UnityAd UnityAds = new UnityAd();
        private static readonly MediaBrixAd MediaBrix = new MediaBrixAd();

        #endregion

        #region events                                                                

        /// <summary>
        /// Initializes each provider once. AppLovin's listener is registered before its SDK
        /// initializes, so events from then on are routed by GameObject name to
        /// onAppLovinEventReceived.
        /// </summary>
        private void Start()
        {            
            if(ChartBoost != null)
            {
                ChartBoost.Initialize();
            }

            if(AppLovin != null)
            {
                global::AppLovin.SetUnityAdListener(gameObject.name);
                AppLovin.Initialize();
            }

            if(UnityAds != null)
            {
                UnityAds.Initialize();
            }

            if(MediaBrix != null)
            {
                MediaBrix.Initialize();
            }
        }

        /// <summary>
        /// AppLovin sends its events to this object by name.
        /// </summary>
        private void onAppLovinEventReceived(string pEvent)
        {
            // Here AppLovin means the static wrapper field; the SDK class is reached elsewhere
            // through global::AppLovin.
            AppLovin.OnEvent(pEvent);
        }

        #endregion

        #region methods

        #region IAdvertising

        /// <summary>
        /// Always reports true, so the more-games option is offered unconditionally.
        /// </summary>
        public bool IsNeedMoreGames()
        {
            return true;
        }

        public void ShowMoreGames()
        {
            ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
        }

        /// <summary>
        /// After three paid rewards, every type except Episode is refused. For example, with
        /// GiftCount at 3, Bank returns false, while Episode still asks the providers. Because
        /// HasGift uses Any, provider order does not matter here.
        /// </summary>
        public bool IsNeedGiftAdvertising(GiftAdvertisingType pType)
        {
            if (pType != GiftAdvertisingType.Episode &&
				GiftCount >= 3)
            {
                return false;
            }

            return HasGift(pType, UnityAds, ChartBoost, AppLovin, MediaBrix);
        }

        public void ShowGiftAdvertising(GiftAdvertisingType pType, System.Action pReward)
        {
            // Delegate combination runs the caller's reward first and then the counter, so the
            // count rises only when a provider actually pays. A null pReward leaves just the
            // counter.
            pReward += () =>
            {
                GiftCount++;
            };
            
            // Sets the provider priority per type: Boost tries MediaBrix first, and the other
            // listed types try Unity Ads first. A type that has no case shows nothing.
            switch(pType)
            {
                case GiftAdvertisingType.Bank:
                    ShowGift(pType, pReward, UnityAds, ChartBoost, AppLovin, MediaBrix);
                break;

                case GiftAdvertisingType.Boost:
                    ShowGift(pType, pReward, MediaBrix, UnityAds, ChartBoost, AppLovin);
                break;

                case GiftAdvertisingType.Lives:
                    ShowGift(pType, pReward, UnityAds, ChartBoost, AppLovin, MediaBrix);
                break;

                case GiftAdvertisingType.Moves:
                    ShowGift(pType, pReward, UnityAds, ChartBoost, AppLovin, MediaBrix);
                break;

                case GiftAdvertisingType.Episode:
                    ShowGift(pType, pReward, UnityAds, ChartBoost, AppLovin, MediaBrix);
                break;
            }
            
        }

        #endregion

        #region private static                      

        /// <summary>
        /// Static entry points pick each placement's provider order; EnterGame tries AppLovin
        /// before Chartboost.
        /// </summary>
        public static void EnterGame()
        {
            ShowAd(AdType.EnterGame, AppLovin, ChartBoost);
        }

        public static void LevelComplete()
        {
            // Level completion and bank close use Chartboost alone, with no fallback provider.
            ShowAd(AdType.LevelComplete, ChartBoost);
        }

        public static void LevelFail()
        {
            ShowAd(AdType.LevelFail, AppLovin, ChartBoost);
        }

        public static void NoLives()
        {
            ShowAd(AdType.NoLives, AppLovin, ChartBoost);
        }

        public static void BankClose()
        {
            ShowAd(AdType.BankClose, ChartBoost);
        }

        /// <summary>
        /// Shows at most one ad: the first provider reporting ready wins, and break stops the loop.
        /// If none is ready, nothing is shown and the call returns silently.
        /// </summary>
        private static void ShowAd(AdType pType, params IAd[] pAds)
        {
            if(pAds == null)
            {
                return;
            }

            foreach(var ad in pAds)
            {                
                if (ad != null && ad.HasAd(pType))
                {
                    Log.Info(LogTag, string.Format("ShowAd: {0} ({1})", pType, ad.GetType().Name));
                    
                    ad.ShowAd(pType);

                    break;
                }
            }
        }

        /// <summary>
        /// Returns true if at least one non-null provider has a ready gift; an empty list gives
        /// false.
        /// </summary>
        private static bool HasGift(GiftAdvertisingType pType, params IGift[] pGifts)
        {
            if(pGifts == null)
            {
                return false;
            }

            return pGifts.Any(i => i != null && i.HasGift(pType));
        }

        /// <summary>
        /// Mirrors ShowAd: the first ready provider shows the gift. If no provider is ready,
        /// nothing is shown and the reward is never invoked.
        /// </summary>
        private static void ShowGift(GiftAdvertisingType pType, Action pReward, params IGift[] pGifts)
        {
            if (pGifts == null)
            {
                return;
            }

            foreach (var gift in pGifts)
            {
                if (gift != null && gift.HasGift(pType))
                {
                    Log.Info(LogTag, string.Format("ShowGift: {0} ({1})", pType, gift.GetType().Name));

                    gift.ShowGift(pType, pReward);

                    break;
                }
            }
        }

        #endregion

        #endregion
    }
}
