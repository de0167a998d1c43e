/*
 * Binds the Java layout class com/devexpress/dxlistview/layouts/ComplexVerticalItemsLayout to .NET
 * so managed code can call its protected layout operations and can also override them. Each
 * operation works in two directions. Going out, the managed override packs its arguments into a
 * JNI argument block and invokes the Java method on the peer object. Coming back, a static
 * callback lets Java call into a managed override; it is reached through a lazily cached delegate
 * that the RegisterAttribute names. Both directions go through the static _members table, which
 * holds the Java class reference and resolves methods by name and descriptor.
 */
using Android.Runtime;

namespace Com.Devexpress.Dxlistview.Layouts {
    [global::Android.Runtime.RegisterAttribute("com/devexpress/dxlistview/layouts/ComplexVerticalItemsLayout", DoNotGenerateAcw=true)]
    public class ComplexVerticalItemsLayout : global::Com.Devexpress.Dxlistview.Layouts.ComplexItemsLayout {
        /// <summary>
        /// Member table for this Java class. It is declared new so that lookups from this class
        /// resolve against ComplexVerticalItemsLayout's own Java class rather than the base
        /// layout's. Every method string below is resolved through it.
        /// </summary>
        new static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/devexpress/dxlistview/layouts/ComplexVerticalItemsLayout", typeof (ComplexVerticalItemsLayout));
        /// <summary>
        /// Raw JNI class handle, read from the same table, for code in this assembly that needs the
        /// class itself rather than an instance.
        /// </summary>
        internal static new global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands this class's member table to the Java.Interop base, so instance calls routed
        /// through the base resolve against the right Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, tells the Android runtime which Java class and managed type
        /// mark the edge of this binding. The runtime uses this pair when it decides whether a call
        /// on an instance of a derived type should be made to Java virtually or non-virtually.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object when a reference of this class first reaches managed code.
        /// transfer says whether the wrapper takes over the reference or must leave it with its
        /// caller.
        /// </summary>
        protected ComplexVerticalItemsLayout (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Creates a new Java instance. The base gets a zero handle, so nothing is bound until the
        /// steps below run.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
        public unsafe ComplexVerticalItemsLayout () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the runtime attached a Java object while the base
            // constructor ran, so no second Java object is made.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // Passing the runtime type lets the interop layer choose the Java class to
            // instantiate, so a managed subclass gets its own Java counterpart. Creation is split
            // across Start and Finish so the wrapper holds the handle before the Java constructor
            // runs and can receive callbacks made from inside it.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
            // The wrapper takes ownership of the new local reference and releases it once it holds
            // its own reference.
            SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
        /// <summary>
        /// Connector delegate cache. It stays null until Java first asks for the handler and is
        /// reused from then on.
        /// </summary>
        static global::System.Delegate cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
        /// <summary>
        /// The RegisterAttribute on the method below names this getter, and the runtime calls it
        /// when it registers a managed override with Java. It wraps the static callback in a
        /// delegate whose shape matches the JNI descriptor: two ints and a Rect in, a Rect out.
        /// </summary>
        static global::System.Delegate GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler ()
        {
            if (cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ == null)
                cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_L) n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_);
            return cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
        }

