// Part of the interop stand-in: the Java side. Java objects are kept here by handle; a Java
// object of a class that has a stand-in here (JavaObject) runs its calls itself, and any other
// Java object forwards Java's calls to its managed peer by the [Register] name of the member.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime {
    public static class JavaVM {
        static readonly object gate = new object();
        static readonly Dictionary<long, object> objects = new Dictionary<long, object>();
        static readonly Dictionary<long, Java.Lang.Object> peers = new Dictionary<long, Java.Lang.Object>();
        static readonly Dictionary<string, Func<string, object[], object>> constructors = new Dictionary<string, Func<string, object[], object>>();
        static readonly Dictionary<string, Func<string, object[], object>> statics = new Dictionary<string, Func<string, object[], object>>();
        static long next;

        static JavaVM() {
            Java.Side.Classes.Register();
        }

        /// <summary>
        /// Makes a Java class known: how its objects are made and how its static members answer.
        /// </summary>
        public static void DefineClass(string name, Func<string, object[], object> constructor, Func<string, object[], object> staticMember = null) {
            lock(gate) {
                constructors[name] = constructor;
                if(staticMember != null)
                    statics[name] = staticMember;
            }
        }

        public static IntPtr Register(object javaObject) {
            lock(gate) {
                var handle = new IntPtr(++next);
                objects[handle.ToInt64()] = javaObject;
                if(javaObject is Java.Side.JavaObject java)
                    java.Handle = handle;
                return handle;
            }
        }

        public static object Resolve(IntPtr handle) {
            lock(gate)
                return handle == IntPtr.Zero ? null : objects[handle.ToInt64()];
        }

        internal static void Bind(IntPtr handle, Java.Lang.Object peer) {
            lock(gate)
                peers[handle.ToInt64()] = peer;
        }

        /// <summary>
        /// The managed peer of a Java object, made on first use: a bound class from its
        /// (IntPtr, JniHandleOwnership) constructor, a bound interface from its Invoker.
        /// </summary>
        public static object Peer(IntPtr handle, Type type) {
            if(handle == IntPtr.Zero)
                return null;
            lock(gate)
                if(peers.TryGetValue(handle.ToInt64(), out var peer))
                    return peer;
            var peerType = type.IsInterface ? type.Assembly.GetType(type.FullName + "Invoker", true) : type;
            return Activator.CreateInstance(peerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
        }

        public static IntPtr New(string className, string signature, object[] args) {
            Func<string, object[], object> constructor;
            lock(gate)
                constructors.TryGetValue(className, out constructor);
            return Register(constructor != null ? constructor(signature, args) : new Java.Side.JavaObject());
        }

        /// <summary>
        /// A call of a Java member: static when there is no object, else run by the Java object
        /// or, for a managed object, by the managed member that is registered under that name.
        /// </summary>
        public static object Invoke(IntPtr self, string className, string encodedMember, object[] args) {
            if(self == IntPtr.Zero) {
                Func<string, object[], object> member;
                lock(gate)
                    statics.TryGetValue(className, out member);
                return (member ?? throw new MissingMemberException(className, encodedMember))(encodedMember, args);
            }
            if(Resolve(self) is Java.Side.JavaObject java && java.GetType() != typeof(Java.Side.JavaObject))
                return java.Call(encodedMember, args);
            Java.Lang.Object peer;
            lock(gate)
                peers.TryGetValue(self.ToInt64(), out peer);
            return CallManaged(peer ?? throw new InvalidOperationException("no object for " + encodedMember), encodedMember, args);
        }

        static object CallManaged(Java.Lang.Object peer, string encodedMember, object[] args) {
            int dot = encodedMember.IndexOf('.');
            string name = encodedMember.Substring(0, dot), signature = encodedMember.Substring(dot + 1);
            foreach(var contract in peer.GetType().GetInterfaces()) {
                var map = peer.GetType().GetInterfaceMap(contract);
                for(int i = 0; i < map.InterfaceMethods.Length; i++) {
                    var declared = map.InterfaceMethods[i];
                    var register = declared.GetCustomAttribute<RegisterAttribute>();
                    if(register == null || register.Name != name || register.Signature != signature)
                        continue;
                    var parameters = map.TargetMethods[i].GetParameters();
                    var values = args.Select((a, j) => a is IntPtr handle && parameters[j].ParameterType != typeof(IntPtr) ? Peer(handle, parameters[j].ParameterType) : a).ToArray();
                    var result = map.TargetMethods[i].Invoke(peer, values);
                    return result is IJavaObject java ? java.Handle : result;
                }
            }
            throw new MissingMethodException(peer.GetType().FullName, encodedMember);
        }

        /// <summary>
        /// The JNI types of a member's parameters: Z, I, J, F, D or L for an object.
        /// </summary>
        public static List<char> ParameterTypes(string encodedMember) {
            var types = new List<char>();
            int i = encodedMember.IndexOf('(') + 1;
            while(i > 0 && encodedMember[i] != ')') {
                char type = encodedMember[i];
                bool array = type == '[';
                while(type == '[')
                    type = encodedMember[++i];
                if(type == 'L')
                    i = encodedMember.IndexOf(';', i);
                types.Add(!array && (type == 'Z' || type == 'I') ? type : 'L');
                i++;
            }
            return types;
        }
    }
}
