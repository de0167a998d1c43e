// Stand-in for Xamarin.Android's Java interop (Android.Runtime, Java.Interop, Java.Lang): there is
// no Java VM here. Java objects live in JavaVM, kept by handle; a managed peer is tied to its
// handle; constructor and method calls go by their JNI member name ("name.(signature)") to the
// stand-in of the Java class, and Java's calls back into a managed object go to the member whose
// [Register] name and signature match.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute {
        public RegisterAttribute(string name) {
            Name = name;
        }
        public RegisterAttribute(string name, string signature, string connector) : this(name) {
            Signature = signature;
            Connector = connector;
        }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable {
        IntPtr Handle { get; }
    }

    public struct JValue { }

    public class XAPeerMembers : JniPeerMembers {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    /// <summary>
    /// The library wraps the delegate so that a managed exception is passed on to Java; this stub
    /// returns it unwrapped.
    /// </summary>
    public static class JNINativeWrapper {
        /// <summary>
        /// Java's calls come in directly here, so the marshal delegate is used as it is.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JNIEnv {
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JavaVM.Register(text);
        /// <summary>
        /// Does nothing here, unlike JNI, which frees the local reference.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle) { }

        public static Array GetArray(IntPtr arrayHandle, JniHandleOwnership transfer, Type elementType) {
            if(arrayHandle == IntPtr.Zero)
                return null;
            var items = (IntPtr[])JavaVM.Resolve(arrayHandle);
            var result = Array.CreateInstance(elementType, items.Length);
            for(int i = 0; i < items.Length; i++)
                result.SetValue(JavaVM.Peer(items[i], elementType), i);
            return result;
        }

        /// <summary>
        /// The Java object of a class that has a stand-in is made by it; any other class (a
        /// callable wrapper of managed code) is a plain object that forwards to its managed peer.
        /// </summary>
        public static IntPtr StartCreateInstance(string jniClassName, string constructorSignature, params JValue[] constructorParameters) =>
            JavaVM.New(jniClassName, constructorSignature, Array.Empty<object>());

        /// <summary>
        /// Empty here; the library runs the Java constructor at this point, on the object that
        /// StartCreateInstance allocated.
        /// </summary>
        public static void FinishCreateInstance(IntPtr instance, string constructorSignature, params JValue[] constructorParameters) { }
    }
}

namespace Java.Interop {
    using Android.Runtime;

    public interface IJavaPeerable {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference {
        public JniObjectReference(IntPtr handle) {
            Handle = handle;
        }
        public IntPtr Handle { get; }
    }

    /// <summary>
    /// One argument of a JNI call; its type comes from the member's signature.
    /// </summary>
    public struct JniArgumentValue {
        readonly long value;
        readonly IntPtr handle;

        public JniArgumentValue(bool value) : this() {
            this.value = value ? 1 : 0;
        }
        public JniArgumentValue(int value) : this() {
            this.value = value;
        }
        public JniArgumentValue(IntPtr value) : this() {
            handle = value;
        }
        internal object As(char type) => type == 'Z' ? value != 0 : type == 'I' ? (object)(int)value : handle;
    }

    public sealed class JniType {
        internal JniType(string name) {
            Name = name;
            // The library looks up the Java class and fails on an unknown name; here any name gets
            // a fresh handle.
            PeerReference = new JniObjectReference(JavaVM.Register("class " + name));
        }
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticFields = new JniStaticFields(this);
            StaticMethods = new JniStaticMethods(this);
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticFields StaticFields { get; }
        public JniStaticMethods StaticMethods { get; }

        static unsafe object[] Arguments(string encodedMember, JniArgumentValue* parameters) {
            var types = JavaVM.ParameterTypes(encodedMember);
            var result = new object[types.Count];
            for(int i = 0; i < result.Length; i++)
                result[i] = parameters[i].As(types[i]);
            return result;
        }

        public sealed class JniInstanceMethods {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members) {
                this.members = members;
            }

            unsafe object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                JavaVM.Invoke(self.PeerReference.Handle, members.JniPeerType.Name, encodedMember, Arguments(encodedMember, parameters));
            static JniObjectReference Reference(object value) => new JniObjectReference(value is IntPtr handle ? handle : IntPtr.Zero);

            /// <summary>
            /// All three kinds of call dispatch the same way here, whereas a JNI nonvirtual call
            /// runs the declared class's method even when a subclass overrides it.
            /// </summary>
            public unsafe bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Invoke(encodedMember, self, parameters);
            public unsafe int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)Invoke(encodedMember, self, parameters);
            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Reference(Invoke(encodedMember, self, parameters));
            public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Invoke(encodedMember, self, parameters);
            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)Invoke(encodedMember, self, parameters);
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Reference(Invoke(encodedMember, self, parameters));
            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Invoke(encodedMember, self, parameters);
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)Invoke(encodedMember, self, parameters);
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Reference(Invoke(encodedMember, self, parameters));
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);

            /// <summary>
            /// The Java object of the declaring class is made for the class itself; a managed
            /// subclass gets a Java object that forwards to it.
            /// </summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) {
                string name = declaringType == members.ManagedPeerType ? members.JniPeerType.Name : "mono/" + declaringType.FullName.Replace('.', '/');
                return new JniObjectReference(JavaVM.New(name, constructorSignature, Arguments("<init>." + constructorSignature, parameters)));
            }

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
        }

        public sealed class JniStaticFields {
            readonly JniPeerMembers members;

            internal JniStaticFields(JniPeerMembers members) {
                this.members = members;
            }

            public JniObjectReference GetObjectValue(string encodedMember) =>
                new JniObjectReference((IntPtr)JavaVM.Invoke(IntPtr.Zero, members.JniPeerType.Name, encodedMember, Array.Empty<object>()));
        }

        public sealed class JniStaticMethods {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members) {
                this.members = members;
            }

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) =>
                new JniObjectReference((IntPtr)JavaVM.Invoke(IntPtr.Zero, members.JniPeerType.Name, encodedMember, Arguments(encodedMember, parameters)));
        }
    }
}

namespace Java.Lang {
    using Android.Runtime;

    /// <summary>
    /// A managed peer of a Java object: made from Java's handle, or made in managed code with a new
    /// Java object that forwards Java's calls to it.
    /// </summary>
    public class Object : IJavaObject, IJavaPeerable {
        IntPtr handle;

        public Object() {
            // Always java/lang/Object here, while the library creates an object of the managed
            // type's own Java class.
            SetHandle(JavaVM.New("java/lang/Object", "()V", Array.Empty<object>()), JniHandleOwnership.TransferLocalRef);
        }
        public Object(IntPtr handle, JniHandleOwnership transfer) {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;
        public JniObjectReference PeerReference => new JniObjectReference(handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>
        /// The transfer argument is ignored; the library uses it to take a global reference and
        /// free the local one.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) {
            handle = value;
            if(value != IntPtr.Zero)
                JavaVM.Bind(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => (T)JavaVM.Peer(handle, typeof(T));
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => GetObject<T>(handle, transfer);

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Empty here, unlike the library, which releases the Java reference; the peer stays bound
        /// in JavaVM after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }

    public abstract class Enum : Object {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject {
        [Register("run", "()V", "GetRunHandler:Java.Lang.IRunnableInvoker")]
        void Run();
    }

    public sealed class Runnable : Object, IRunnable {
        readonly Action action;

        public Runnable(Action action) {
            this.action = action;
        }
        public void Run() => action?.Invoke();
    }
}
