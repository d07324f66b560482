/*
 * Checks the notifications service. A push delivered through OneSignal must raise Notification
 * once, and its data can be taken only once. Schedule and Clear must pass reminders to
 * AndroidNotificationManager.
 */
using System.Collections.Generic;
using CyvoVia.Gourmania.Model;
using Xunit;

namespace Tests
{
    public class NotificationsTests
    {
        [Fact]
        public void PushIsHandedOutOnce()
        {
            INotifications lNotifications = Engine.StartGame().Service<Notifications>();
            int lFired = 0;
            lNotifications.Notification += () => lFired++;
            Dictionary<string, object> lData = new Dictionary<string, object> { { "gift", "life" } };

            OneSignal.Deliver("A gift for you", lData);

            Assert.Equal(1, lFired);
            // The same data object is handed back, and the second call gets null, so each push is
            // handled only once.
            Assert.Same(lData, lNotifications.ExtractNotificationData());
            Assert.Null(lNotifications.ExtractNotificationData());
        }

        [Fact]
        public void RemindersAreScheduledWithTheGameTitleAndCleared()
        {
            INotifications lNotifications = Engine.StartGame().Service<Notifications>();

            lNotifications.Schedule("Lives are full", 1800);
            // The title comes out as Game, and the seconds pass through unchanged as 1800.
            Assert.Equal(("Game", "Lives are full", 1800), (AndroidNotificationManager.Instance.Scheduled[0].Title,
                AndroidNotificationManager.Instance.Scheduled[0].Message, AndroidNotificationManager.Instance.Scheduled[0].Seconds));

            // Clear must leave no scheduled reminders.
            lNotifications.Clear();
            Assert.Empty(AndroidNotificationManager.Instance.Scheduled);
        }
    }
}
