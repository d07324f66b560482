#if ANDROID
using System;
using System.Collections.Generic;
using System.Threading;
using CyvoVia.Core;
using UnityEngine;

namespace CyvoVia.Gourmania.Model {
    sealed class Billing : MonoBehaviour, IBilling {
        const string LogTag = "Billing";
        const int WaitInterval = 100;

        bool mAlive;

        public static String LastToken = null;

        AndroidInAppPurchaseManager InAppPurchaseManager {
            get;
            set;
        }

        public bool IsLoaded {
            get {
                return InAppPurchaseManager.IsConnected && InAppPurchaseManager.IsInventoryLoaded;
            }
        }

        public IList<string> Products {
            get {
                return AndroidNativeSettings.Instance.InAppProducts;
            }
        }

        public void Initialize() {
            Log.Info(LogTag, "Initialize");
            if (!InAppPurchaseManager.IsConnected) {
                var lResult = BillingAction(ref AndroidInAppPurchaseManager.ActionBillingSetupFinished, ()=> InAppPurchaseManager.LoadStore());
                if (!mAlive || lResult == null) {
                    return;
                }
                if (lResult.isFailure) {
                    throw new Exception(lResult.message);
                }
            }

            if (!InAppPurchaseManager.IsInventoryLoaded) {
                var lResult = BillingAction(ref AndroidInAppPurchaseManager.ActionRetrieveProducsFinished, ()=> InAppPurchaseManager.RetrieveProducDetails());
                if (!mAlive || lResult == null) {
                    return;
                }
                if (lResult.isFailure) {
                    throw new Exception(lResult.message);
                }
            }
        }

        public bool Purchase(string pProduct) {
            Log.Info(LogTag, "Purchase " + pProduct);
            //Alredy purchased?
            if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(pProduct)) 
            {
                BillingAction(ref AndroidInAppPurchaseManager.ActionProductConsumed, ()=> InAppPurchaseManager.Consume(pProduct));
            }
            //Purchase
            var lResult = BillingAction(ref AndroidInAppPurchaseManager.ActionProductPurchased, ()=> InAppPurchaseManager.Purchase(pProduct));
            if (lResult == null || lResult.isFailure) {
                return false;
            }

            LastToken = lResult.purchase.token;
            lResult = BillingAction(ref AndroidInAppPurchaseManager.ActionProductConsumed, ()=> InAppPurchaseManager.Consume(pProduct));
            return lResult != null && lResult.isSuccess;
        }

        public string GetPrice(string pProduct) {
            var lProductDetails = InAppPurchaseManager.inventory.GetProductDetails(pProduct);
            return lProductDetails == null ? String.Empty : lProductDetails.price;
        }

        void Awake() {
            mAlive = true;
            InAppPurchaseManager = SA_Singleton<AndroidInAppPurchaseManager>.Instance;
        }

        void OnDestroy() {
            mAlive = false;
        }

        void OnApplicationQuit() {
            mAlive = false;
        }

        T BillingAction<T>(ref Action<T> pComplete, Action pAction) where T : class {
            var lQuery = new AutoResetEvent(false);
            T lResult = null;
            Action<T> lComplete = null;
            lComplete = (pResult)=> {
                lResult = pResult;
                lQuery.Set();
            };
            pComplete += lComplete;
            TaskManager.RunOnMainThread(pAction);
            while (!lQuery.WaitOne(WaitInterval)) {
                if (!mAlive) {
                    return null;
                }
            }
            pComplete -= lComplete;
            return lResult;
        }
    }
}
#endif
