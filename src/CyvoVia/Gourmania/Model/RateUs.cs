/*
 * Shows a localized rate-us popup and keeps it across scene loads. When the player makes any
 * choice, it logs the current level and the result as an analytics event. The PlayerPrefs key
 * RateUs decides whether any later call shows the popup again.
 */
using System.Collections.Generic;
using CyvoVia.Gourmania.View;
using UnityEngine;

namespace CyvoVia.Gourmania.Model
{
    static class RateUs
    {
        public static void Rate(int pCurrentLevel)
        {
            // Any nonzero stored value suppresses the popup. Only RATED or DECLINED writes 1, so
            // after REMIND or CLOSED the popup can show again on a later call.
            int lRate = PlayerPrefs.GetInt("RateUs", 0);
            if (lRate != 0) return;

            string lTitle = ViewUtils.Translate("rate_us_title");
            string lMessage = ViewUtils.Translate("rate_us_message");
            string lAppPath = "https://play.google.com/store/apps/details?id=com.pastrypicnic";
            string lRateButton = ViewUtils.Translate("rate_us_rate");
            string lRemindButton = ViewUtils.Translate("rate_us_remind");
            string lExitButton = ViewUtils.Translate("rate_us_declined");
            AndroidRateUsPopUp lController = AndroidRateUsPopUp.Create(lTitle, lMessage, lAppPath, lRateButton, lRemindButton, lExitButton);
            // Without this, loading another scene before the player answers would destroy the
            // popup.
            Object.DontDestroyOnLoad(lController.gameObject);
            lController.ActionComplete += pResult =>
            {
                if (pResult == AndroidDialogResult.RATED || pResult == AndroidDialogResult.DECLINED) PlayerPrefs.SetInt("RateUs", 1);

                Dictionary<string, string> lEventParams = new Dictionary<string, string>
                {
                    { "Last_Level", pCurrentLevel.ToString() },
                    { "Result", pResult.ToString() }
                };
                FlurryAgent.LogEvent("RateUs_Choice", lEventParams);
            };
        }
    }
}
