/*
 * Event data holding the title and message text of one notification, both as plain settable
 * strings.
 */
using System;

namespace PeltaRo.Services
{
    /// <summary>
    /// What INotificationManager.NotificationReceived carries.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
