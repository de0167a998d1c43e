using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidColor = Android.Graphics.Color;
using AndroidOrientation = Com.Devexpress.Dxlistview.DXLOrientation;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public static class TypeExtensions {
        /// <summary>
        /// Any value other than Horizontal becomes Vertical.
        /// </summary>
        public static AndroidOrientation ToNative(this LayoutOrientation layoutOrientation) {
            switch(layoutOrientation) {
                case LayoutOrientation.Vertical:
                    return AndroidOrientation.Vertical;
                case LayoutOrientation.Horizontal:
                    return AndroidOrientation.Horizontal;
                default:
                    return AndroidOrientation.Vertical;
            }
        }
        public static int ToNative(this double value, Context context) => (int)context.ToPixels(value);
        /// <summary>
        /// The color is turned into a packed ARGB int for the native list; an unset color takes
        /// the platform's accent color.
        /// </summary>
        public static int ToNative(this Color color) => color.ToAndroid(Color.Accent).ToArgb();
    }
}
