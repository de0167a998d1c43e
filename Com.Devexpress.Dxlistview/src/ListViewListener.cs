/*
 * Declares the listener the list calls for drag and drop, taps, pull-to-refresh and load-more,
 * plus two implementations. The invoker forwards each call to a Java object over JNI, packing int
 * arguments from a params array and choosing the boolean or void call by the signature's ending.
 * The implementor is a Java-visible object whose methods call optional managed delegates; when a
 * delegate is unset it answers false or does nothing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview {
	/// <summary>
	/// What the native list asks and tells its owner: drag and drop, item taps, pull-to-refresh and
	/// load-more.
	/// </summary>
	[Register ("com/devexpress/dxlistview/ListViewListener", "", "Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
	public partial interface IListViewListener : IJavaObject {
		[Register ("canStartDrag", "(I)Z", "GetCanStartDrag_IHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		bool CanStartDrag (int sourceIndex);

		[Register ("canDrop", "(II)Z", "GetCanDrop_IIHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		bool CanDrop (int sourceIndex, int targetIndex);

		[Register ("drop", "(II)V", "GetDrop_IIHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		void Drop (int sourceIndex, int targetIndex);

		[Register ("itemTap", "(I)V", "GetItemTap_IHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		void ItemTap (int visibleIndex);

		[Register ("canPullToRefresh", "()Z", "GetCanPullToRefreshHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		bool CanPullToRefresh ();

		[Register ("pullToRefresh", "()V", "GetPullToRefreshHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		void PullToRefresh ();

		[Register ("canLoadMore", "()Z", "GetCanLoadMoreHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		bool CanLoadMore ();

		[Register ("loadMore", "()V", "GetLoadMoreHandler:Com.Devexpress.Dxlistview.IListViewListenerInvoker")]
		void LoadMore ();
	}

	/// <summary>
	/// Calls a listener that lives on the Java side.
	/// </summary>
	[Register ("com/devexpress/dxlistview/ListViewListener", DoNotGenerateAcw=true)]
	internal partial class IListViewListenerInvoker : global::Java.Lang.Object, IListViewListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/ListViewListener", typeof (IListViewListenerInvoker));

		/// <summary>
		/// Wraps a Java object that implements the listener; transfer decides who owns the JNI
		/// reference.
		/// </summary>
		public IListViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The array has one slot per int, so the no-argument methods pass an empty one. A ")Z"
		/// signature goes to the boolean call and returns a boxed bool; anything else goes to the
		/// void call and returns null. Example: Call("canDrop.(II)Z", 3, 5) sends two ints and
		/// returns the boxed answer that CanDrop unboxes. Only int arguments and boolean or void
		/// returns fit this helper.
		/// </summary>
		unsafe object Call (string __id, params int [] values)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [values.Length];
			for (int i = 0; i < values.Length; i++)
				__args [i] = new JniArgumentValue (values [i]);
			if (__id.EndsWith (")Z"))
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			return null;
		}

		/// <summary>
		/// The unboxing casts rely on every Can… signature ending in ")Z".
		/// </summary>
		public bool CanStartDrag (int sourceIndex) => (bool) Call ("canStartDrag.(I)Z", sourceIndex);
		public bool CanDrop (int sourceIndex, int targetIndex) => (bool) Call ("canDrop.(II)Z", sourceIndex, targetIndex);
		public void Drop (int sourceIndex, int targetIndex) => Call ("drop.(II)V", sourceIndex, targetIndex);
		public void ItemTap (int visibleIndex) => Call ("itemTap.(I)V", visibleIndex);
		public bool CanPullToRefresh () => (bool) Call ("canPullToRefresh.()Z");
		public void PullToRefresh () => Call ("pullToRefresh.()V");
		public bool CanLoadMore () => (bool) Call ("canLoadMore.()Z");
		public void LoadMore () => Call ("loadMore.()V");
	}

	/// <summary>
	/// A listener made in managed code whose answers come from the handlers its owner sets; with
	/// no handler it refuses and does nothing.
	/// </summary>
	[Register ("mono/com/devexpress/dxlistview/ListViewListenerImplementor")]
	internal sealed class IListViewListenerImplementor : global::Java.Lang.Object, IListViewListener {
		object sender;
		/// <summary>
		/// Public fields that the owner assigns after construction; each one may stay null.
		/// </summary>
		public Func<int, bool> CanStartDragHandler;
		public Func<int, int, bool> CanDropHandler;
		public Action<int, int> DropHandler;
		public Action<int> ItemTapHandler;
		public Func<bool> CanPullToRefreshHandler;
		public Action PullToRefreshHandler;
		public Func<bool> CanLoadMoreHandler;
		public Action LoadMoreHandler;

		/// <summary>
		/// The base call creates a Java object of the implementor class through its no-argument
		/// constructor and takes over its local reference. The body then finishes construction on
		/// that handle before storing the sender.
		/// </summary>
		public IListViewListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/devexpress/dxlistview/ListViewListenerImplementor", "()V", Array.Empty<global::Android.Runtime.JValue> ()),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V", Array.Empty<global::Android.Runtime.JValue> ());
			this.sender = sender;
		}

		/// <summary>
		/// A missing handler yields false through ??, so an unset Can… question is answered with a
		/// refusal.
		/// </summary>
		public bool CanStartDrag (int sourceIndex) => CanStartDragHandler?.Invoke (sourceIndex) ?? false;
		public bool CanDrop (int sourceIndex, int targetIndex) => CanDropHandler?.Invoke (sourceIndex, targetIndex) ?? false;
		/// <summary>
		/// The void methods invoke their handler only when it is set and otherwise return without
		/// doing anything.
		/// </summary>
		public void Drop (int sourceIndex, int targetIndex) => DropHandler?.Invoke (sourceIndex, targetIndex);
		public void ItemTap (int visibleIndex) => ItemTapHandler?.Invoke (visibleIndex);
		public bool CanPullToRefresh () => CanPullToRefreshHandler?.Invoke () ?? false;
		public void PullToRefresh () => PullToRefreshHandler?.Invoke ();
		public bool CanLoadMore () => CanLoadMoreHandler?.Invoke () ?? false;
		public void LoadMore () => LoadMoreHandler?.Invoke ();
	}
}
