using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xunit;

namespace CollectionView.Tests {
    public class DXCollectionViewTests {
        public DXCollectionViewTests() {
            FormsPlatform.Init();
        }

        static DXCollectionView Create(SelectionMode mode, IEnumerable<string> items) =>
            new DXCollectionView { SelectionMode = mode, ItemsSource = new ObservableCollection<string>(items) };

        [Fact]
        public void TapSelectsTheItem() {
            var view = Create(SelectionMode.Single, new[] { "a", "b", "c" });
            var changes = new List<string>();
            view.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            view.ItemTap(1);

            Assert.Equal("b", view.SelectedItem);
            Assert.Equal(new[] { 1 }, view.SelectedIndexes);
            Assert.Contains("SelectedIndexes", changes);
            Assert.Equal(ItemViewType.SelectedItem, view.GetViewTypeByIndex(1));
            Assert.Equal(ItemViewType.Item, view.GetViewTypeByIndex(0));
        }

        [Fact]
        public void TapFollowsTheSelectionMode() {
            var single = Create(SelectionMode.Single, new[] { "a", "b", "c" });
            single.ItemTap(0);
            single.ItemTap(2);
            single.ItemTap(2);
            Assert.Equal(new[] { 2 }, single.SelectedIndexes);

            var multiple = Create(SelectionMode.Multiple, new[] { "a", "b", "c" });
            multiple.ItemTap(0);
            multiple.ItemTap(2);
            Assert.Equal(new[] { 0, 2 }, multiple.SelectedIndexes);
            multiple.ItemTap(0);
            Assert.Equal(new[] { 2 }, multiple.SelectedIndexes);
            Assert.Equal("c", multiple.SelectedItem);

            var none = Create(SelectionMode.None, new[] { "a" });
            none.ItemTap(0);
            none.ItemTap(5);
            Assert.Null(none.SelectedItem);
            Assert.Empty(none.SelectedIndexes);
        }

        [Fact]
        public void SelectionFollowsTheItems() {
            var items = new ObservableCollection<string> { "a", "b", "c" };
            var view = new DXCollectionView { SelectionMode = SelectionMode.Single, ItemsSource = items };

            view.SelectedItem = "c";
            Assert.Equal(new[] { 2 }, view.SelectedIndexes);

            items.RemoveAt(0);
            Assert.Equal(new[] { 1 }, view.SelectedIndexes);

            items.Remove("c");
            Assert.Null(view.SelectedItem);
            Assert.Empty(view.SelectedIndexes);

            view.ItemTap(0);
            view.ItemsSource = new List<string> { "x", "b" };
            Assert.Equal("b", view.SelectedItem);
            view.ItemsSource = new List<string> { "x" };
            Assert.Null(view.SelectedItem);
        }

        [Fact]
        public void SelectedItemTemplateServesSelectedItems() {
            var itemTemplate = new DataTemplate(typeof(Label));
            var selectedTemplate = new DataTemplate(typeof(Label));
            var view = Create(SelectionMode.Single, new[] { "a", "b" });
            view.ItemTemplate = itemTemplate;
            view.SelectedItemTemplate = selectedTemplate;
            view.ItemTap(1);

            Assert.Same(itemTemplate, view.GetTemplate(0, out bool first));
            Assert.False(first);
            Assert.Same(selectedTemplate, view.GetTemplate(1, out bool second));
            Assert.True(second);
        }

        [Fact]
        public void DropMovesTheItemOnlyWhenAllowed() {
            var items = new ObservableCollection<string> { "a", "b", "c" };
            var view = new DXCollectionView { SelectionMode = SelectionMode.Single, ItemsSource = items };
            view.ItemTap(0);

            Assert.False(view.CanDragItem(0));
            view.Drop(0, 2);
            Assert.Equal(new[] { "a", "b", "c" }, items);

            view.AllowDragDropItems = true;
            Assert.False(view.CanDropItem(0, 3));
            view.Drop(0, 2);
            Assert.Equal(new[] { "b", "c", "a" }, items);
            Assert.Equal("a", view.SelectedItem);
            Assert.Equal(new[] { 2 }, view.SelectedIndexes);
        }

        [Fact]
        public void RefreshAndLoadMoreAnswerOnlyWhenEnabledAndIdle() {
            var view = Create(SelectionMode.None, new[] { "a" });
            int refreshes = 0, loads = 0;
            view.PullToRefresh += (s, e) => refreshes++;
            view.LoadMore += (s, e) => loads++;

            Assert.False(view.CanPullToRefreshExecute());
            Assert.False(view.CanLoadMoreExecute());

            view.IsPullToRefreshEnabled = true;
            view.IsLoadMoreEnabled = true;
            Assert.True(view.CanPullToRefreshExecute());
            view.StartPullToRefresh();
            Assert.True(view.IsRefreshing);
            Assert.Equal(1, refreshes);
            Assert.False(view.CanPullToRefreshExecute());
            Assert.False(view.CanLoadMoreExecute());

            view.IsRefreshing = false;
            Assert.True(view.CanLoadMoreExecute());
            view.StartLoadMore();
            Assert.Equal(1, loads);
        }

        [Fact]
        public void ThemeStylesAreInForce() {
            var page = new ContentPage();
            page.Resources["DXCollectionView_IndicatorColor"] = Color.Red;
            page.Resources["DXCollectionView_SelectedItem_BackgroundColor"] = Color.Blue;
            page.Resources["DXCollectionView_Item_BackgroundColor"] = Color.White;
            var view = Create(SelectionMode.Single, new[] { "a" });
            page.Content = view;

            Assert.Equal(Color.Red, view.IndicatorColor);
            Assert.Equal(Color.Blue, view.ActualSelectedItemStyle.BackgroundColor);
            Assert.Equal(Color.White, view.ActualItemStyle.BackgroundColor);
            Assert.Equal(1d, view.ActualItemStyle.BorderThickness);
            view.ItemTap(0);
            Assert.Same(view.ActualSelectedItemStyle, view.GetItemStyle(0));
        }
    }
}
