/*
 * Contract declaring initialization, sending with an optional time, receiving, and an event for
 * received notifications.
 */
using System;

namespace PeltaRo.Services
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();
        void SendNotification(string title, string message, DateTime? notifyTime = null);
        void ReceiveNotification(string title, string message);
    }
}
