// Part of the Xamarin.Forms Android platform stand-in: renderers. An element whose type has an
// exported renderer gets it; any other gets a plain renderer that holds it. Sizes go between
// device-independent units and pixels by the screen density.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace Xamarin.Forms {
    /// <summary>
    /// Names the renderer of an element type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) {
            ElementType = handler;
            RendererType = target;
        }
        public Type ElementType { get; }
        public Type RendererType { get; }
    }
}

namespace Xamarin.Forms.Platform.Android {
    public interface IVisualElementRenderer : IDisposable {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) {
            OldElement = oldElement;
            NewElement = newElement;
        }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public global::Android.Views.View View => this;

        public void SetElement(VisualElement element) {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        /// <summary>
        /// The body is empty here; on Android, Xamarin.Forms lays out the element's native views
        /// from their bounds.
        /// </summary>
        public void UpdateLayout() { }

        /// <summary>
        /// Each child view fills the renderer.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            // Every child gets the renderer's full size here, whereas Android places each child at
            // its element's bounds.
            for(int i = 0; i < ChildCount; i++)
                GetChildAt(i).Layout(0, 0, r - l, b - t);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) {
            if(Control != null)
                RemoveView(Control);
            Control = control;
            AddView(control);
        }
    }

    /// <summary>
    /// The renderer of an element that has no exported one: it measures the element with
    /// Xamarin.Forms.
    /// </summary>
    sealed class DefaultRenderer : VisualElementRenderer<VisualElement> {
        public DefaultRenderer(Context context) : base(context) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            var size = Element.Measure(Context.FromPixels(MeasureSpec.GetSize(widthMeasureSpec)), double.PositiveInfinity).Request;
            SetMeasuredDimension((int)Context.ToPixels(size.Width), (int)Context.ToPixels(size.Height));
        }
    }

    public static class Platform {
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement element) => (IVisualElementRenderer)element.GetValue(RendererProperty);

        /// <summary>
        /// A renderer is made for the element, and the element with its children is then on the
        /// platform.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context) {
            var rendererType = RendererTypeFor(element.GetType());
            var renderer = rendererType == null ? new DefaultRenderer(context) : (IVisualElementRenderer)Activator.CreateInstance(rendererType, context);
            renderer.SetElement(element);
            Enable(element);
            return renderer;
        }

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer) {
            element.SetValue(RendererProperty, renderer);
            element.IsPlatformEnabled = renderer != null;
        }

        internal static Type RendererTypeFor(Type elementType) {
            for(var type = elementType; type != null; type = type.BaseType) {
                var export = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetCustomAttributes<ExportRendererAttribute>()).FirstOrDefault(e => e.ElementType == type);
                if(export != null)
                    return export.RendererType;
            }
            return null;
        }

        static void Enable(Element element) {
            if(element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach(var child in element.LogicalChildren)
                Enable(child);
        }
    }

    public static class ContextExtensions {
        /// <summary>
        /// Density comes from Device.Info for every context here, and the context argument is
        /// ignored; on Android it comes from that context's display metrics.
        /// </summary>
        static double Density => Device.Info.ScalingFactor;
        public static double FromPixels(this Context context, double pixels) => pixels / Density;
        public static float ToPixels(this Context context, double dp) => (float)(dp * Density);
    }

    public static class ColorExtensions {
        public static global::Android.Graphics.Color ToAndroid(this Color self, Color defaultColor) {
            var color = self.IsDefault ? defaultColor : self;
            return color.IsDefault ? new global::Android.Graphics.Color(0) : global::Android.Graphics.Color.Argb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));
        }
    }
}
