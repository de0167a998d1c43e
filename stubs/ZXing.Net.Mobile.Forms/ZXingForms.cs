// Stand-in for ZXing.Net.Mobile.Forms: the camera scanner. This host has no camera; a code read
// by the console host's `scan CODE` command reaches the scanner view that is scanning, through
// OnScanResult, as a ZXing.Result of the served ZXing.Net package.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile {
    public class MobileBarcodeScanningOptions {
        public bool? UseFrontCameraIfAvailable { get; set; }
        public bool? TryHarder { get; set; }
        public bool TryInverted { get; set; }
        public bool? AutoRotate { get; set; }
        public int DelayBetweenContinuousScans { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }

    public class MobileBarcodeScanner { }
}

namespace ZXing.Net.Mobile.Forms {
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerView : View {
        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);
        public static readonly BindableProperty IsTorchOnProperty = BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);
        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get => (bool)GetValue(IsScanningProperty); set => SetValue(IsScanningProperty, value); }
        public bool IsTorchOn { get => (bool)GetValue(IsTorchOnProperty); set => SetValue(IsTorchOnProperty, value); }
        public bool IsAnalyzing { get => (bool)GetValue(IsAnalyzingProperty); set => SetValue(IsAnalyzingProperty, value); }
        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();
        /// <summary>
        /// Where the camera last focused; null until it was asked to focus.
        /// </summary>
        public Point? FocusPoint { get; private set; }

        public void AutoFocus() => FocusPoint = Point.Zero;
        public void AutoFocus(int x, int y) => FocusPoint = new Point(x, y);

        /// <summary>
        /// A code in front of the camera; only a view that is scanning and analyzing reports it.
        /// </summary>
        public bool RaiseScanResult(Result result) {
            if(!IsScanning || !IsAnalyzing)
                return false;
            OnScanResult?.Invoke(result);
            return true;
        }
    }

    public class ZXingDefaultOverlay : Grid {
        public static readonly BindableProperty BottomTextProperty = BindableProperty.Create(nameof(BottomText), typeof(string), typeof(ZXingDefaultOverlay), null);

        public string BottomText { get => (string)GetValue(BottomTextProperty); set => SetValue(BottomTextProperty, value); }
    }

    /// <summary>
    /// A page that holds one scanner view and scans while it is shown.
    /// </summary>
    public class ZXingScannerPage : ContentPage {
        readonly ZXingScannerView scannerView;

        public ZXingScannerPage() : this(new MobileBarcodeScanningOptions()) { }
        public ZXingScannerPage(MobileBarcodeScanningOptions options) {
            scannerView = new ZXingScannerView { Options = options };
            scannerView.OnScanResult += result => OnScanResult?.Invoke(result);
            Content = scannerView;
        }

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get => scannerView.IsScanning; set => scannerView.IsScanning = value; }
        public bool IsAnalyzing { get => scannerView.IsAnalyzing; set => scannerView.IsAnalyzing = value; }
        public bool IsTorchOn => scannerView.IsTorchOn;

        public void AutoFocus() => scannerView.AutoFocus();
        public void AutoFocus(int x, int y) => scannerView.AutoFocus(x, y);
        public void ToggleTorch() => scannerView.IsTorchOn = !scannerView.IsTorchOn;

        protected override void OnAppearing() {
            base.OnAppearing();
            scannerView.IsScanning = true;
        }
        protected override void OnDisappearing() {
            scannerView.IsScanning = false;
            base.OnDisappearing();
        }
    }
}