        /// <summary>
        /// Java calls this when a managed subclass overrides calculateFrameWithCurrentOffset. It
        /// resolves wrappers for the receiver and the viewport without taking ownership of the
        /// borrowed JNI references. It then dispatches to the managed virtual method and gives Java
        /// a new local reference to the result.
        /// </summary>
        static global::System.IntPtr n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, int currentOffset, int itemSize, global::System.IntPtr native_viewport)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var viewport = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewport, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // A null result becomes a zero handle, which Java reads as null.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CalculateFrameWithCurrentOffset (currentOffset, itemSize, viewport));
        }

        /// <summary>
        /// Calls the Java calculateFrameWithCurrentOffset on this instance. The descriptor string
        /// must match the Java method exactly, because the method is looked up by name and
        /// descriptor; a mismatch shows up only when the call runs.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("calculateFrameWithCurrentOffset", "(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", "GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler")]
        protected override unsafe global::Android.Graphics.Rect CalculateFrameWithCurrentOffset (int currentOffset, int itemSize, global::Android.Graphics.Rect viewport)
        {
            try {
                // The argument block lives on the stack for this call only. Slot order must follow
                // the descriptor: I, I, then the Rect.
                var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new global::Java.Interop.JniArgumentValue (currentOffset);
                __args [1] = new global::Java.Interop.JniArgumentValue (itemSize);
                // A null viewport is sent as a zero handle, so Java receives null.
                __args [2] = new global::Java.Interop.JniArgumentValue ((viewport == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)viewport).Handle);
                // If the runtime type is exactly this class, the call dispatches virtually in
                // Java. For a managed subclass, the interop layer calls this class's Java
                // implementation non-virtually, so a base call made from an override does not loop
                // back into that override.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("calculateFrameWithCurrentOffset.(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", this, __args);
                // The returned local reference is owned by the new wrapper; a zero handle gives
                // null.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                // Only the raw handle was passed, so the wrapper is kept reachable until Java
                // returns; otherwise a collection during the call could release the Java object.
                global::System.GC.KeepAlive (viewport);
            }
        }

        /// <summary>
        /// Cache for the content-size connector, filled on first request in the same way as the one
        /// above.
        /// </summary>
        static global::System.Delegate cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_;
        static global::System.Delegate GetCalculateLayoutContentSize_IIILandroid_graphics_Rect_Handler ()
        {
            if (cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_ == null)
                cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIL_L) n_CalculateLayoutContentSize_IIILandroid_graphics_Rect_);
            return cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_;
        }

        /// <summary>
        /// Java calls this when a managed override exists. offset, avgItemSize and
        /// remainingItemsCount pass through unchanged, viewPort is wrapped as a borrowed reference,
        /// and the DXSize result goes back to Java as a new local reference.
        /// </summary>
        static global::System.IntPtr n_CalculateLayoutContentSize_IIILandroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, int offset, int avgItemSize, int remainingItemsCount, global::System.IntPtr native_viewPort)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var viewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewPort, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CalculateLayoutContentSize (offset, avgItemSize, remainingItemsCount, viewPort));
        }

        [global::Android.Runtime.RegisterAttribute ("calculateLayoutContentSize", "(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;", "GetCalculateLayoutContentSize_IIILandroid_graphics_Rect_Handler")]
        protected override unsafe global::Com.Devexpress.Dxlistview.Core.DXSize CalculateLayoutContentSize (int offset, int avgItemSize, int remainingItemsCount, global::Android.Graphics.Rect viewPort)
        {
            try {
                // Four slots in descriptor order: the three ints, then the viewport handle.
                var __args = stackalloc global::Java.Interop.JniArgumentValue [4];
                __args [0] = new global::Java.Interop.JniArgumentValue (offset);
                __args [1] = new global::Java.Interop.JniArgumentValue (avgItemSize);
                __args [2] = new global::Java.Interop.JniArgumentValue (remainingItemsCount);
                __args [3] = new global::Java.Interop.JniArgumentValue ((viewPort == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)viewPort).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("calculateLayoutContentSize.(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;", this, __args);
                // A zero handle from Java yields null rather than a DXSize.
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.DXSize> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (viewPort);
            }
        }

        static global::System.Delegate cb_getEndBound_Landroid_graphics_Rect_;
        static global::System.Delegate GetGetEndBound_Landroid_graphics_Rect_Handler ()
        {
            if (cb_getEndBound_Landroid_graphics_Rect_ == null)
                cb_getEndBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetEndBound_Landroid_graphics_Rect_);
            return cb_getEndBound_Landroid_graphics_Rect_;
        }

        /// <summary>
        /// An int result needs no handle conversion, so the managed override's value goes straight
        /// back to Java.
        /// </summary>
        static int n_GetEndBound_Landroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_frame)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return __this.GetEndBound (frame);
        }

        [global::Android.Runtime.RegisterAttribute ("getEndBound", "(Landroid/graphics/Rect;)I", "GetGetEndBound_Landroid_graphics_Rect_Handler")]
        protected override unsafe int GetEndBound (global::Android.Graphics.Rect frame)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((frame == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)frame).Handle);
                // The Java int comes back directly, so no wrapper or reference is created and
                // nothing needs releasing.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getEndBound.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (frame);
            }
        }

        static global::System.Delegate cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
        static global::System.Delegate GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler ()
        {
            if (cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z == null)
                cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_I) n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z);
            return cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
        }

        /// <summary>
        /// The marshal delegate has already converted forceMeasure to a bool. The element and
        /// viewport arrive as borrowed references and are wrapped without taking ownership.
        /// </summary>
        static int n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_element, global::System.IntPtr native_viewPort, bool forceMeasure)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var element = global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.LayoutElement> (native_element, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var viewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewPort, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return __this.GetMeasuredSizeForElement (element, viewPort, forceMeasure);
        }

        [global::Android.Runtime.RegisterAttribute ("getMeasuredSizeForElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", "GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler")]
        protected override unsafe int GetMeasuredSizeForElement (global::Com.Devexpress.Dxlistview.Layouts.LayoutElement element, global::Android.Graphics.Rect viewPort, bool forceMeasure)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                // Either object argument may be null; it is then sent as a zero handle.
                __args [0] = new global::Java.Interop.JniArgumentValue ((element == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)element).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((viewPort == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)viewPort).Handle);
                __args [2] = new global::Java.Interop.JniArgumentValue (forceMeasure);
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getMeasuredSizeForElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", this, __args);
            } finally {
                // Both wrappers are kept reachable until Java returns, since only their handles
                // were passed.
                global::System.GC.KeepAlive (element);
                global::System.GC.KeepAlive (viewPort);
            }
        }

        static global::System.Delegate cb_getSize_Landroid_graphics_Rect_;
        static global::System.Delegate GetGetSize_Landroid_graphics_Rect_Handler ()
        {
            if (cb_getSize_Landroid_graphics_Rect_ == null)
                cb_getSize_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetSize_Landroid_graphics_Rect_);
            return cb_getSize_Landroid_graphics_Rect_;
        }

        /// <summary>
        /// Same steps as the getEndBound callback: wrap the borrowed frame, call the managed
        /// getSize, return the int as is.
        /// </summary>
        static int n_GetSize_Landroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_frame)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return __this.GetSize (frame);
        }

        [global::Android.Runtime.RegisterAttribute ("getSize", "(Landroid/graphics/Rect;)I", "GetGetSize_Landroid_graphics_Rect_Handler")]
        protected override unsafe int GetSize (global::Android.Graphics.Rect frame)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((frame == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)frame).Handle);
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getSize.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (frame);
            }
        }

        static global::System.Delegate cb_getStartBound_Landroid_graphics_Rect_;
        static global::System.Delegate GetGetStartBound_Landroid_graphics_Rect_Handler ()
        {
            if (cb_getStartBound_Landroid_graphics_Rect_ == null)
                cb_getStartBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetStartBound_Landroid_graphics_Rect_);
            return cb_getStartBound_Landroid_graphics_Rect_;
        }

        /// <summary>
        /// Same steps as getSize and getEndBound, for getStartBound; all three take a frame and
        /// return an int.
        /// </summary>
        static int n_GetStartBound_Landroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_frame)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return __this.GetStartBound (frame);
        }

        [global::Android.Runtime.RegisterAttribute ("getStartBound", "(Landroid/graphics/Rect;)I", "GetGetStartBound_Landroid_graphics_Rect_Handler")]
        protected override unsafe int GetStartBound (global::Android.Graphics.Rect frame)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((frame == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)frame).Handle);
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getStartBound.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (frame);
            }
        }

        static global::System.Delegate cb_makeLayoutCorrection_I;
        static global::System.Delegate GetMakeLayoutCorrection_IHandler ()
        {
            if (cb_makeLayoutCorrection_I == null)
                cb_makeLayoutCorrection_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_MakeLayoutCorrection_I);
            return cb_makeLayoutCorrection_I;
        }

        /// <summary>
        /// delta is a plain int and needs no wrapping; only the receiver is resolved.
        /// </summary>
        static global::System.IntPtr n_MakeLayoutCorrection_I (global::System.IntPtr jnienv, global::System.IntPtr native__this, int delta)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.MakeLayoutCorrection (delta));
        }

        [global::Android.Runtime.RegisterAttribute ("makeLayoutCorrection", "(I)Landroid/graphics/Point;", "GetMakeLayoutCorrection_IHandler")]
        protected override unsafe global::Android.Graphics.Point MakeLayoutCorrection (int delta)
        {
            // No try/finally here, because the only argument is an int and there is no wrapper to
            // keep alive.
            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (delta);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("makeLayoutCorrection.(I)Landroid/graphics/Point;", this, __args);
            // The Point wrapper owns the returned local reference; a zero handle gives null.
            return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        static global::System.Delegate cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
        static global::System.Delegate GetMeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler ()
        {
            if (cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ == null)
                cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_MeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_);
            return cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
        }

        /// <summary>
        /// Void callback: the managed override runs for its effect, and nothing is returned to
        /// Java.
        /// </summary>
        static void n_MeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_view, global::System.IntPtr native_availableSize)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var availableSize = global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.DXSize> (native_availableSize, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.MeasureView (view, availableSize);
        }

        /// <summary>
        /// Passes the view and the available size to Java without checking them; a null is sent as
        /// a zero handle.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("measureView", "(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", "GetMeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler")]
        protected override unsafe void MeasureView (global::Android.Views.View view, global::Com.Devexpress.Dxlistview.Core.DXSize availableSize)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue ((view == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)view).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((availableSize == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)availableSize).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("measureView.(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (view);
                global::System.GC.KeepAlive (availableSize);
            }
        }

        static global::System.Delegate cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_;
        static global::System.Delegate GetShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_Handler ()
        {
            if (cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ == null)
                cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_);
            return cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_;
        }

        /// <summary>
        /// Java calls this with both viewports as borrowed references; the managed bool result is
        /// returned to Java as is.
        /// </summary>
        static bool n_ShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_oldViewPort, global::System.IntPtr native_newViewPort)
        {
            var __this = global::Java.Lang.Object.GetObject<ComplexVerticalItemsLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var oldViewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_oldViewPort, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var newViewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_newViewPort, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return __this.ShouldUpdateLayoutElements (oldViewPort, newViewPort);
        }

        [global::Android.Runtime.RegisterAttribute ("shouldUpdateLayoutElements", "(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z", "GetShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_Handler")]
        protected override unsafe bool ShouldUpdateLayoutElements (global::Android.Graphics.Rect oldViewPort, global::Android.Graphics.Rect newViewPort)
        {
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue ((oldViewPort == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)oldViewPort).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((newViewPort == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)newViewPort).Handle);
                // The Java boolean comes back as a managed bool with no reference handling.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod ("shouldUpdateLayoutElements.(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z", this, __args);
            } finally {
                global::System.GC.KeepAlive (oldViewPort);
                global::System.GC.KeepAlive (newViewPort);
            }
        }

    }
}
