// Part of the Android stand-in: views (measured, laid out and attached by the host or by the native
// list), view groups, touches, and the graphics values the bindings pass.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Graphics {
    public class Rect : Java.Lang.Object {
        public Rect(int left, int top, int right, int bottom) : base(Java.Side.JavaRect.New(left, top, right, bottom), JniHandleOwnership.TransferLocalRef) { }
        protected Rect(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        global::Java.Side.JavaRect Value => (global::Java.Side.JavaRect)JavaVM.Resolve(Handle);
        public int Left => Value.Left;
        public int Top => Value.Top;
        public int Right => Value.Right;
        public int Bottom => Value.Bottom;
    }

    public class Point : Java.Lang.Object {
        public Point(int x, int y) : base(Java.Side.JavaPoint.New(x, y), JniHandleOwnership.TransferLocalRef) { }
        protected Point(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int X => ((Java.Side.JavaPoint)JavaVM.Resolve(Handle)).X;
        public int Y => ((Java.Side.JavaPoint)JavaVM.Resolve(Handle)).Y;
    }

    public struct Color {
        readonly int argb;

        public Color(int argb) {
            this.argb = argb;
        }
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha << 24 | red << 16 | green << 8 | blue);
        public int ToArgb() => argb;
    }
}

namespace Android.Views {
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = int.MinValue }

    public class View : Java.Lang.Object {
        public View(Context context) {
            Context = context;
        }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public float Alpha { get; set; } = 1;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public bool IsAttachedToWindow { get; private set; }

        /// <summary>
        /// A view that is a Java object of a class written here is measured and laid out by it.
        /// </summary>
        global::Java.Side.JavaObject JavaView => JavaVM.Resolve(Handle) is global::Java.Side.JavaObject java && java.GetType() != typeof(global::Java.Side.JavaObject) ? java : null;

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) {
            JavaView?.Call("measure.(II)V", new object[] { widthMeasureSpec, heightMeasureSpec });
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
        /// <summary>
        /// Every mode takes the size bits of the spec here, so an Unspecified spec usually gives 0.
        /// Android's default onMeasure gives the suggested minimum size for Unspecified and uses
        /// the spec size only for AtMost and Exactly.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public void Layout(int l, int t, int r, int b) {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            JavaView?.Call("layout.(IIII)V", new object[] { l, t, r, b });
            OnLayout(changed, l, t, r, b);
        }
        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }

        /// <summary>
        /// The window shows the view (or stops showing it), with its children.
        /// </summary>
        public virtual void DispatchAttachedToWindow() {
            IsAttachedToWindow = true;
            OnAttachedToWindow();
        }
        public virtual void DispatchDetachedFromWindow() {
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
        }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }

        public static class MeasureSpec {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }
    }

    public abstract class ViewGroup : View {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];
        public void AddView(View child) {
            // A child that already has a parent, or is already in this group, is simply added
            // again here, unlike Android, which throws IllegalStateException.
            children.Add(child);
            if(IsAttachedToWindow)
                child.DispatchAttachedToWindow();
        }
        public void RemoveView(View child) {
            if(children.Remove(child) && child.IsAttachedToWindow)
                child.DispatchDetachedFromWindow();
        }
        public override void DispatchAttachedToWindow() {
            base.DispatchAttachedToWindow();
            foreach(var child in children.ToArray())
                child.DispatchAttachedToWindow();
        }
        public override void DispatchDetachedFromWindow() {
            foreach(var child in children.ToArray())
                child.DispatchDetachedFromWindow();
            base.DispatchDetachedFromWindow();
        }
        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);
    }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public sealed class MotionEvent : Java.Lang.Object {
        MotionEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// downTime and eventTime are dropped here, and the event keeps only its action and
        /// position, whereas Android's event keeps both times and reports them back.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y) =>
            new MotionEvent(JavaVM.Register(new Java.Side.JavaMotionEvent { Action = (int)action, X = x, Y = y }), JniHandleOwnership.TransferLocalRef);
    }
}
