/*
 * Drives DXCollectionView through the Android renderer that Xamarin.Forms creates for it. The
 * tests check that taps, collection changes, bound properties, templates, refresh, load-more and
 * drag-and-drop pass between the Forms view and the native list. The constructor builds one view
 * over three strings and attaches the renderer's view to a window. It then takes that view's first
 * child as the DXListViewNative control and resolves the Java-side ListView behind the control's
 * handle. The tests act on that object as a user would and read back both sides.
 */
using System.Collections.ObjectModel;
using Android.App;
using Android.Runtime;
using Android.Views;
using Com.Devexpress.Dxlistview;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace CollectionView.Tests {
    /// <summary>
    /// DXCollectionView as the platform shows it: through its exported renderer, which drives the
    /// native list of the binding.
    /// </summary>
    public class RendererTests {
        readonly DXCollectionView view;
        readonly ObservableCollection<string> items = new ObservableCollection<string> { "a", "b", "c" };
        readonly DXListViewNative control;
        readonly Java.Side.ListView native;

        public RendererTests() {
            FormsPlatform.Init();
            // The renderer's assembly is loaded, as the app's assemblies are on a device.
            _ = typeof(DevExpress.XamarinForms.CollectionView.Android.TypeExtensions).Assembly;
            view = new DXCollectionView { SelectionMode = SelectionMode.Single, ItemsSource = items };
            var renderer = Platform.CreateRendererWithContext(view, new Activity());
            renderer.View.DispatchAttachedToWindow();
            control = (DXListViewNative)((ViewGroup)renderer.View).GetChildAt(0);
            native = (Java.Side.ListView)JavaVM.Resolve(control.Handle);
        }

        /// <summary>
        /// Each native item view is a ViewGroup whose first child is the renderer of the Forms
        /// Label that shows the item, so its Text is what the row displays.
        /// </summary>
        static string Text(Android.Views.View itemView) => ((Label)((IVisualElementRenderer)((ViewGroup)itemView).GetChildAt(0)).Element).Text;

        [Fact]
        public void TapOnANativeRowSelectsTheItem() {
            Assert.Equal(new[] { "a", "b", "c" }, new[] { Text(native.ItemViews[0]), Text(native.ItemViews[1]), Text(native.ItemViews[2]) });
            native.Tap(1);
            Assert.Equal("b", view.SelectedItem);
            Assert.Equal(new[] { 1 }, view.SelectedIndexes);

            // Adding to the bound ObservableCollection after the renderer exists has to reach the
            // native list as a fourth row.
            items.Add("d");
            Assert.Equal(4, native.ItemViews.Count);
            Assert.Equal("d", Text(native.ItemViews[3]));
        }

        [Fact]
        public void RendererWhoseElementWasClearedIsDisposed() {
            var renderer = Platform.CreateRendererWithContext(new DXCollectionView(), new Activity());
            // There is no assertion: the test passes if disposing a renderer whose element was set
            // to null throws nothing.
            renderer.SetElement(null);
            renderer.View.Dispose();
        }

        [Fact]
        public void ControlPropertiesReachTheNativeList() {
            Assert.False(control.PullToRefreshEnabled);
            view.IsPullToRefreshEnabled = true;
            view.ItemSize = 40;
            view.Orientation = LayoutOrientation.Horizontal;
            Assert.True(control.PullToRefreshEnabled);
            Assert.Equal(40, control.ItemSize);
            // Orientation is compared by Handle, the underlying Java object, rather than by
            // managed wrapper reference.
            Assert.Equal(DXLOrientation.Horizontal.Handle, control.Orientation.Handle);
        }

        [Fact]
        public void ItemViewsAreReusedPerTemplate() {
            view.ItemTemplate = new DataTemplate(() => { var label = new Label(); label.SetBinding(Label.TextProperty, "."); return label; });
            view.SelectedItemTemplate = new DataTemplate(() => { var label = new Label { FontAttributes = FontAttributes.Bold }; label.SetBinding(Label.TextProperty, "."); return label; });
            var first = native.ItemViews[0];

            native.Tap(0);
            var selected = native.ItemViews[0];
            // Selecting row 0 moves it to SelectedItemTemplate, so it gets a new view instead of
            // the first one.
            Assert.NotSame(first, selected);
            Assert.Equal(FontAttributes.Bold, ((Label)((IVisualElementRenderer)((ViewGroup)selected).GetChildAt(0)).Element).FontAttributes);

            native.Tap(1);
            // Moving the selection to row 1 gives row 0 back its earlier normal-template view. Row
            // 1 takes over the selected-template view, rebound to show "b".
            Assert.Same(first, native.ItemViews[0]);
            Assert.Same(selected, native.ItemViews[1]);
            Assert.Equal("b", Text(native.ItemViews[1]));
        }

        [Fact]
        public void RefreshLoadMoreAndDragAskTheControlFirst() {
            int refreshes = 0, loads = 0;
            view.PullToRefresh += (s, e) => refreshes++;
            view.LoadMore += (s, e) => loads++;

            // Both gestures are refused while their features are off.
            Assert.False(native.PullToRefresh());
            Assert.False(native.LoadMore());
            view.IsPullToRefreshEnabled = view.IsLoadMoreEnabled = true;
            Assert.True(native.PullToRefresh());
            Assert.True(view.IsRefreshing);
            Assert.True(control.Refreshing);
            // While IsRefreshing is true, a second refresh and a load-more are both refused.
            // Clearing it lets load-more through, so each event fires exactly once.
            Assert.False(native.PullToRefresh());
            Assert.False(native.LoadMore());
            view.IsRefreshing = false;
            Assert.True(native.LoadMore());
            Assert.Equal((1, 1), (refreshes, loads));

            Assert.False(native.DragAndDrop(0, 2));
            view.AllowDragDropItems = true;
            Assert.True(native.DragAndDrop(0, 2));
            // Once allowed, dragging row 0 to 2 reorders the bound list itself, so a, b, c becomes
            // b, c, a.
            Assert.Equal(new[] { "b", "c", "a" }, items);
            Assert.Equal("a", Text(native.ItemViews[2]));
        }
    }
}
