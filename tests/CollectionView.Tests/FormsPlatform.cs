/*
 * Gives Xamarin.Forms an IPlatformServices and a fixed DeviceInfo, so views can be built and bound
 * in unit tests. The static constructor installs both. Tests only call the empty Init, which makes
 * that constructor run once before their first view is created.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CollectionView.Tests {
    /// <summary>
    /// What Xamarin.Forms needs of a platform to run views in a test: everything runs on the
    /// calling thread.
    /// </summary>
    class FormsPlatform : IPlatformServices {
        static readonly FormsPlatform instance = new FormsPlatform();

        static FormsPlatform() {
            Device.PlatformServices = instance;
            Device.Info = new Screen();
        }

        sealed class Screen : DeviceInfo {
            /// <summary>
            /// A 1080×1920 screen at scaling factor 1, so pixel and scaled sizes are the same.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(1080, 1920);
            public override double ScalingFactor => 1;
        }
        public static void Init() { }
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// Work posted to the main thread runs inline at once, which matches IsInvokeRequired being
        /// false.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        /// <summary>
        /// Members that need tickers, streams, storage, URIs or timers throw NotSupportedException,
        /// so any test that reaches one of them fails with that exception.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        /// <summary>
        /// Every named font size is 14 and every named color is Color.Default.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() { }
        /// <summary>
        /// Every natively measured view reports 100×20, whatever the constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }
}
