// Part of the interop stand-in: the native list of com.devexpress.dxlistview (DXListViewNative,
// DXVirtualScrollView). It keeps the settings it is given, asks its item view provider for a view
// per item (reusing, recycling and updating views through the provider), places the views with its
// item layout, and calls its listener for item taps, pull-to-refresh, load-more and drag and drop.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;

namespace Java.Side {
    public sealed class ListView : JavaObject {
        const string Provider = "com/devexpress/dxlistview/core/DXListItemViewProvider", Listener = "com/devexpress/dxlistview/ListViewListener";
        readonly Dictionary<string, object> settings = new Dictionary<string, object>();
        readonly List<View> views = new List<View>();
        readonly List<IntPtr> frames = new List<IntPtr>();
        int width, height, offsetX, offsetY, contentLength;
        string motion = "NONE";

        /// <summary>
        /// The item views in the list, by index.
        /// </summary>
        public IReadOnlyList<View> ItemViews => views;

        object Setting(string name) => settings.TryGetValue(name, out var value) ? value : null;
        bool Flag(string name) => Setting(name) is bool flag && flag;
        int Number(string name) => Setting(name) is int number ? number : 0;
        IntPtr Handle(string name) => Setting(name) is IntPtr handle ? handle : IntPtr.Zero;
        bool IsVertical => JavaVM.Resolve(Handle("Layout")) is ItemsLayout layout ? layout.Vertical : !(JavaVM.Resolve(Handle("Orientation")) is JavaEnum orientation && orientation.Name == "HORIZONTAL");

        object Ask(string target, string member, params object[] args) {
            var handle = Handle(target);
            return handle == IntPtr.Zero ? null : JavaVM.Invoke(handle, target == "ItemsViewProvider" ? Provider : Listener, member, args);
        }

        public override object Call(string member, object[] args) {
            string name = member.Substring(0, member.IndexOf('.'));
            switch(name) {
                case "updateItems": Update(); return null;
                case "rebuild": Rebuild(); return null;
                case "scrollToItem": ScrollTo((int)args[0]); return null;
                case "moveItem": Move((int)args[0], (int)args[1], (IntPtr)args[2]); return null;
                case "getItemsCount": return ItemCount;
                case "isVertical": return IsVertical;
                case "getViewport": return JavaRect.New(offsetX, offsetY, offsetX + width, offsetY + height);
                case "getMotionDirection": return JavaVM.Invoke(IntPtr.Zero, "com/devexpress/dxlistview/core/MotionDirection", motion + ".Lcom/devexpress/dxlistview/core/MotionDirection;", Array.Empty<object>());
                case "canScrollUp": return (IsVertical ? offsetY : offsetX) > 0;
                case "scrollBy": Scroll(offsetX + (int)args[0], offsetY + (int)args[1]); return null;
                case "scrollTo": Scroll((int)args[0], (int)args[1]); return null;
                case "smoothScrollBy": Scroll(IsVertical ? offsetX : offsetX + (int)args[0], IsVertical ? offsetY + (int)args[0] : offsetY); return null;
                case "setContentOffsetX": Scroll((int)args[0], offsetY); return null;
                case "setContentOffsetY": Scroll(offsetX, (int)args[0]); return null;
                case "overScrolledX":
                case "overScrolledY":
                case "onAutoScroll": return null;
                case "measure": width = View.MeasureSpec.GetSize((int)args[0]); height = View.MeasureSpec.GetSize((int)args[1]); return null;
                case "layout": width = (int)args[2] - (int)args[0]; height = (int)args[3] - (int)args[1]; Update(); return null;
                case "layoutSubviews": Update(); return null;
                case "measureSubviews": Update(); return JavaVM.Register(new LayoutResult { ContentSize = JavaVM.Register(IsVertical ? new JavaSize { Width = width, Height = contentLength } : new JavaSize { Width = contentLength, Height = height }), ItemCount = views.Count });
                case "transformPoint": {
                    var point = (JavaPoint)JavaVM.Resolve((IntPtr)args[0]);
                    return JavaPoint.New(point.X + offsetX, point.Y + offsetY);
                }
                case "processTouchEvent": {
                    var touch = (JavaMotionEvent)JavaVM.Resolve((IntPtr)args[0]);
                    int index = IndexAt((int)touch.X + offsetX, (int)touch.Y + offsetY);
                    if(touch.Action != 1 || index < 0)
                        return false;
                    Tap(index);
                    return true;
                }
                case "canPullToRefresh": return Flag("PullToRefreshEnabled") && !Flag("Refreshing") && Ask("Listener", "canPullToRefresh.()Z") is bool can && can;
                case "canLoadMore": return Flag("LoadMoreEnabled") && Ask("Listener", "canLoadMore.()Z") is bool more && more;
                case "startPullToRefresh": PullToRefresh(); return null;
                case "startLoadMore": LoadMore(); return null;
            }
            if(name.StartsWith("set") && args.Length == 1) {
                settings[name.Substring(3)] = args[0];
                if(name == "setItemsViewProvider" || name == "setOrientation" || name == "setLayout")
                    Rebuild();
                return null;
            }
            if(name.StartsWith("get") || name.StartsWith("is"))
                return Setting(name.Substring(name.StartsWith("is") ? 2 : 3)) ?? (member.EndsWith(")Z") ? false : member.EndsWith(")I") ? (object)0 : IntPtr.Zero);
            return base.Call(member, args);
        }

