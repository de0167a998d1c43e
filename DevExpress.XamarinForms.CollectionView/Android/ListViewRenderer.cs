/*
 * Xamarin.Forms renderer for DXCollectionView on Android. It hands native control creation and
 * property syncing to a ListViewController, and it sets itself as the native list's listener. In
 * that role it forwards drag-and-drop checks, taps, pull-to-refresh and load-more requests to the
 * element, and it also tells the element when the view is attached to or detached from the window.
 */
using Android.Content;
using DevExpress.XamarinForms.CollectionView.Internal;
using Xamarin.Forms.Platform.Android;
using Com.Devexpress.Dxlistview;

namespace DevExpress.XamarinForms.CollectionView.Android {
    class ListViewRenderer :  ViewRenderer<DXCollectionView, DXListViewNative>, IListViewListener {
        ListViewController controller;

        public ListViewRenderer(Context context) : base(context){}

        /// <summary>
        /// A controller is created only when no native control exists yet and a new element
        /// arrives. Later element changes reuse the same controller, which rebuilds the native list
        /// only if the element actually differs. The listener is assigned after each
        /// SetNativeControl so that the current native list reports to this renderer.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<DXCollectionView> e) {
            base.OnElementChanged(e);

           if (Control == null && e.NewElement != null)
                controller = new ListViewController(Context);

            if (controller != null) {
                controller.UpdateElement(e.NewElement);
                if (controller.NativeElement != null) {
                    SetNativeControl(controller.NativeElement);
                    controller.NativeElement.Listener = this;
                }
            }
        }

        protected override void OnDetachedFromWindow() {
            base.OnDetachedFromWindow();
            Element.OnDetachedFromTree();
        }

        protected override void OnAttachedToWindow() {
            base.OnAttachedToWindow();
            Element.OnAttachedToTree();
        }

        /// <summary>
        /// The controller is disposed before the base renderer, so it detaches from the element
        /// while the element is still reachable. Setting the field to null keeps a repeated Dispose
        /// call from disposing the controller twice.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (controller != null) {
                controller.Dispose();
                controller = null;
            }
            base.Dispose(disposing);
        }

        bool IListViewListener.CanStartDrag(int sourceIndex) => Element.CanDragItem(sourceIndex);
        bool IListViewListener.CanDrop(int sourceIndex, int targetIndex) => Element.CanDropItem(sourceIndex, targetIndex);
        void IListViewListener.Drop(int sourceIndex, int targetIndex) => Element.Drop(sourceIndex, targetIndex);
        void IListViewListener.ItemTap(int visibleIndex) => Element.ItemTap(visibleIndex);
        bool IListViewListener.CanPullToRefresh() => Element.CanPullToRefreshExecute();
        void IListViewListener.PullToRefresh() => Element.StartPullToRefresh();
        bool IListViewListener.CanLoadMore() => Element.CanLoadMoreExecute();
        void IListViewListener.LoadMore() => Element.StartLoadMore();
    }
}
