/*
 * Connects OneSignal push messages and Android local notifications to INotifications. The push
 * handler keeps the latest payload and raises Notification, and listeners then collect that
 * payload with ExtractNotificationData.
 */
namespace CyvoVia.Gourmania.Model
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using CyvoVia.Gourmania.View;

	internal sealed class Notifications : MonoBehaviour, INotifications 
	{	
		private Dictionary<string, object> mNotificationData;

		// INotifications

		#region implemented abstract members of Notifications
		public event Action Notification; 
		#endregion

		// MonoBehaviour

		private void Start()
		{		
			// Both ids come from AndroidNativeSettings; OnHandleNotification receives each
			// incoming message.
			OneSignal.Init(	AndroidNativeSettings.Instance.GameThriveAppID, 
														AndroidNativeSettings.Instance.GooglePlayServiceAppID, 
														OnHandleNotification);
			OneSignal.EnableNotificationsWhenActive(true);
		}


		private void OnHandleNotification(string pMessage, Dictionary<string, object> pData, bool isActive)
		{
			// A new message replaces any payload not yet extracted.
			this.mNotificationData = pData;
			if (Notification!=null)
				Notification();			
		}
		#region INotifications implementation
		/// <summary>
		/// Returns the stored payload and clears it, so each payload is handed out once; the result
		/// is null if there is none.
		/// </summary>
		public System.Collections.Generic.IDictionary<string, object> ExtractNotificationData()
		{
			var lData = this.mNotificationData;
			this.mNotificationData = null;
			return lData;
		} 

		public void SetBadgeNumber (int pCount) 
		{
		}

		/// <summary>
		/// The title is always the translated Android game title; pTime is passed unchanged to the
		/// notification manager.
		/// </summary>
		public void Schedule(string pMessage, int pTime)
		{
			var lTitle = ViewUtils.Translate("game_title_android");
			AndroidNotificationManager.Instance.ScheduleLocalNotification(lTitle, pMessage, pTime);
		}

		public void Clear()
		{
			AndroidNotificationManager.Instance.CancelAllLocalNotifications();
		}
		#endregion
	}
}
