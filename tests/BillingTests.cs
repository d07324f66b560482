/*
 * Checks the billing service against AndroidInAppPurchaseManager. It covers the product list and
 * prices once loaded, the exception from a failed store setup, and a purchase that is consumed and
 * leaves a token only when paid. Blocking calls go through Engine.Run, so frames keep running
 * while they wait.
 */
using System;
using CyvoVia.Core;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Static.Bank;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BillingTests
    {
        [Fact]
        public void StoreGivesProductsAndPrices()
        {
            IBilling lBilling = Engine.StartGame().Service<Billing>();

            Assert.True(lBilling.IsLoaded);
            Assert.Equal(new[] { "coins_small", "coins_medium", "coins_large", "lives_infinite" }, lBilling.Products);
            Assert.Equal("$9.99", lBilling.GetPrice("coins_large"));
            // An unknown product gives an empty string, not null and not an exception.
            Assert.Equal(string.Empty, lBilling.GetPrice("unknown"));
        }

        [Fact]
        public void StoreThatFailsToSetUpThrows()
        {
            Engine.Reset();
            // The objects are built by hand, without StartGame, so Initialize runs with the setup
            // error already set and can be awaited directly.
            AndroidInAppPurchaseManager.SetupError = "Billing unavailable";
            GameObject lUtils = new GameObject("Utils");
            lUtils.AddComponent<TaskManager>();
            IBilling lBilling = lUtils.AddComponent<Billing>();

            Exception lError = Assert.Throws<Exception>(() => Engine.Run(lBilling.Initialize));

            Assert.Equal("Billing unavailable", lError.Message);
            Assert.False(lBilling.IsLoaded);
        }

        [Fact]
        public void PurchaseIsConsumedOnlyWhenPaid()
        {
            GameObject lMain = Engine.StartGame();
            IBilling lBilling = lMain.Service<Billing>();

            // An unpaid purchase returns false and sets no token.
            Assert.False(Engine.Run(() => lBilling.Purchase("coins_small")));
            Assert.Null(Billing.LastToken);

            AndroidInAppPurchaseManager.Paid = true;
            Assert.True(Engine.Run(() => lBilling.Purchase("coins_small")));
            Assert.True(AndroidInAppPurchaseManager.Calls.Has("consume coins_small"));

            // OnPay sends the paid token together with the product to RenatusTracking.
            lMain.Service<IAnalytics>().OnPay(new BankProduct { Product = "coins_small" });
            Engine.RunUntil(() => RenatusTracking.Calls.Has("order {r=" + Billing.LastToken + ", p=coins_small, t=1}"));
            Assert.NotNull(Billing.LastToken);
        }
    }
}
