/*
 * Notifications service with an event, badge count, scheduling and clearing; Game stores it as
 * Notifications but does not call it.
 */
using System;
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model
{
    public interface INotifications
    {
        event Action Notification;

        IDictionary<string, object> ExtractNotificationData();

        void SetBadgeNumber(int pCount);

        void Schedule(string pMessage, int pTime);

        void Clear();
    }
}