        int ItemCount => Ask("ItemsViewProvider", "getItemCount.()I") is int count ? count : 0;

        /// <summary>
        /// A user's tap on an item.
        /// </summary>
        public void Tap(int index) => Ask("Listener", "itemTap.(I)V", index);

        /// <summary>
        /// The user pulls the list down: the listener is asked first.
        /// </summary>
        public bool PullToRefresh() {
            if(!(bool)Call("canPullToRefresh.()Z", Array.Empty<object>()))
                return false;
            settings["Refreshing"] = true;
            Ask("Listener", "pullToRefresh.()V");
            return true;
        }

        /// <summary>
        /// The user reaches the end of the list: the listener is asked first.
        /// </summary>
        public bool LoadMore() {
            if(!(bool)Call("canLoadMore.()Z", Array.Empty<object>()))
                return false;
            Ask("Listener", "loadMore.()V");
            return true;
        }

        /// <summary>
        /// The user drags one item onto another: the listener decides and drops.
        /// </summary>
        public bool DragAndDrop(int sourceIndex, int targetIndex) {
            if(!(Ask("Listener", "canStartDrag.(I)Z", sourceIndex) is bool start && start) || !(Ask("Listener", "canDrop.(II)Z", sourceIndex, targetIndex) is bool drop && drop))
                return false;
            Ask("Listener", "drop.(II)V", sourceIndex, targetIndex);
            return true;
        }

        void Rebuild() {
            for(int i = views.Count - 1; i >= 0; i--)
                Recycle(i);
            Update();
        }

        void Recycle(int index) {
            Release(views[index], index);
            views.RemoveAt(index);
            frames.RemoveAt(index);
        }

        /// <summary>
        /// The provider takes back a view that no longer shows the item at this index.
        /// </summary>
        void Release(View view, int index) =>
            Ask("ItemsViewProvider", "recycleView.(Landroid/view/View;II)V", view.Handle, index, Ask("ItemsViewProvider", "getViewTypeByIndex.(I)I", index) ?? 0);

        /// <summary>
        /// Every item gets a view: one that fits its index is updated, another is recycled and a
        /// new one asked for; the views are then measured and placed one after another.
        /// </summary>
        void Update() {
            int count = ItemCount;
            while(views.Count > count)
                Recycle(views.Count - 1);
            for(int i = 0; i < count; i++) {
                if(i < views.Count && Ask("ItemsViewProvider", "checkView.(Landroid/view/View;I)Z", views[i].Handle, i) is bool fits && fits) {
                    Ask("ItemsViewProvider", "updateView.(Landroid/view/View;I)V", views[i].Handle, i);
                    continue;
                }
                var view = (View)JavaVM.Peer((IntPtr)Ask("ItemsViewProvider", "requestViewByIndex.(I)Landroid/view/View;", i), typeof(View));
                Ask("ItemsViewProvider", "enableView.(Landroid/view/View;I)V", view.Handle, i);
                if(i < views.Count) {
                    Release(views[i], i);
                    views[i] = view;
                } else {
                    views.Add(view);
                    frames.Add(IntPtr.Zero);
                }
            }
            Place();
        }

        void Place() {
            var layout = JavaVM.Resolve(Handle("Layout")) as ItemsLayout ?? new ItemsLayout(IsVertical);
            var viewport = JavaRect.New(0, 0, width, height);
            int offset = 0;
            for(int i = 0; i < views.Count; i++) {
                layout.Measure(views[i], width, height);
                int size = Math.Max(Math.Max(Number("ItemSize"), IsVertical ? views[i].MeasuredHeight : views[i].MeasuredWidth), Number("MinItemSize"));
                frames[i] = (IntPtr)layout.Call("calculateFrameWithCurrentOffset.(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", new object[] { offset, size, viewport });
                var frame = (JavaRect)JavaVM.Resolve(frames[i]);
                views[i].Layout(frame.Left, frame.Top, frame.Right, frame.Bottom);
                offset += size;
            }
            contentLength = offset;
        }

        int IndexAt(int x, int y) => frames.FindIndex(f => JavaVM.Resolve(f) is JavaRect r && x >= r.Left && x < r.Right && y >= r.Top && y < r.Bottom);

        /// <summary>
        /// Moves the viewport; the motion direction is that of the last scroll along the list.
        /// </summary>
        void Scroll(int x, int y) {
            int before = IsVertical ? offsetY : offsetX;
            offsetX = Math.Max(0, x);
            offsetY = Math.Max(0, y);
            int after = IsVertical ? offsetY : offsetX;
            motion = after > before ? "FORWARD" : after < before ? "BACKWARD" : "NONE";
        }

        void ScrollTo(int index) {
            if(index >= 0 && index < frames.Count && JavaVM.Resolve(frames[index]) is JavaRect frame)
                Scroll(IsVertical ? 0 : frame.Left, IsVertical ? frame.Top : 0);
        }

        void Move(int from, int to, IntPtr completeAction) {
            if(from >= 0 && from < views.Count && to >= 0 && to < views.Count) {
                var view = views[from];
                views.RemoveAt(from);
                views.Insert(to, view);
                Place();
            }
            if(completeAction != IntPtr.Zero)
                JavaVM.Invoke(completeAction, "java/lang/Runnable", "run.()V", Array.Empty<object>());
        }
    }
}
