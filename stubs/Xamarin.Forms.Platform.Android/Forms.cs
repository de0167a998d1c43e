// Stand-in for the Xamarin.Forms Android platform: Forms.Init gives Xamarin.Forms one UI thread
// (with its timers) and what Application needs; FormsAppCompatActivity.LoadApplication shows the
// application's main page and starts it. The console host (ConsoleHost) shows the pages as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms {
    public static class Forms {
        public static void Init(Context activity, Bundle bundle) {
            var ui = Platform.Android.UiThread.Current ?? throw new InvalidOperationException("Forms.Init runs on the host's UI thread");
            Device.PlatformServices = new Platform.Android.PlatformServices(ui);
            Device.Info = new Platform.Android.HostDeviceInfo();
            // The idiom is always Phone here, whereas the Android Forms.Init picks Phone or Tablet
            // from the device's screen configuration.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResources>();
            // As on a device, every assembly of the app is loaded, so its exported renderers and
            // dependencies are found.
            foreach(var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) {
                try {
                    Assembly.Load(AssemblyName.GetAssemblyName(file));
                } catch(BadImageFormatException) {
                } catch(FileLoadException) {
                }
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android {
    public class FormsAppCompatActivity : global::Android.App.Activity {
        /// <summary>
        /// The main page appears, then the application starts, as when the activity starts.
        /// </summary>
        protected void LoadApplication(Application application) {
            ConsoleHost.Current?.Load(application);
            ((IPageController)application.MainPage)?.SendAppearing();
            application.SendStart();
        }
    }

    /// <summary>
    /// The one UI thread: posted work and timers run on it in order, and awaits on it come back
    /// to it.
    /// </summary>
    public sealed class UiThread : SynchronizationContext {
        sealed class Timer {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        [ThreadStatic] static UiThread current;
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<Timer> timers = new List<Timer>();
        readonly Thread thread;
        readonly Action<Exception> error;
        bool busy, stopped;

        public UiThread(Action<Exception> error) {
            this.error = error;
            thread = new Thread(Loop) { IsBackground = true, Name = "ui" };
            thread.Start();
        }

        public static new UiThread Current => current;
        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
        public override void Send(SendOrPostCallback d, object state) {
            if(IsCurrent)
                d(state);
            else
                Run(() => d(state));
        }

        public void Enqueue(Action action) {
            lock(gate) {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback) {
            lock(gate) {
                timers.Add(new Timer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(gate);
            }
        }

        public void Stop() {
            lock(gate) {
                stopped = true;
                Monitor.PulseAll(gate);
            }
        }

        void Loop() {
            current = this;
            SetSynchronizationContext(this);
            while(true) {
                Action next = null;
                lock(gate) {
                    while(next == null) {
                        if(stopped)
                            return;
                        var now = DateTime.UtcNow;
                        var due = timers.Where(t => t.Due <= now).OrderBy(t => t.Due).FirstOrDefault();
                        if(queue.Count > 0)
                            next = queue.Dequeue();
                        else if(due != null) {
                            timers.Remove(due);
                            next = () => {
                                if(due.Callback())
                                    lock(gate)
                                        timers.Add(new Timer { Due = DateTime.UtcNow + due.Interval, Interval = due.Interval, Callback = due.Callback });
                            };
                        } else {
                            var wait = timers.Count == 0 ? Timeout.InfiniteTimeSpan : timers.Min(t => t.Due) - now;
                            Monitor.Wait(gate, wait);
                        }
                    }
                    busy = true;
                }
                try {
                    next();
                } catch(Exception ex) {
                    error(ex);
                }
                lock(gate) {
                    busy = false;
                    Monitor.PulseAll(gate);
                }
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits until the work it caused is done.
        /// </summary>
        public void Run(Action action) {
            Enqueue(action);
            WaitIdle();
        }

        /// <summary>
        /// Idle is nothing queued or running for a moment (work of other threads may still post).
        /// </summary>
        public void WaitIdle() {
            var limit = DateTime.UtcNow.AddSeconds(20);
            int quiet = 0;
            while(quiet < 3 && DateTime.UtcNow < limit) {
                lock(gate)
                    quiet = queue.Count == 0 && !busy ? quiet + 1 : 0;
                Thread.Sleep(40);
            }
        }
    }

    sealed class PlatformServices : IPlatformServices {
        readonly UiThread ui;

        public PlatformServices(UiThread ui) {
            this.ui = ui;
        }

        public bool IsInvokeRequired => !ui.IsCurrent;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is always Light here; on Android it follows the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => ui.Enqueue(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => ui.StartTimer(interval, callback);
        public Ticker CreateTicker() => new HostTicker(ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) {
            using(var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }
        /// <summary>
        /// Android's default text sizes, in device-independent units.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) {
            switch(size) {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Every call throws here, whereas on Android the stream is downloaded over HTTP.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("no network on this host");
        /// <summary>
        /// Every call throws here, whereas on Android the application's isolated storage is
        /// returned.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on this host");
        /// <summary>
        /// Only a note goes to the console host here; on Android an activity that views the URI is
        /// started.
        /// </summary>
        public void OpenUriAction(Uri uri) => ConsoleHost.Current?.Note("abrir " + uri);
        public void QuitApplication() => ui.Stop();
        /// <summary>
        /// A text view is as wide as its text at about half its font size a character, one line
        /// high.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
            var size = new Size(Math.Min(Math.Max(text.Length, 1) * 8, widthConstraint), 20);
            return new SizeRequest(size, size);
        }
    }

    sealed class HostTicker : Ticker {
        readonly UiThread ui;
        bool running;

        public HostTicker(UiThread ui) {
            this.ui = ui;
        }
        protected override void EnableTimer() {
            running = true;
            ui.StartTimer(TimeSpan.FromMilliseconds(16), () => {
                if(running)
                    SendSignals();
                return running;
            });
        }
        protected override void DisableTimer() => running = false;
    }

    sealed class HostDeviceInfo : DeviceInfo {
        /// <summary>
        /// The screen sizes and density are fixed values here; on Android they come from the
        /// display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider {
        /// <summary>
        /// An empty dictionary is returned here, whereas Android supplies the built-in
        /// Device.Styles entries.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
