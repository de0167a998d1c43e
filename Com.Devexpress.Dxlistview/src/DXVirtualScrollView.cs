/*
 * Wraps an existing Java scroll-view object so C# code can drive it through JNI. Its properties
 * and methods pack their arguments into a stack-allocated JNI argument buffer. They then call the
 * matching Java method through the shared _members table, looked up by a "name.signature" id, and
 * turn any returned Java reference back into a managed wrapper. Some members use nonvirtual
 * invocation, which binds to this Java class's own method. Others use abstract invocation, which
 * dispatches through the Java object's runtime class. Calls that take object arguments keep those
 * arguments alive until the Java call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview {
	/// <summary>
	/// Binds this managed type to the Java class at the given JNI path; DoNotGenerateAcw tells the
	/// Android build not to emit a Java callable wrapper, so the Java class must already exist in
	/// the app.
	/// </summary>
	[Android.Runtime.Register("com/devexpress/dxlistview/DXVirtualScrollView", DoNotGenerateAcw=true)]
	public sealed class DXVirtualScrollView : Java.Lang.Object, IVirtualScrollView, ILoadMoreActionProvider {
		/// <summary>
		/// Single per-type table that resolves and caches Java method IDs by their "name.signature"
		/// string; every JNI call below goes through it, so the class name here must match the
		/// Register attribute exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/DXVirtualScrollView", typeof (DXVirtualScrollView));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the cached peer type; it returns the same
		/// value as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the Android runtime which Java class and which
		/// managed type this wrapper stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which is DXVirtualScrollView itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor takes an existing Java reference plus an ownership mode, so managed
		/// instances come only from wrapping Java objects, for example through GetObject, and never
		/// create a new Java object.
		/// </summary>
		internal DXVirtualScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Get and set both use nonvirtual invocation, which runs the Java method declared on this
		/// exact class even if the runtime object's class overrides it.
		/// </summary>
		public unsafe bool AllowCascadeUpdate {
			[Android.Runtime.Register ("getAllowCascadeUpdate", "()Z", "")]
			get {
				const string __id = "getAllowCascadeUpdate.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[Android.Runtime.Register ("setAllowCascadeUpdate", "(Z)V", "")]
			set {
				const string __id = "setAllowCascadeUpdate.(Z)V";
				// One-slot argument buffer on the stack; it needs the unsafe context and is
				// released when the setter returns, so no heap allocation happens per call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public unsafe int IndicatorColor {
			[Android.Runtime.Register ("getIndicatorColor", "()I", "")]
			get {
				const string __id = "getIndicatorColor.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[Android.Runtime.Register ("setIndicatorColor", "(I)V", "")]
			set {
				const string __id = "setIndicatorColor.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Abstract invocation dispatches virtually, so the Java object's runtime class chooses
		/// which isVertical implementation runs.
		/// </summary>
		public unsafe bool IsVertical {
			[Android.Runtime.Register ("isVertical", "()Z", "")]
			get {
				const string __id = "isVertical.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public unsafe int ItemsCount {
			[Android.Runtime.Register ("getItemsCount", "()I", "")]
			get {
				const string __id = "getItemsCount.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// The JNI signature names the Java type DXListItemViewProvider, while the managed side
		/// exposes the interface IDXListItemViewProvider.
		/// </summary>
		public unsafe global::Com.Devexpress.Dxlistview.Core.IDXListItemViewProvider ItemsViewProvider {
			[Android.Runtime.Register ("getItemsViewProvider", "()Lcom/devexpress/dxlistview/core/DXListItemViewProvider;", "")]
			get {
				const string __id = "getItemsViewProvider.()Lcom/devexpress/dxlistview/core/DXListItemViewProvider;";
				// TransferLocalRef hands the returned local reference to GetObject, which takes
				// ownership of it and returns the managed wrapper for that Java object, or null
				// when Java returned null.
				return Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.IDXListItemViewProvider>(_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Android.Runtime.Register ("setItemsViewProvider", "(Lcom/devexpress/dxlistview/core/DXListItemViewProvider;)V", "")]
			set {
				const string __id = "setItemsViewProvider.(Lcom/devexpress/dxlistview/core/DXListItemViewProvider;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The interface value is cast to Java.Lang.Object to reach its handle; an
					// implementation that is not a Java.Lang.Object makes this cast throw
					// InvalidCastException, while null is passed to Java as a null reference.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed wrapper reachable until the Java call finishes, so its
					// finalizer cannot release the handle that was just passed to Java.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// ComplexItemsLayout is a class type, so its Handle is read directly without the cast the
		/// interface-typed properties need.
		/// </summary>
		public unsafe global::Com.Devexpress.Dxlistview.Layouts.ComplexItemsLayout Layout {
			[Android.Runtime.Register ("getLayout", "()Lcom/devexpress/dxlistview/layouts/ComplexItemsLayout;", "")]
			get {
				const string __id = "getLayout.()Lcom/devexpress/dxlistview/layouts/ComplexItemsLayout;";
				return Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.ComplexItemsLayout>(_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Android.Runtime.Register ("setLayout", "(Lcom/devexpress/dxlistview/layouts/ComplexItemsLayout;)V", "")]
			set {
				const string __id = "setLayout.(Lcom/devexpress/dxlistview/layouts/ComplexItemsLayout;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as ItemsViewProvider: interface-typed, cast to Java.Lang.Object
		/// for the handle, and passed as null when the value is null.
		/// </summary>
		public unsafe global::Com.Devexpress.Dxlistview.IListViewListener Listener {
			[Android.Runtime.Register ("getListener", "()Lcom/devexpress/dxlistview/ListViewListener;", "")]
			get {
				const string __id = "getListener.()Lcom/devexpress/dxlistview/ListViewListener;";
				return Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.IListViewListener>(_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Android.Runtime.Register ("setListener", "(Lcom/devexpress/dxlistview/ListViewListener;)V", "")]
			set {
				const string __id = "setListener.(Lcom/devexpress/dxlistview/ListViewListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe bool LoadMoreEnabled {
			[Android.Runtime.Register ("isLoadMoreEnabled", "()Z", "")]
			get {
				const string __id = "isLoadMoreEnabled.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[Android.Runtime.Register ("setLoadMoreEnabled", "(Z)V", "")]
			set {
				const string __id = "setLoadMoreEnabled.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-only, and dispatched virtually; the result is wrapped from the returned Java
		/// object.
		/// </summary>
		public unsafe global::Com.Devexpress.Dxlistview.Core.MotionDirection MotionDirection {
			[Android.Runtime.Register ("getMotionDirection", "()Lcom/devexpress/dxlistview/core/MotionDirection;", "")]
			get {
				const string __id = "getMotionDirection.()Lcom/devexpress/dxlistview/core/MotionDirection;";
				return Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.MotionDirection>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe bool PullToRefreshEnabled {
			[Android.Runtime.Register ("isPullToRefreshEnabled", "()Z", "")]
			get {
				const string __id = "isPullToRefreshEnabled.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[Android.Runtime.Register ("setPullToRefreshEnabled", "(Z)V", "")]
			set {
				const string __id = "setPullToRefreshEnabled.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public unsafe bool Refreshing {
			[Android.Runtime.Register ("isRefreshing", "()Z", "")]
			get {
				const string __id = "isRefreshing.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[Android.Runtime.Register ("setRefreshing", "(Z)V", "")]
			set {
				const string __id = "setRefreshing.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public unsafe bool ScrollBarVisible {
			[Android.Runtime.Register ("isScrollBarVisible", "()Z", "")]
			get {
				const string __id = "isScrollBarVisible.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[Android.Runtime.Register ("setScrollBarVisible", "(Z)V", "")]
			set {
				const string __id = "setScrollBarVisible.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-only and dispatched virtually; the returned Rect is a managed wrapper for whatever
		/// Rect the Java method returns.
		/// </summary>
		public unsafe global::Android.Graphics.Rect Viewport {
			[Android.Runtime.Register ("getViewport", "()Landroid/graphics/Rect;", "")]
			get {
				const string __id = "getViewport.()Landroid/graphics/Rect;";
				return Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Dispatched virtually; returns the Java boolean from canLoadMore unchanged.
		/// </summary>
		[Register ("canLoadMore", "()Z", "")]
		public unsafe bool CanLoadMore () {
			const string __id = "canLoadMore.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		[Register ("canPullToRefresh", "()Z", "")]
		public unsafe bool CanPullToRefresh () {
			const string __id = "canPullToRefresh.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		[Register ("canScrollUp", "()Z", "")]
		public unsafe bool CanScrollUp () {
			const string __id = "canScrollUp.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Forwards to Java layout(int, int, int, int); the four edges are placed into slots 0 to 3
		/// in the order left, top, right, bottom, matching "(IIII)V".
		/// </summary>
		[Register ("layout", "(IIII)V", "")]
		public unsafe void InvokeLayout (int left, int top, int right, int bottom) {
			const string __id = "layout.(IIII)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (left);
			__args [1] = new JniArgumentValue (top);
			__args [2] = new JniArgumentValue (right);
			__args [3] = new JniArgumentValue (bottom);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Takes no arguments and returns nothing, so it passes a null argument pointer.
		/// </summary>
		[Register ("layoutSubviews", "()V", "")]
		public unsafe void LayoutSubviews () {
			const string __id = "layoutSubviews.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Both arguments are passed through unchanged as Android packed measure specs, which
		/// combine a mode and a size in one int, to Java measure(int, int).
		/// </summary>
		[Register ("measure", "(II)V", "")]
		public unsafe void Measure (int widthMeasureSpec, int heightMeasureSpec) {
			const string __id = "measure.(II)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (widthMeasureSpec);
			__args [1] = new JniArgumentValue (heightMeasureSpec);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Returns a managed wrapper for the LayoutResult the Java method produces.
		/// </summary>
		[Register ("measureSubviews", "()Lcom/devexpress/dxlistview/layouts/LayoutResult;", "")]
		public unsafe global::Com.Devexpress.Dxlistview.Layouts.LayoutResult MeasureSubviews () {
			const string __id = "measureSubviews.()Lcom/devexpress/dxlistview/layouts/LayoutResult;";
			return Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.LayoutResult>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The signature "(IILjava/lang/Runnable;Z)V" reads as int fromIndex, int toIndex, Runnable
		/// completeAction, boolean animate, returning void, which is why the four slots are filled
		/// in that order.
		/// </summary>
		[Register ("moveItem", "(IILjava/lang/Runnable;Z)V", "")]
		public unsafe void MoveItem (int fromIndex, int toIndex, global::Java.Lang.IRunnable completeAction, bool animate) {
			const string __id = "moveItem.(IILjava/lang/Runnable;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (fromIndex);
				__args [1] = new JniArgumentValue (toIndex);
				// The callback is cast to Java.Lang.Object before the null test, so a non-null
				// IRunnable that is not a Java.Lang.Object throws InvalidCastException here, while
				// a null callback becomes a Java null.
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) completeAction) == null ? IntPtr.Zero : ((global::Java.Lang.Object) completeAction).Handle);
				__args [3] = new JniArgumentValue (animate);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the callback wrapper alive only for the duration of the moveItem call
				// itself.
				global::System.GC.KeepAlive (completeAction);
			}
		}

		[Register ("onAutoScroll", "()V", "")]
		public unsafe void OnAutoScroll () {
			const string __id = "onAutoScroll.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Passes a single int to Java overScrolledX using virtual dispatch; the overScrolledY
		/// method below does the same for the vertical axis.
		/// </summary>
		[Register ("overScrolledX", "(I)V", "")]
		public unsafe void OverScrolledX (int scrollX) {
			const string __id = "overScrolledX.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (scrollX);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[Register ("overScrolledY", "(I)V", "")]
		public unsafe void OverScrolledY (int scrollY) {
			const string __id = "overScrolledY.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (scrollY);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// The MotionEvent is passed by handle, with null becoming a Java null, and the boolean the
		/// Java method returns is passed back as is.
		/// </summary>
		[Register ("processTouchEvent", "(Landroid/view/MotionEvent;)Z", "")]
		public unsafe bool ProcessTouchEvent (global::Android.Views.MotionEvent e) {
			const string __id = "processTouchEvent.(Landroid/view/MotionEvent;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object)e).Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (e);
			}
		}

		/// <summary>
		/// Passes both deltas in the order dx then dy to Java scrollBy(int, int); ScrollTo below
		/// passes x and y the same way.
		/// </summary>
		[Register ("scrollBy", "(II)V", "")]
		public unsafe void ScrollBy (int dx, int dy) {
			const string __id = "scrollBy.(II)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (dx);
			__args [1] = new JniArgumentValue (dy);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[Register ("scrollTo", "(II)V", "")]
		public unsafe void ScrollTo (int x, int y) {
			const string __id = "scrollTo.(II)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (x);
			__args [1] = new JniArgumentValue (y);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Unlike the other scroll calls, this one uses nonvirtual invocation, so it always runs
		/// this class's own scrollToItem.
		/// </summary>
		[Register ("scrollToItem", "(I)V", "")]
		public unsafe void ScrollToItem (int index) {
			const string __id = "scrollToItem.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Virtually dispatched, with a single int argument, like SetContentOffsetY.
		/// </summary>
		[Register ("setContentOffsetX", "(I)V", "")]
		public unsafe void SetContentOffsetX (int offsetX) {
			const string __id = "setContentOffsetX.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (offsetX);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[Register ("setContentOffsetY", "(I)V", "")]
		public unsafe void SetContentOffsetY (int offsetY) {
			const string __id = "setContentOffsetY.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (offsetY);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Takes one offset rather than an x and y pair, matching the Java signature "(I)V".
		/// </summary>
		[Register ("smoothScrollBy", "(I)V", "")]
		public unsafe void SmoothScrollBy (int offset) {
			const string __id = "smoothScrollBy.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (offset);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// StartLoadMore and StartPullToRefresh take no arguments and are dispatched virtually.
		/// </summary>
		[Register ("startLoadMore", "()V", "")]
		public unsafe void StartLoadMore () {
			const string __id = "startLoadMore.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[Register ("startPullToRefresh", "()V", "")]
		public unsafe void StartPullToRefresh () {
			const string __id = "startPullToRefresh.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// The input Point is kept alive in the finally block while Java runs, and the Point Java
		/// returns is wrapped through TransferLocalRef, so the result is a managed wrapper for the
		/// Java method's return value.
		/// </summary>
		[Register ("transformPoint", "(Landroid/graphics/Point;)Landroid/graphics/Point;", "")]
		public unsafe global::Android.Graphics.Point TransformPoint (global::Android.Graphics.Point point) {
			const string __id = "transformPoint.(Landroid/graphics/Point;)Landroid/graphics/Point;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object)point).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Builds an IListViewListenerImplementor and passes this view to its constructor.
		/// </summary>
		IListViewListenerImplementor __CreateIListViewListenerImplementor ()
		{
			return new IListViewListenerImplementor (this);
		}
	}
}
