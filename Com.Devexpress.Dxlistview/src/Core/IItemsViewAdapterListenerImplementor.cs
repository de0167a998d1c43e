/*
 * Turns a Java listener callback into a .NET event. The constructor creates the paired Java object
 * through JNI and keeps the sender. Each ViewDidUpdate call from Java wraps its view and integer
 * in ItemsViewAdapterEventArgs and passes them to Handler, with the stored sender as the source.
 */
using System;
using Android.Runtime;

namespace Com.Devexpress.Dxlistview.Core {
    [global::Android.Runtime.Register ("mono/com/devexpress/dxlistview/core/ItemsViewAdapterListenerImplementor")]
    internal sealed class IItemsViewAdapterListenerImplementor : global::Java.Lang.Object, IItemsViewAdapterListener {
        object sender;
        public EventHandler <ItemsViewAdapterEventArgs> Handler;
        public IItemsViewAdapterListenerImplementor (object sender)
            : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/devexpress/dxlistview/core/ItemsViewAdapterListenerImplementor", "()V", Array.Empty<global::Android.Runtime.JValue> ()),
                global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V", Array.Empty<global::Android.Runtime.JValue> ());
            // Kept only so it can be passed as the event source on every callback.
            this.sender = sender;
        }

        public void ViewDidUpdate (Android.Views.View p0, int p1)
        {
            // Copying to a local first means a handler removed between the check and the call
            // cannot cause a null invocation.
            var __h = Handler;
            if (__h != null)
                __h (sender, new ItemsViewAdapterEventArgs (p0, p1));
        }
        /// <summary>
        /// Reports true when no handler is attached to this listener.
        /// </summary>
        internal static bool __IsEmpty (IItemsViewAdapterListenerImplementor value)
        {
            return (value.Handler == null);
        }
    }
}
