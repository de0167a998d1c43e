/*
 * Exposes a Java layout class to managed code as a subclass of ComplexItemsLayout, and forwards
 * each protected layout method across JNI in both directions. Calls from C# pack their arguments
 * into a stack buffer and look the Java method up in the shared _members table by a
 * name-plus-signature key. They invoke it there and wrap any returned object. Calls from Java
 * enter through the static n_ methods. The delegates for those methods are built lazily by the
 * Get…Handler methods named in each Register attribute, and each n_ method rebuilds managed
 * wrappers for the incoming JNI handles before dispatching to the virtual method, so a managed
 * override runs. The static _members table is the one piece of state that every member shares.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview.Layouts
{
	/// <summary>
	/// Binding for regular java class com.devexpress.dxlistview.layouts.ComplexHorizontalItemsLayout.
	/// </summary>
	[global::Android.Runtime.Register ("com/devexpress/dxlistview/layouts/ComplexHorizontalItemsLayout", DoNotGenerateAcw=true)]
	public class ComplexHorizontalItemsLayout : global::Com.Devexpress.Dxlistview.Layouts.ComplexItemsLayout {
		/// <summary>
		/// JNI class handle of the bound Java class, read from the shared _members table. The new
		/// modifier hides the base class's class_ref, so code that asks this type gets this Java
		/// class rather than the parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's own table makes the inherited invocation helpers resolve method
		/// IDs against this Java class instead of against ComplexItemsLayout.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		/// <summary>
		/// Reports this class's JNI handle as the dispatch threshold for the Java.Lang.Object base,
		/// taken from the same table as class_ref so the two cannot disagree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the type recorded in _members, which is this
		/// class and not the runtime type of a subclass instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference or only borrows it.
		/// </summary>
		protected ComplexHorizontalItemsLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ComplexHorizontalItemsLayout () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor that takes no arguments and returns void.
			const string __id = "()V";

			// A handle is already present when the Java object was created first and the runtime
			// is now building its managed peer; in that case no second Java instance is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass create an instance of its own Java type
			// rather than of this class; null means the constructor gets no arguments.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// TransferLocalRef makes this wrapper take ownership of the local reference from
			// StartCreateInstance, which binds the Java object to this managed instance before
			// creation is finished.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of calculateFrameWithCurrentOffset; it stays
		/// null until the handler below first runs.
		/// </summary>
		static Delegate cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
#pragma warning disable 0169
		/// <summary>
		/// Reached only through the name given in the Register attribute of
		/// CalculateFrameWithCurrentOffset, which is why the unused-member warning is suppressed
		/// around it. It builds the wrapping delegate on the first request and returns the same one
		/// afterward.
		/// </summary>
		static Delegate GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler ()
		{
			if (cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ == null)
				cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_L) n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_);
			return cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
		}

		/// <summary>
		/// Entry point when Java calls calculateFrameWithCurrentOffset on an object that has a
		/// managed peer. DoNotTransfer borrows the caller's references instead of owning them. The
		/// call goes through the virtual method, so Java receives the result of any managed
		/// override.
		/// </summary>
		static IntPtr n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, int currentOffset, int itemSize, IntPtr native_viewport)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect viewport = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewport, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect __ret = __this.CalculateFrameWithCurrentOffset (currentOffset, itemSize, viewport);
			// ToLocalJniHandle hands back a new local reference for Java to own; a null result
			// becomes a null handle.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("calculateFrameWithCurrentOffset", "(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", "GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler")]
		protected override unsafe global::Android.Graphics.Rect CalculateFrameWithCurrentOffset (int currentOffset, int itemSize, global::Android.Graphics.Rect viewport)
		{
			// Lookup key of the form name.signature: (IILandroid/graphics/Rect;) means two ints
			// and a Rect, and the trailing Landroid/graphics/Rect; is the return type.
			const string __id = "calculateFrameWithCurrentOffset.(IILandroid/graphics/Rect;)Landroid/graphics/Rect;";
			try {
				// One slot per Java parameter, in signature order; stackalloc keeps the buffer on
				// the stack for the duration of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (currentOffset);
				__args [1] = new JniArgumentValue (itemSize);
				// A null managed Rect is passed to Java as a null reference.
				__args [2] = new JniArgumentValue ((viewport == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewport).Handle);
				// For an exact instance of this class, the Java method is called virtually. For a
				// managed subclass, the members table calls this class's Java implementation
				// non-virtually, so an override that calls base does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets the returned wrapper own, and later release, the local
				// reference produced by the call.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the viewport wrapper reachable until the Java call returns, so garbage
				// collection cannot release its Java handle partway through the call.
				global::System.GC.KeepAlive (viewport);
			}
		}

		/// <summary>
		/// Lazily built delegate for Java-to-managed calls of calculateLayoutContentSize, filled in
		/// by the handler below.
		/// </summary>
		static Delegate cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate GetCalculateLayoutContentSize_IIILandroid_graphics_Rect_Handler ()
		{
			if (cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_ == null)
				cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIL_L) n_CalculateLayoutContentSize_IIILandroid_graphics_Rect_);
			return cb_calculateLayoutContentSize_IIILandroid_graphics_Rect_;
		}

		/// <summary>
		/// Java-to-managed entry for calculateLayoutContentSize. The three ints arrive unchanged,
		/// and only the viewport handle needs wrapping before the virtual call.
		/// </summary>
		static IntPtr n_CalculateLayoutContentSize_IIILandroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, int offset, int avgItemSize, int remainingItemsCount, IntPtr native_viewPort)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect viewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewPort, JniHandleOwnership.DoNotTransfer);
			global::Com.Devexpress.Dxlistview.Core.DXSize __ret = __this.CalculateLayoutContentSize (offset, avgItemSize, remainingItemsCount, viewPort);
			// The DXSize result goes back as a fresh local reference, or as a null handle if the
			// override returns null.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("calculateLayoutContentSize", "(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;", "GetCalculateLayoutContentSize_IIILandroid_graphics_Rect_Handler")]
		protected override unsafe global::Com.Devexpress.Dxlistview.Core.DXSize CalculateLayoutContentSize (int offset, int avgItemSize, int remainingItemsCount, global::Android.Graphics.Rect viewPort)
		{
			// Signature: three ints and a Rect go in, and a DXSize object comes out.
			const string __id = "calculateLayoutContentSize.(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;";
			try {
				// The four slots match offset, avgItemSize, remainingItemsCount and viewPort, in
				// that order. The first three are all ints, so swapping them would pass values to
				// the wrong Java parameters without any type error.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (offset);
				__args [1] = new JniArgumentValue (avgItemSize);
				__args [2] = new JniArgumentValue (remainingItemsCount);
				__args [3] = new JniArgumentValue ((viewPort == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewPort).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned DXSize wrapper takes ownership of the local reference from the
				// call.
				return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.DXSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds the viewport wrapper alive until after the Java method has finished using
				// its handle.
				global::System.GC.KeepAlive (viewPort);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getEndBound, created on first use by the handler
		/// below.
		/// </summary>
		static Delegate cb_getEndBound_Landroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate GetGetEndBound_Landroid_graphics_Rect_Handler ()
		{
			if (cb_getEndBound_Landroid_graphics_Rect_ == null)
				cb_getEndBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetEndBound_Landroid_graphics_Rect_);
			return cb_getEndBound_Landroid_graphics_Rect_;
		}

		/// <summary>
		/// Returns the int straight back to Java; a primitive result needs no handle conversion.
		/// </summary>
		static int n_GetEndBound_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_frame)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetEndBound (frame);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getEndBound", "(Landroid/graphics/Rect;)I", "GetGetEndBound_Landroid_graphics_Rect_Handler")]
		protected override unsafe int GetEndBound (global::Android.Graphics.Rect frame)
		{
			const string __id = "getEndBound.(Landroid/graphics/Rect;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
				// The Int32 variant returns the Java int as a plain value, so no wrapper or
				// reference ownership follows.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (frame);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getMeasuredSizeForElement; the marshal type PPLLZ_I
		/// describes two object handles, a boolean and an int result.
		/// </summary>
		static Delegate cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
#pragma warning disable 0169
		static Delegate GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler ()
		{
			if (cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z == null)
				cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_I) n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z);
			return cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
		}

		/// <summary>
		/// forceMeasure arrives already converted from the Java boolean. The element and viewport
		/// handles are borrowed rather than owned before the virtual call.
		/// </summary>
		static int n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_element, IntPtr native_viewport, bool forceMeasure)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Devexpress.Dxlistview.Layouts.LayoutElement element = global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.LayoutElement> (native_element, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect viewport = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewport, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetMeasuredSizeForElement (element, viewport, forceMeasure);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getMeasuredSizeForElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", "GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler")]
		protected override unsafe int GetMeasuredSizeForElement (global::Com.Devexpress.Dxlistview.Layouts.LayoutElement element, global::Android.Graphics.Rect viewport, bool forceMeasure)
		{
			const string __id = "getMeasuredSizeForElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((element == null) ? IntPtr.Zero : ((global::Java.Lang.Object) element).Handle);
				__args [1] = new JniArgumentValue ((viewport == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewport).Handle);
				__args [2] = new JniArgumentValue (forceMeasure);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Both object arguments are kept alive until the call ends; forceMeasure is a
				// value and needs no such guard.
				global::System.GC.KeepAlive (element);
				global::System.GC.KeepAlive (viewport);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getSize, shared by every instance because it is
		/// static.
		/// </summary>
		static Delegate cb_getSize_Landroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate GetGetSize_Landroid_graphics_Rect_Handler ()
		{
			if (cb_getSize_Landroid_graphics_Rect_ == null)
				cb_getSize_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetSize_Landroid_graphics_Rect_);
			return cb_getSize_Landroid_graphics_Rect_;
		}

		/// <summary>
		/// Wraps the borrowed frame handle and returns the managed int result to Java unchanged.
		/// </summary>
		static int n_GetSize_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_frame)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetSize (frame);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getSize", "(Landroid/graphics/Rect;)I", "GetGetSize_Landroid_graphics_Rect_Handler")]
		protected override unsafe int GetSize (global::Android.Graphics.Rect frame)
		{
			// Same shape as getEndBound: one Rect goes in and an int comes out.
			const string __id = "getSize.(Landroid/graphics/Rect;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (frame);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getStartBound, built once and reused.
		/// </summary>
		static Delegate cb_getStartBound_Landroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate GetGetStartBound_Landroid_graphics_Rect_Handler ()
		{
			if (cb_getStartBound_Landroid_graphics_Rect_ == null)
				cb_getStartBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetStartBound_Landroid_graphics_Rect_);
			return cb_getStartBound_Landroid_graphics_Rect_;
		}

		static int n_GetStartBound_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_frame)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect frame = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_frame, JniHandleOwnership.DoNotTransfer);
			// Dispatches through the virtual method, so a managed subclass override decides the
			// value Java receives.
			int __ret = __this.GetStartBound (frame);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getStartBound", "(Landroid/graphics/Rect;)I", "GetGetStartBound_Landroid_graphics_Rect_Handler")]
		protected override unsafe int GetStartBound (global::Android.Graphics.Rect frame)
		{
			const string __id = "getStartBound.(Landroid/graphics/Rect;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
				// The int from Java is returned directly; a null frame was passed as a null
				// reference.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (frame);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of makeLayoutCorrection; PPI_L means one int goes in and
		/// an object comes out.
		/// </summary>
		static Delegate cb_makeLayoutCorrection_I;
#pragma warning disable 0169
		static Delegate GetMakeLayoutCorrection_IHandler ()
		{
			if (cb_makeLayoutCorrection_I == null)
				cb_makeLayoutCorrection_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_MakeLayoutCorrection_I);
			return cb_makeLayoutCorrection_I;
		}

		/// <summary>
		/// delta is the only argument, and the Point result is returned to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_MakeLayoutCorrection_I (IntPtr jnienv, IntPtr native__this, int delta)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Point __ret = __this.MakeLayoutCorrection (delta);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("makeLayoutCorrection", "(I)Landroid/graphics/Point;", "GetMakeLayoutCorrection_IHandler")]
		protected override unsafe global::Android.Graphics.Point MakeLayoutCorrection (int delta)
		{
			const string __id = "makeLayoutCorrection.(I)Landroid/graphics/Point;";
			// There is no try/finally here because the only argument is an int, so no wrapper must
			// be kept alive during the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (delta);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The caller receives a managed Point that owns the Java result's local reference; a
			// null Java result comes back as null.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java calls of measureView; PPLL_V means two object handles go in and
		/// nothing is returned.
		/// </summary>
		static Delegate cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
#pragma warning disable 0169
		static Delegate GetMeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler ()
		{
			if (cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ == null)
				cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_MeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_);
			return cb_measureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
		}

		/// <summary>
		/// Void callback: after the managed MeasureView runs, nothing is returned to Java.
		/// </summary>
		static void n_MeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_availableSize)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::Com.Devexpress.Dxlistview.Core.DXSize availableSize = global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.DXSize> (native_availableSize, JniHandleOwnership.DoNotTransfer);
			__this.MeasureView (view, availableSize);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("measureView", "(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", "GetMeasureView_Landroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler")]
		protected override unsafe void MeasureView (global::Android.Views.View view, global::Com.Devexpress.Dxlistview.Core.DXSize availableSize)
		{
			// The V after the parameters marks a void return, which matches the
			// InvokeVirtualVoidMethod call below.
			const string __id = "measureView.(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((availableSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) availableSize).Handle);
				// Any measurement result is left on the Java side, because the method returns
				// nothing.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (availableSize);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of shouldUpdateLayoutElements; PPLL_Z means two object
		/// handles go in and a boolean comes out.
		/// </summary>
		static Delegate cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate GetShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_Handler ()
		{
			if (cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ == null)
				cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_);
			return cb_shouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_;
		}

		/// <summary>
		/// Wraps both viewport handles as borrowed Rects and passes the managed bool result
		/// straight back.
		/// </summary>
		static bool n_ShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldViewPort, IntPtr native_newViewPort)
		{
			var __this = global::Java.Lang.Object.GetObject<ComplexHorizontalItemsLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect oldViewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_oldViewPort, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Rect newViewPort = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_newViewPort, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ShouldUpdateLayoutElements (oldViewPort, newViewPort);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("shouldUpdateLayoutElements", "(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z", "GetShouldUpdateLayoutElements_Landroid_graphics_Rect_Landroid_graphics_Rect_Handler")]
		protected override unsafe bool ShouldUpdateLayoutElements (global::Android.Graphics.Rect oldViewPort, global::Android.Graphics.Rect newViewPort)
		{
			// The Z return is read through InvokeVirtualBooleanMethod and arrives as a managed
			// bool.
			const string __id = "shouldUpdateLayoutElements.(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((oldViewPort == null) ? IntPtr.Zero : ((global::Java.Lang.Object) oldViewPort).Handle);
				__args [1] = new JniArgumentValue ((newViewPort == null) ? IntPtr.Zero : ((global::Java.Lang.Object) newViewPort).Handle);
				// The old and new viewports keep their order; swapping them would reverse the
				// comparison the Java side makes.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (oldViewPort);
				global::System.GC.KeepAlive (newViewPort);
			}
		}

		/// <summary>
		/// The single members table used by every member above. It holds the JNI class name used to
		/// find the Java class and caches the method IDs looked up by the name.signature keys. The
		/// typeof argument ties the table to this managed type for dispatch decisions.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/layouts/ComplexHorizontalItemsLayout", typeof (ComplexHorizontalItemsLayout));
	}
}
