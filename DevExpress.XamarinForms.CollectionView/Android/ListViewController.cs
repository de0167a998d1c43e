/*
 * Drives a DXListViewNative from a DXCollectionView. The native list is created with the stored
 * Android context, every mirrored property is copied onto it once in Initialize, and later changes
 * are forwarded by property name. Sizes are converted from Forms units to pixels through the
 * context, and colors are converted to ARGB ints. The controller registers itself on the element
 * through SetNativeView, so the element can tell the native list to update, rebuild, scroll or
 * move items.
 */
using System.ComponentModel;
using Android.Content;
using DevExpress.XamarinForms.CollectionView.Internal;
using Com.Devexpress.Dxlistview;
using Com.Devexpress.Dxlistview.Core;

namespace DevExpress.XamarinForms.CollectionView.Android {
    class ListViewController : ElementController<DXCollectionView, DXListViewNative>, INativeCollectionView {
        readonly Context context;

        public ListViewController(Context context) {
            this.context = context;
        }

        protected override DXListViewNative CreateNativeElement() {
            return new DXListViewNative(context);
        }
        /// <summary>
        /// This runs right after CreateNativeElement, so both NativeElement and Element are
        /// non-null here. Every property that ElementPropertyChanged forwards is also set here, so
        /// a new native list starts out matching the element. SetNativeView comes last, so the
        /// element gets the controller only after the native list is configured.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            NativeElement.Orientation = Element.Orientation.ToNative();
            NativeElement.MinItemSize = Element.MinItemSize.ToNative(context);
            NativeElement.ItemSize = Element.ItemSize.ToNative(context);
            NativeElement.MinGroupItemSize = Element.MinGroupHeaderSize.ToNative(context);
            NativeElement.GroupItemSize = Element.GroupHeaderSize.ToNative(context);
            NativeElement.IndicatorColor = Element.IndicatorColor.ToNative();
            NativeElement.PullToRefreshEnabled = Element.IsPullToRefreshEnabled;
            NativeElement.LoadMoreEnabled = Element.IsLoadMoreEnabled;
            NativeElement.Refreshing = Element.IsRefreshing;
            NativeElement.AllowCascadeUpdate = Element.AllowCascadeUpdate;
            NativeElement.ScrollBarVisible = Element.IsScrollBarVisible;
            // The items view provider is bound to this element and its DataAdapter, and the native
            // list asks it for item views.
            NativeElement.ItemsViewProvider = new ViewProvider(context, Element, Element.DataAdapter);
            Element.SetNativeView(this);
        }

        /// <summary>
        /// Property names are matched as literal strings, and names that aren't listed are ignored,
        /// so renaming a property on DXCollectionView silently stops it from syncing. The Forms
        /// names don't always match the native ones; for example, MinGroupHeaderSize maps to
        /// MinGroupItemSize.
        /// </summary>
        protected override void ElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch(e.PropertyName) {
                case "AllowCascadeUpdate": NativeElement.AllowCascadeUpdate = Element.AllowCascadeUpdate; break;
                case "Orientation": NativeElement.Orientation = Element.Orientation.ToNative(); break;
                case "MinItemSize": NativeElement.MinItemSize = Element.MinItemSize.ToNative(context); break;
                case "ItemSize": NativeElement.ItemSize = Element.ItemSize.ToNative(context); break;
                case "MinGroupHeaderSize": NativeElement.MinGroupItemSize = Element.MinGroupHeaderSize.ToNative(context); break;
                case "GroupHeaderSize": NativeElement.GroupItemSize = Element.GroupHeaderSize.ToNative(context); break;
                case "IndicatorColor": NativeElement.IndicatorColor = Element.IndicatorColor.ToNative(); break;
                case "IsPullToRefreshEnabled": NativeElement.PullToRefreshEnabled = Element.IsPullToRefreshEnabled; break;
                case "IsLoadMoreEnabled": NativeElement.LoadMoreEnabled = Element.IsLoadMoreEnabled; break;
                case "IsRefreshing": NativeElement.Refreshing = Element.IsRefreshing; break;
                case "IsScrollBarVisible": NativeElement.ScrollBarVisible = Element.IsScrollBarVisible; break;
                // SelectedIndexes has no native value to copy, so the native list is asked to
                // UpdateItems instead.
                case "SelectedIndexes": NativeElement.UpdateItems(); break;
            }
        }
        void INativeCollectionView.UpdateItems() => NativeElement.UpdateItems();
        void INativeCollectionView.Rebuild() => NativeElement.Rebuild();
        void INativeCollectionView.ScrollTo(int index) => NativeElement.ScrollToItem(index);
        /// <summary>
        /// The managed callback is wrapped in a Java Runnable so the native list can invoke it when
        /// the move finishes. The animate flag is passed through unchanged.
        /// </summary>
        void INativeCollectionView.MoveItem(int fromVisibleIndex, int toVisibleIndex, System.Action completeAction, bool animate) {
            NativeElement.MoveItem(fromVisibleIndex, toVisibleIndex, new Java.Lang.Runnable(completeAction), animate);
        }
        public override void Dispose() {
            // The base call runs first, so property changes stop reaching NativeElement before the
            // element's reference to this controller is cleared.
            base.Dispose();
            // A controller whose element was cleared has no shared control to release.
            Element?.SetNativeView(null);
        }
    }
}
