/*
 * Binds the Java base class for item layouts together with the LayoutResult and LayoutElement
 * types. Each protected virtual method packs its arguments into a stack array of JniArgumentValue
 * in signature order, mapping null Java objects to IntPtr.Zero through the static Handle helper.
 * It then calls the Java method virtually, so a Java subclass's override is what runs for a
 * subclass instance. Object results are wrapped with GetObject, taking over the returned local
 * reference. Rect, Point and DXSize are the currency between the layout and its callers: frames
 * in, frames, sizes and corrections out.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Devexpress.Dxlistview.Layouts {
	/// <summary>
	/// Wraps com.devexpress.dxlistview.layouts.ComplexItemsLayout, the base of the item layouts.
	/// Each member calls the Java implementation of the layout.
	/// </summary>
	[Register ("com/devexpress/dxlistview/layouts/ComplexItemsLayout", DoNotGenerateAcw=true)]
	public class ComplexItemsLayout : global::Java.Lang.Object {
		/// <summary>
		/// Internal rather than private, so other types in this assembly can use the same member
		/// table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/layouts/ComplexItemsLayout", typeof (ComplexItemsLayout));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected ComplexItemsLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Null maps to IntPtr.Zero, which Java receives as null; every Rect, View, DXSize and
		/// LayoutElement argument below goes through this helper.
		/// </summary>
		static IntPtr Handle (global::Java.Lang.Object value) => value == null ? IntPtr.Zero : value.Handle;

		[Register ("calculateFrameWithCurrentOffset", "(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", "")]
		protected virtual unsafe global::Android.Graphics.Rect CalculateFrameWithCurrentOffset (int currentOffset, int itemSize, global::Android.Graphics.Rect viewport)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (currentOffset);
			__args [1] = new JniArgumentValue (itemSize);
			__args [2] = new JniArgumentValue (Handle (viewport));
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (_members.InstanceMethods.InvokeVirtualObjectMethod ("calculateFrameWithCurrentOffset.(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("calculateLayoutContentSize", "(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;", "")]
		protected virtual unsafe global::Com.Devexpress.Dxlistview.Core.DXSize CalculateLayoutContentSize (int offset, int avgItemSize, int remainingItemsCount, global::Android.Graphics.Rect viewPort)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (offset);
			__args [1] = new JniArgumentValue (avgItemSize);
			__args [2] = new JniArgumentValue (remainingItemsCount);
			__args [3] = new JniArgumentValue (Handle (viewPort));
			return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Core.DXSize> (_members.InstanceMethods.InvokeVirtualObjectMethod ("calculateLayoutContentSize.(IIILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/core/DXSize;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Shared by GetEndBound, GetSize and GetStartBound, which differ only in the id. Example:
		/// GetSize sends "getSize.(Landroid/graphics/Rect;)I" with the frame as the single argument
		/// and returns the int Java gives back.
		/// </summary>
		unsafe int Bound (string __id, global::Android.Graphics.Rect frame)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (Handle (frame));
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
		}

		[Register ("getEndBound", "(Landroid/graphics/Rect;)I", "")]
		protected virtual int GetEndBound (global::Android.Graphics.Rect frame) => Bound ("getEndBound.(Landroid/graphics/Rect;)I", frame);

		[Register ("getSize", "(Landroid/graphics/Rect;)I", "")]
		protected virtual int GetSize (global::Android.Graphics.Rect frame) => Bound ("getSize.(Landroid/graphics/Rect;)I", frame);

		[Register ("getStartBound", "(Landroid/graphics/Rect;)I", "")]
		protected virtual int GetStartBound (global::Android.Graphics.Rect frame) => Bound ("getStartBound.(Landroid/graphics/Rect;)I", frame);

		[Register ("getMeasuredSizeForElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", "")]
		protected virtual unsafe int GetMeasuredSizeForElement (global::Com.Devexpress.Dxlistview.Layouts.LayoutElement element, global::Android.Graphics.Rect viewPort, bool forceMeasure)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (Handle (element));
			__args [1] = new JniArgumentValue (Handle (viewPort));
			__args [2] = new JniArgumentValue (forceMeasure);
			return _members.InstanceMethods.InvokeVirtualInt32Method ("getMeasuredSizeForElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", this, __args);
		}

		[Register ("makeLayoutCorrection", "(I)Landroid/graphics/Point;", "")]
		protected virtual unsafe global::Android.Graphics.Point MakeLayoutCorrection (int delta)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (delta);
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (_members.InstanceMethods.InvokeVirtualObjectMethod ("makeLayoutCorrection.(I)Landroid/graphics/Point;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("measureView", "(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", "")]
		protected virtual unsafe void MeasureView (global::Android.Views.View view, global::Com.Devexpress.Dxlistview.Core.DXSize availableSize)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (Handle (view));
			__args [1] = new JniArgumentValue (Handle (availableSize));
			_members.InstanceMethods.InvokeVirtualVoidMethod ("measureView.(Landroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", this, __args);
		}

		[Register ("shouldUpdateLayoutElements", "(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z", "")]
		protected virtual unsafe bool ShouldUpdateLayoutElements (global::Android.Graphics.Rect oldViewPort, global::Android.Graphics.Rect newViewPort)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (Handle (oldViewPort));
			__args [1] = new JniArgumentValue (Handle (newViewPort));
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("shouldUpdateLayoutElements.(Landroid/graphics/Rect;Landroid/graphics/Rect;)Z", this, __args);
		}
	}

	/// <summary>
	/// Wraps com.devexpress.dxlistview.layouts.LayoutResult, what a measure pass of the list gives.
	/// </summary>
	[Register ("com/devexpress/dxlistview/layouts/LayoutResult", DoNotGenerateAcw=true)]
	public class LayoutResult : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/layouts/LayoutResult", typeof (LayoutResult));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// With only this wrapping constructor, LayoutResult objects come from Java rather than
		/// being created in managed code.
		/// </summary>
		protected LayoutResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// Wraps com.devexpress.dxlistview.layouts.LayoutElement, one placed item of a layout.
	/// </summary>
	[Register ("com/devexpress/dxlistview/layouts/LayoutElement", DoNotGenerateAcw=true)]
	public class LayoutElement : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/layouts/LayoutElement", typeof (LayoutElement));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// As with LayoutResult, only existing Java objects can be wrapped.
		/// </summary>
		protected LayoutElement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
