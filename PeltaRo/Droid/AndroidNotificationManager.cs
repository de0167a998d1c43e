/*
 * Posts each message to the Android notification manager as soon as it is sent. It passes
 * notifications that the app reports as received on to subscribers through NotificationReceived.
 */
using System;
using Android.App;
using PeltaRo.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(PeltaRo.Droid.AndroidNotificationManager))]
namespace PeltaRo.Droid
{
    /// <summary>
    /// Local notifications of the app, posted to the device's notification manager.
    /// </summary>
    public class AndroidNotificationManager : INotificationManager
    {
        /// <summary>
        /// Incremented on each post, so every notification gets its own id and none replaces an
        /// earlier one.
        /// </summary>
        int messageId;

        public event EventHandler NotificationReceived;

        public void Initialize()
        {
        }

        /// <summary>
        /// notifyTime is not read; the notification is posted at once.
        /// </summary>
        public void SendNotification(string title, string message, DateTime? notifyTime = null)
        {
            Notification notification = new Notification.Builder(Android.App.Application.Context).SetContentTitle(title).SetContentText(message).Build();
            NotificationManager.FromContext(Android.App.Application.Context).Notify(messageId++, notification);
        }

        public void ReceiveNotification(string title, string message)
        {
            // Raised with a null sender.
            NotificationReceived?.Invoke(null, new NotificationEventArgs { Title = title, Message = message });
        }
    }
}
