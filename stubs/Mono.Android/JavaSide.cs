// Part of the interop stand-in: the Java classes that the bindings call, written here in C#
// (android.graphics.Rect and Point, and the native list of com.devexpress.dxlistview: its enums,
// sizes, item layouts and the list view itself). Each answers its members by JNI member name.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Java.Side {
    /// <summary>
    /// A Java object. One of a class with no stand-in here only carries its managed peer.
    /// </summary>
    public class JavaObject {
        public IntPtr Handle { get; internal set; }
        /// <summary>
        /// Here any member throws, even one of java.lang.Object's own such as toString or hashCode,
        /// while a Java object answers those.
        /// </summary>
        public virtual object Call(string member, object[] args) => throw new MissingMethodException(GetType().Name, member);
    }

    public sealed class JavaRect : JavaObject {
        public int Left, Top, Right, Bottom;
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public static IntPtr New(int left, int top, int right, int bottom) => JavaVM.Register(new JavaRect { Left = left, Top = top, Right = right, Bottom = bottom });
    }

    public sealed class JavaPoint : JavaObject {
        public int X, Y;
        public static IntPtr New(int x, int y) => JavaVM.Register(new JavaPoint { X = x, Y = y });
    }

    public sealed class JavaSize : JavaObject {
        public int Width, Height;
    }

    public sealed class JavaMotionEvent : JavaObject {
        public int Action;
        public float X, Y;
    }

    public sealed class LayoutElement : JavaObject {
        public Android.Views.View View;
        public IntPtr Frame;
    }

    public sealed class LayoutResult : JavaObject {
        public IntPtr ContentSize;
        public int ItemCount;
    }

    /// <summary>
    /// A Java enum: its constants by name, each with its ordinal and value.
    /// </summary>
    public sealed class JavaEnum : JavaObject {
        public string Name;
        public int Ordinal, Value;

        public override object Call(string member, object[] args) {
            switch(member.Substring(0, member.IndexOf('.'))) {
                case "getValue": return Value;
                case "ordinal": return Ordinal;
                case "name": return JNIEnv.NewString(Name);
                default: return base.Call(member, args);
            }
        }

        public static void Define(string className, params (string Name, int Value)[] constants) {
            var values = constants.Select((c, i) => JavaVM.Register(new JavaEnum { Name = c.Name, Ordinal = i, Value = c.Value })).ToArray();
            JavaVM.DefineClass(className, (signature, args) => throw new InvalidOperationException("an enum has no constructor"), (member, args) => {
                string name = member.Substring(0, member.IndexOf('.'));
                if(name == "values")
                    return JavaVM.Register(values.ToArray());
                // valueOf(null) ends in ArgumentException here, while Java throws a
                // NullPointerException.
                int index = Array.FindIndex(constants, c => c.Name == (name == "valueOf" ? (string)JavaVM.Resolve((IntPtr)args[0]) : name));
                if(index < 0)
                    throw new ArgumentException("No enum constant " + className + "." + name);
                return values[index];
            });
        }
    }

    /// <summary>
    /// The item layouts: a vertical one stacks items down the viewport, a horizontal one across.
    /// </summary>
    public sealed class ItemsLayout : JavaObject {
        readonly bool vertical;

        public ItemsLayout(bool vertical) {
            this.vertical = vertical;
        }

        public bool Vertical => vertical;

        public override object Call(string member, object[] args) {
            JavaRect Rect(int index) => (JavaRect)JavaVM.Resolve((IntPtr)args[index]);
            switch(member.Substring(0, member.IndexOf('.'))) {
                case "calculateFrameWithCurrentOffset": {
                    int offset = (int)args[0], size = (int)args[1];
                    var viewport = Rect(2);
                    return vertical ? JavaRect.New(viewport.Left, offset, viewport.Right, offset + size) : JavaRect.New(offset, viewport.Top, offset + size, viewport.Bottom);
                }
                case "calculateLayoutContentSize": {
                    int length = (int)args[0] + (int)args[1] * (int)args[2];
                    var viewport = Rect(3);
                    return JavaVM.Register(vertical ? new JavaSize { Width = viewport.Width, Height = length } : new JavaSize { Width = length, Height = viewport.Height });
                }
                case "getStartBound": return vertical ? Rect(0).Top : Rect(0).Left;
                case "getEndBound": return vertical ? Rect(0).Bottom : Rect(0).Right;
                case "getSize": return vertical ? Rect(0).Height : Rect(0).Width;
                case "getMeasuredSizeForElement": {
                    var element = (LayoutElement)JavaVM.Resolve((IntPtr)args[0]);
                    if((bool)args[2] || element.View.MeasuredHeight == 0)
                        Measure(element.View, Rect(1).Width, Rect(1).Height);
                    return vertical ? element.View.MeasuredHeight : element.View.MeasuredWidth;
                }
                case "makeLayoutCorrection": return vertical ? JavaPoint.New(0, (int)args[0]) : JavaPoint.New((int)args[0], 0);
                case "measureView": {
                    var size = (JavaSize)JavaVM.Resolve((IntPtr)args[1]);
                    Measure((Android.Views.View)JavaVM.Peer((IntPtr)args[0], typeof(Android.Views.View)), size.Width, size.Height);
                    return null;
                }
                case "shouldUpdateLayoutElements": return vertical ? Rect(0).Width != Rect(1).Width : Rect(0).Height != Rect(1).Height;
                default: return base.Call(member, args);
            }
        }

        /// <summary>
        /// A view gets the viewport's full cross size and measures itself along the layout.
        /// </summary>
        public void Measure(Android.Views.View view, int width, int height) {
            int exactly = (int)Android.Views.MeasureSpecMode.Exactly;
            if(vertical)
                view.Measure(width | exactly, 0);
            else
                view.Measure(0, height | exactly);
        }
    }

    public static class Classes {
        const string Package = "com/devexpress/dxlistview/";

        public static void Register() {
            // A one-argument call gives an empty Rect or Point here, while Android's copy
            // constructors Rect(Rect) and Point(Point) copy their source.
            JavaVM.DefineClass("android/graphics/Rect", (signature, args) => args.Length == 4 ? new JavaRect { Left = (int)args[0], Top = (int)args[1], Right = (int)args[2], Bottom = (int)args[3] } : new JavaRect());
            JavaVM.DefineClass("android/graphics/Point", (signature, args) => args.Length == 2 ? new JavaPoint { X = (int)args[0], Y = (int)args[1] } : new JavaPoint());
            JavaVM.DefineClass(Package + "core/DXSize", (signature, args) => new JavaSize { Width = (int)args[0], Height = (int)args[1] });
            JavaVM.DefineClass(Package + "layouts/ComplexVerticalItemsLayout", (signature, args) => new ItemsLayout(true));
            JavaVM.DefineClass(Package + "layouts/ComplexHorizontalItemsLayout", (signature, args) => new ItemsLayout(false));
            JavaVM.DefineClass(Package + "DXVirtualScrollView", (signature, args) => new ListView());
            JavaVM.DefineClass(Package + "DXListViewNative", (signature, args) => new ListView());
            JavaEnum.Define(Package + "layouts/DXViewType", ("ITEM", 0), ("GROUP_ITEM", 1), ("SELECTED_ITEM", 2), ("LOAD_MORE_ITEM", 3));
            JavaEnum.Define(Package + "DXLOrientation", ("VERTICAL", 0), ("HORIZONTAL", 1));
            JavaEnum.Define(Package + "core/MotionDirection", ("NONE", 0), ("FORWARD", 1), ("BACKWARD", 2));
        }
    }
}
