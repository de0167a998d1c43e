// Stand-in for Android (Mono.Android): the activity that the host starts, the bundle it is given,
// and the notifications it posts. No device is behind it; the console host shows what it holds.
using System;
using System.Collections.Generic;

namespace Android.Content {
    public abstract class Context : Java.Lang.Object { }
}

namespace Android.OS {
    public sealed class Bundle { }
}

namespace Android.App {
    using Android.Content;
    using Android.OS;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public static class Application {
        /// <summary>
        /// The context of the running application: its started activity.
        /// </summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : Context {
        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>
        /// What the system does to start the activity.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState) {
            Application.Context = this;
            OnCreate(savedInstanceState);
        }
    }

    public sealed class Notification {
        Notification(string title, string text) {
            Title = title;
            Text = text;
        }
        public string Title { get; }
        public string Text { get; }

        public sealed class Builder {
            string title, text;

            public Builder(Context context) { }
            public Builder SetContentTitle(string value) {
                title = value;
                return this;
            }
            public Builder SetContentText(string value) {
                text = value;
                return this;
            }
            public Notification Build() => new Notification(title, text);
        }
    }

    /// <summary>
    /// The notifications posted, by id; a notification posted again with the same id replaces the
    /// first.
    /// </summary>
    public sealed class NotificationManager {
        static readonly NotificationManager instance = new NotificationManager();
        readonly SortedDictionary<int, Notification> active = new SortedDictionary<int, Notification>();

        public static NotificationManager FromContext(Context context) => instance;

        public IReadOnlyCollection<Notification> ActiveNotifications {
            get {
                lock(active)
                    return new List<Notification>(active.Values);
            }
        }

        public void Notify(int id, Notification notification) {
            lock(active)
                active[id] = notification;
        }
    }
}
