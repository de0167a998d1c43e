/*
 * Declares the item-view provider the list pulls views from and an invoker that forwards each
 * provider call over JNI to a Java implementation. It also declares a one-method adapter listener
 * and wrappers for the MotionDirection enum and the DXSize class. Register attributes tie each
 * managed member to a Java method name and JNI signature; on an interface the third argument names
 * the invoker handler used when the object comes from Java. Invoker methods fill a stack array of
 * JniArgumentValue in signature order and call through the type's static _members table, keyed by
 * "name.signature".
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview.Core {
	/// <summary>
	/// Gives the native list its item views: it makes, reuses, recycles and updates them by index.
	/// </summary>
	[Register ("com/devexpress/dxlistview/core/DXListItemViewProvider", "", "Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
	public partial interface IDXListItemViewProvider : IJavaObject {
		int ItemCount {
			[Register ("getItemCount", "()I", "GetGetItemCountHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")] get;
		}

		[Register ("checkView", "(Landroid/view/View;I)Z", "GetCheckView_Landroid_view_View_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		bool CheckView (global::Android.Views.View view, int index);

		[Register ("enableView", "(Landroid/view/View;I)V", "GetEnableView_Landroid_view_View_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		void EnableView (global::Android.Views.View view, int index);

		[Register ("getViewByIndex", "(I)Landroid/view/View;", "GetGetViewByIndex_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		global::Android.Views.View GetViewByIndex (int index);

		[Register ("getViewTypeByIndex", "(I)I", "GetGetViewTypeByIndex_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		int GetViewTypeByIndex (int visibleIndex);

		[Register ("recycleView", "(Landroid/view/View;II)V", "GetRecycleView_Landroid_view_View_IIHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		void RecycleView (global::Android.Views.View view, int index, int viewType);

		[Register ("requestViewByIndex", "(I)Landroid/view/View;", "GetRequestViewByIndex_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		global::Android.Views.View RequestViewByIndex (int index);

		[Register ("updateView", "(Landroid/view/View;I)V", "GetUpdateView_Landroid_view_View_IHandler:Com.Devexpress.Dxlistview.Core.IDXListItemViewProviderInvoker")]
		void UpdateView (global::Android.Views.View view, int index);
	}

	/// <summary>
	/// Calls a provider that lives on the Java side.
	/// </summary>
	[Register ("com/devexpress/dxlistview/core/DXListItemViewProvider", DoNotGenerateAcw=true)]
	internal partial class IDXListItemViewProviderInvoker : global::Java.Lang.Object, IDXListItemViewProvider {
		/// <summary>
		/// One table per Java type, built from the Java class name and the managed type; every
		/// Invoke call below looks its method up here by the "name.signature" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/core/DXListItemViewProvider", typeof (IDXListItemViewProviderInvoker));

		/// <summary>
		/// Used to wrap an existing Java object that implements the interface; transfer says
		/// whether the wrapper takes over the JNI reference.
		/// </summary>
		public IDXListItemViewProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Returning this type's table makes base Java.Lang.Object operations resolve against the
		/// provider interface.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		public unsafe int ItemCount {
			// getItemCount takes no arguments, so null is passed instead of an argument array.
			get { return _members.InstanceMethods.InvokeAbstractInt32Method ("getItemCount.()I", this, null); }
		}

		/// <summary>
		/// Shared path for the three (View, int) methods. A signature ending in ")Z" goes to the
		/// boolean call and comes back boxed; anything else goes to the void call and yields null.
		/// Example: "checkView.(Landroid/view/View;I)Z" returns a boxed bool that CheckView
		/// unboxes, while "enableView.(Landroid/view/View;I)V" returns null, which is discarded.
		/// Only boolean and void returns fit this helper.
		/// </summary>
		unsafe object Call (string __id, global::Android.Views.View view, int index)
		{
			// The stack array lives only until Call returns, which covers the synchronous JNI
			// call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null view is sent as IntPtr.Zero, which Java receives as null.
			__args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : view.Handle);
			__args [1] = new JniArgumentValue (index);
			if (__id.EndsWith (")Z"))
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			return null;
		}

		/// <summary>
		/// The cast unboxes the bool that Call returns for the ")Z" signature.
		/// </summary>
		public bool CheckView (global::Android.Views.View view, int index) => (bool) Call ("checkView.(Landroid/view/View;I)Z", view, index);
		public void EnableView (global::Android.Views.View view, int index) => Call ("enableView.(Landroid/view/View;I)V", view, index);
		public void UpdateView (global::Android.Views.View view, int index) => Call ("updateView.(Landroid/view/View;I)V", view, index);

		public unsafe global::Android.Views.View GetViewByIndex (int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			// The returned object reference is wrapped with TransferLocalRef, so the managed View
			// takes ownership of the local reference.
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getViewByIndex.(I)Landroid/view/View;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public unsafe global::Android.Views.View RequestViewByIndex (int index)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			// Same path as GetViewByIndex, but through requestViewByIndex.
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceMethods.InvokeAbstractObjectMethod ("requestViewByIndex.(I)Landroid/view/View;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public unsafe int GetViewTypeByIndex (int visibleIndex)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visibleIndex);
			return _members.InstanceMethods.InvokeAbstractInt32Method ("getViewTypeByIndex.(I)I", this, __args);
		}

		/// <summary>
		/// View, index and viewType are placed in the order of the "(Landroid/view/View;II)V"
		/// signature.
		/// </summary>
		public unsafe void RecycleView (global::Android.Views.View view, int index, int viewType)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : view.Handle);
			__args [1] = new JniArgumentValue (index);
			__args [2] = new JniArgumentValue (viewType);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("recycleView.(Landroid/view/View;II)V", this, __args);
		}
	}

	[Register ("com/devexpress/dxlistview/core/ItemsViewAdapterListener", "", "Com.Devexpress.Dxlistview.Core.IItemsViewAdapterListenerInvoker")]
	public partial interface IItemsViewAdapterListener : IJavaObject {
		[Register ("viewDidUpdate", "(Landroid/view/View;I)V", "GetViewDidUpdate_Landroid_view_View_IHandler:Com.Devexpress.Dxlistview.Core.IItemsViewAdapterListenerInvoker")]
		void ViewDidUpdate (global::Android.Views.View p0, int p1);
	}

	/// <summary>
	/// Wraps the Java enum com.devexpress.dxlistview.core.MotionDirection.
	/// </summary>
	[Register ("com/devexpress/dxlistview/core/MotionDirection", DoNotGenerateAcw=true)]
	public sealed class MotionDirection : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/core/MotionDirection", typeof (MotionDirection));

		[Register ("NONE")]
		public static MotionDirection None {
			// Each read fetches the static field through JNI again rather than caching it, and
			// wraps the returned local reference.
			get { return global::Java.Lang.Object.GetObject<MotionDirection> (_members.StaticFields.GetObjectValue ("NONE.Lcom/devexpress/dxlistview/core/MotionDirection;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register ("FORWARD")]
		public static MotionDirection Forward {
			get { return global::Java.Lang.Object.GetObject<MotionDirection> (_members.StaticFields.GetObjectValue ("FORWARD.Lcom/devexpress/dxlistview/core/MotionDirection;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register ("BACKWARD")]
		public static MotionDirection Backward {
			get { return global::Java.Lang.Object.GetObject<MotionDirection> (_members.StaticFields.GetObjectValue ("BACKWARD.Lcom/devexpress/dxlistview/core/MotionDirection;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Internal, so managed code gets constants only through the three static properties and
		/// never builds one itself.
		/// </summary>
		internal MotionDirection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// Wraps com.devexpress.dxlistview.core.DXSize, a width and a height in pixels.
	/// </summary>
	[Register ("com/devexpress/dxlistview/core/DXSize", DoNotGenerateAcw=true)]
	public class DXSize : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/core/DXSize", typeof (DXSize));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The only constructor wraps an existing Java reference, so managed code receives DXSize
		/// objects from Java calls rather than creating them.
		/// </summary>
		protected DXSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
