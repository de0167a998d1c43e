/*
 * Binds the native list view class and its DXLOrientation enum, and declares two empty Java-bound
 * interfaces. Every property accessor and method maps through Register to a Java method. Each one
 * goes through small helpers (GetBoolean, GetInt32, GetObject and three Set overloads) that call
 * the Java method nonvirtually by its "name.signature" key. The public constructor creates the
 * Java object only when the wrapper has no handle yet. Object-valued getters wrap the raw handle
 * they get back with GetObject, taking over the local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview {
	/// <summary>
	/// Wraps the native list view com.devexpress.dxlistview.DXListViewNative. Every member forwards
	/// to the Java instance.
	/// </summary>
	[Register ("com/devexpress/dxlistview/DXListViewNative", DoNotGenerateAcw=true)]
	public class DXListViewNative : global::Android.Views.View {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/DXListViewNative", typeof (DXListViewNative));

		/// <summary>
		/// Handle of the Java class reference held by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type
		/// to the runtime.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one.
		/// </summary>
		protected DXListViewNative (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe DXListViewNative (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";
			if (Handle != IntPtr.Zero)
				return;
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the context reachable until the JNI call is done, since only its raw
				// handle was passed.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Nonvirtual calls run this class's Java implementation even where a Java subclass
		/// overrides the method.
		/// </summary>
		unsafe bool GetBoolean (string __id) => _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
		unsafe int GetInt32 (string __id) => _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		/// <summary>
		/// Returns only the raw handle, so each caller must wrap it with GetObject and
		/// TransferLocalRef to own the local reference.
		/// </summary>
		unsafe IntPtr GetObject (string __id) => _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle;

		unsafe void Set (string __id, bool value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		unsafe void Set (string __id, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Null becomes a Java null, and KeepAlive holds the value until the JNI call returns.
		/// </summary>
		unsafe void Set (string __id, global::Java.Lang.Object value)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (value);
			}
		}

		public global::Com.Devexpress.Dxlistview.DXLOrientation Orientation {
			[Register ("getOrientation", "()Lcom/devexpress/dxlistview/DXLOrientation;", "")]
			get { return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.DXLOrientation> (GetObject ("getOrientation.()Lcom/devexpress/dxlistview/DXLOrientation;"), JniHandleOwnership.TransferLocalRef); }
			[Register ("setOrientation", "(Lcom/devexpress/dxlistview/DXLOrientation;)V", "")]
			set { Set ("setOrientation.(Lcom/devexpress/dxlistview/DXLOrientation;)V", value); }
		}

		/// <summary>
		/// MinItemSize, ItemSize, MinGroupItemSize, GroupItemSize and IndicatorColor each pair a
		/// Java "()I" getter with an "(I)V" setter.
		/// </summary>
		public int MinItemSize {
			[Register ("getMinItemSize", "()I", "")]
			get { return GetInt32 ("getMinItemSize.()I"); }
			[Register ("setMinItemSize", "(I)V", "")]
			set { Set ("setMinItemSize.(I)V", value); }
		}

		public int ItemSize {
			[Register ("getItemSize", "()I", "")]
			get { return GetInt32 ("getItemSize.()I"); }
			[Register ("setItemSize", "(I)V", "")]
			set { Set ("setItemSize.(I)V", value); }
		}

		public int MinGroupItemSize {
			[Register ("getMinGroupItemSize", "()I", "")]
			get { return GetInt32 ("getMinGroupItemSize.()I"); }
			[Register ("setMinGroupItemSize", "(I)V", "")]
			set { Set ("setMinGroupItemSize.(I)V", value); }
		}

		public int GroupItemSize {
			[Register ("getGroupItemSize", "()I", "")]
			get { return GetInt32 ("getGroupItemSize.()I"); }
			[Register ("setGroupItemSize", "(I)V", "")]
			set { Set ("setGroupItemSize.(I)V", value); }
		}

		public int IndicatorColor {
			[Register ("getIndicatorColor", "()I", "")]
			get { return GetInt32 ("getIndicatorColor.()I"); }
			[Register ("setIndicatorColor", "(I)V", "")]
			set { Set ("setIndicatorColor.(I)V", value); }
		}

		/// <summary>
		/// The boolean properties pair "()Z" getters with "(Z)V" setters; the Java getter names
		/// (is… or get…) are kept as they appear in the signatures.
		/// </summary>
		public bool PullToRefreshEnabled {
			[Register ("isPullToRefreshEnabled", "()Z", "")]
			get { return GetBoolean ("isPullToRefreshEnabled.()Z"); }
			[Register ("setPullToRefreshEnabled", "(Z)V", "")]
			set { Set ("setPullToRefreshEnabled.(Z)V", value); }
		}

		public bool LoadMoreEnabled {
			[Register ("isLoadMoreEnabled", "()Z", "")]
			get { return GetBoolean ("isLoadMoreEnabled.()Z"); }
			[Register ("setLoadMoreEnabled", "(Z)V", "")]
			set { Set ("setLoadMoreEnabled.(Z)V", value); }
		}

		public bool Refreshing {
			[Register ("isRefreshing", "()Z", "")]
			get { return GetBoolean ("isRefreshing.()Z"); }
			[Register ("setRefreshing", "(Z)V", "")]
			set { Set ("setRefreshing.(Z)V", value); }
		}

		public bool AllowCascadeUpdate {
			[Register ("getAllowCascadeUpdate", "()Z", "")]
			get { return GetBoolean ("getAllowCascadeUpdate.()Z"); }
			[Register ("setAllowCascadeUpdate", "(Z)V", "")]
			set { Set ("setAllowCascadeUpdate.(Z)V", value); }
		}

		public bool ScrollBarVisible {
			[Register ("isScrollBarVisible", "()Z", "")]
			get { return GetBoolean ("isScrollBarVisible.()Z"); }
			[Register ("setScrollBarVisible", "(Z)V", "")]
			set { Set ("setScrollBarVisible.(Z)V", value); }
		}

		public global::Com.Devexpress.Dxlistview.Core.IDXListItemViewProvider ItemsViewProvider {
			[Register ("getItemsViewProvider", "()Lcom/devexpress/dxlistview/core/DXListItemViewProvider;", "")]
			get { return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.IDXListItemViewProvider> (GetObject ("getItemsViewProvider.()Lcom/devexpress/dxlistview/core/DXListItemViewProvider;"), JniHandleOwnership.TransferLocalRef); }
			[Register ("setItemsViewProvider", "(Lcom/devexpress/dxlistview/core/DXListItemViewProvider;)V", "")]
			set { Set ("setItemsViewProvider.(Lcom/devexpress/dxlistview/core/DXListItemViewProvider;)V", (global::Java.Lang.Object) value); }
		}

		public global::Com.Devexpress.Dxlistview.IListViewListener Listener {
			[Register ("getListener", "()Lcom/devexpress/dxlistview/ListViewListener;", "")]
			get { return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.IListViewListener> (GetObject ("getListener.()Lcom/devexpress/dxlistview/ListViewListener;"), JniHandleOwnership.TransferLocalRef); }
			[Register ("setListener", "(Lcom/devexpress/dxlistview/ListViewListener;)V", "")]
			set { Set ("setListener.(Lcom/devexpress/dxlistview/ListViewListener;)V", (global::Java.Lang.Object) value); }
		}

		[Register ("updateItems", "()V", "")]
		public unsafe void UpdateItems ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("updateItems.()V", this, null);
		}

		[Register ("rebuild", "()V", "")]
		public unsafe void Rebuild ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("rebuild.()V", this, null);
		}

		[Register ("scrollToItem", "(I)V", "")]
		public void ScrollToItem (int index) => Set ("scrollToItem.(I)V", index);

		[Register ("moveItem", "(IILjava/lang/Runnable;Z)V", "")]
		public unsafe void MoveItem (int fromIndex, int toIndex, global::Java.Lang.IRunnable completeAction, bool animate)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (fromIndex);
				__args [1] = new JniArgumentValue (toIndex);
				__args [2] = new JniArgumentValue (completeAction == null ? IntPtr.Zero : completeAction.Handle);
				__args [3] = new JniArgumentValue (animate);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("moveItem.(IILjava/lang/Runnable;Z)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (completeAction);
			}
		}
	}

	/// <summary>
	/// Wraps the Java enum com.devexpress.dxlistview.DXLOrientation.
	/// </summary>
	[Register ("com/devexpress/dxlistview/DXLOrientation", DoNotGenerateAcw=true)]
	public sealed class DXLOrientation : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/DXLOrientation", typeof (DXLOrientation));

		[Register ("VERTICAL")]
		public static DXLOrientation Vertical {
			// Each read fetches the enum constant through JNI and wraps the local reference it
			// returns.
			get { return global::Java.Lang.Object.GetObject<DXLOrientation> (_members.StaticFields.GetObjectValue ("VERTICAL.Lcom/devexpress/dxlistview/DXLOrientation;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register ("HORIZONTAL")]
		public static DXLOrientation Horizontal {
			get { return global::Java.Lang.Object.GetObject<DXLOrientation> (_members.StaticFields.GetObjectValue ("HORIZONTAL.Lcom/devexpress/dxlistview/DXLOrientation;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Internal, so callers reach values only through Vertical and Horizontal.
		/// </summary>
		internal DXLOrientation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[Register ("com/devexpress/dxlistview/VirtualScrollView", "", "")]
	public partial interface IVirtualScrollView : IJavaObject {
	}

	[Register ("com/devexpress/dxlistview/LoadMoreActionProvider", "", "")]
	public partial interface ILoadMoreActionProvider : IJavaObject {
	}
}
