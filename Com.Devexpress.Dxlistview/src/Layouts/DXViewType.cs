/*
 * Exposes the Java enum com/devexpress/dxlistview/layouts/DXViewType to .NET as a sealed wrapper
 * with four constants, an int value per constant, and the enum's valueOf and values lookups. Each
 * constant getter reads the Java static field again on every access, and every member crosses JNI
 * through the static _members table.
 */
namespace Com.Devexpress.Dxlistview.Layouts {
    [global::Android.Runtime.RegisterAttribute ("com/devexpress/dxlistview/layouts/DXViewType", DoNotGenerateAcw=true)]
    public sealed class DXViewType : global::Java.Lang.Enum {
        /// <summary>
        /// Reads GROUP_ITEM from Java on each access; the returned wrapper owns the local reference
        /// from the field read.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("GROUP_ITEM")]
        public static global::Com.Devexpress.Dxlistview.Layouts.DXViewType GroupItem {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.DXViewType>(_members.StaticFields.GetObjectValue ("GROUP_ITEM.Lcom/devexpress/dxlistview/layouts/DXViewType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute ("ITEM")]
        public static global::Com.Devexpress.Dxlistview.Layouts.DXViewType Item {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.DXViewType>(_members.StaticFields.GetObjectValue ("ITEM.Lcom/devexpress/dxlistview/layouts/DXViewType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute ("LOAD_MORE_ITEM")]
        public static global::Com.Devexpress.Dxlistview.Layouts.DXViewType LoadMoreItem {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.DXViewType>(_members.StaticFields.GetObjectValue ("LOAD_MORE_ITEM.Lcom/devexpress/dxlistview/layouts/DXViewType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute ("SELECTED_ITEM")]
        public static global::Com.Devexpress.Dxlistview.Layouts.DXViewType SelectedItem {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.DXViewType>(_members.StaticFields.GetObjectValue ("SELECTED_ITEM.Lcom/devexpress/dxlistview/layouts/DXViewType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Although declared after the constant properties, this static initializer runs before any
        /// static member is used, so the getters above can rely on it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/devexpress/dxlistview/layouts/DXViewType", typeof (DXViewType));
        internal static new global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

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
        /// Internal, so code outside this assembly cannot construct one; instances come from
        /// wrapping existing Java enum constants.
        /// </summary>
        internal DXViewType (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Calls getValue on the Java constant. The class is sealed, so no managed override exists
        /// that this call could loop back into.
        /// </summary>
        public unsafe int Value {
            [global::Android.Runtime.RegisterAttribute ("getValue", "()I", "")]
            get {
                return _members.InstanceMethods.InvokeAbstractInt32Method ("getValue.()I", this, null);
            }
        }

        /// <summary>
        /// Converts name to a Java string and looks it up through the enum's static valueOf. The
        /// string's local reference is freed in finally, so it is released even when Java's valueOf
        /// throws for a name that matches no constant.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("valueOf", "(Ljava/lang/String;)Lcom/devexpress/dxlistview/layouts/DXViewType;", "")]
        public static unsafe global::Com.Devexpress.Dxlistview.Layouts.DXViewType ValueOf (string name)
        {
            var native_name = global::Android.Runtime.JNIEnv.NewString (name);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/devexpress/dxlistview/layouts/DXViewType;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Devexpress.Dxlistview.Layouts.DXViewType> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
            }
        }

        /// <summary>
        /// Returns a new managed array copied from the Java array that values() produces, in
        /// declaration order. The Java array's local reference is released as part of the copy.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("values", "()[Lcom/devexpress/dxlistview/layouts/DXViewType;", "")]
        public static unsafe global::Com.Devexpress.Dxlistview.Layouts.DXViewType[] Values ()
        {
            return (global::Com.Devexpress.Dxlistview.Layouts.DXViewType[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/devexpress/dxlistview/layouts/DXViewType;", null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Devexpress.Dxlistview.Layouts.DXViewType));
        }

    }
}
