/*
 * Checks DXCollectionView's selection and theme rules on the view itself, with no renderer
 * involved. It covers taps under each SelectionMode, a selection that follows edits to the bound
 * collection or a replaced ItemsSource, and the styles taken from UIThemeColors. Every test builds
 * its own view, and the constructor calls FormsPlatform.Init first so Xamarin.Forms has platform
 * services before any view exists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.CollectionView.Themes;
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
        public void TapFollowsTheSelectionMode() {
            var single = Create(SelectionMode.Single, new[] { "a", "b", "c" });
            single.ItemTap(0);
            single.ItemTap(2);
            // In Single mode, tapping the row that is already selected keeps it selected rather
            // than clearing it, so the result stays {2}.
            single.ItemTap(2);
            Assert.Equal(new[] { 2 }, single.SelectedIndexes);

            var multiple = Create(SelectionMode.Multiple, new[] { "a", "b", "c" });
            multiple.ItemTap(0);
            multiple.ItemTap(2);
            Assert.Equal(new[] { 0, 2 }, multiple.SelectedIndexes);
            // In Multiple mode a tap toggles, so tapping 0 again drops it, and SelectedItem then
            // reports the only index left, "c".
            multiple.ItemTap(0);
            Assert.Equal(new[] { 2 }, multiple.SelectedIndexes);
            Assert.Equal("c", multiple.SelectedItem);

            var none = Create(SelectionMode.None, new[] { "a" });
            none.ItemTap(0);
            // None ignores every tap, even index 5, which lies past the only item.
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
            // Removing "a" shifts the selected "c" from index 2 to 1 instead of dropping it.
            Assert.Equal(new[] { 1 }, view.SelectedIndexes);

            items.Remove("c");
            Assert.Null(view.SelectedItem);
            Assert.Empty(view.SelectedIndexes);

            view.ItemTap(0);
            // After both removals only "b" is left, so tapping 0 selects it. A new source that
            // contains "b" keeps it selected by value at its new index, and a source without it
            // clears the selection.
            view.ItemsSource = new List<string> { "x", "b" };
            Assert.Equal("b", view.SelectedItem);
            view.ItemsSource = new List<string> { "x" };
            Assert.Null(view.SelectedItem);
        }

        [Fact]
        public void ThemeStylesAreInForce() {
            var colors = new UIThemeColors();
            var view = Create(SelectionMode.Single, new[] { "a" });

            Assert.Equal(colors["DXCollectionView_IndicatorColor"], view.IndicatorColor);
            Assert.Equal(colors["DXCollectionView_SelectedItem_BackgroundColor"], view.ActualSelectedItemStyle.BackgroundColor);
            Assert.Equal(colors["DXCollectionView_Item_BackgroundColor"], view.ActualItemStyle.BackgroundColor);
            Assert.Equal(1d, view.ActualItemStyle.BorderThickness);
            view.ItemTap(0);
            // Once row 0 is selected, GetItemStyle returns the same ActualSelectedItemStyle
            // instance.
            Assert.Same(view.ActualSelectedItemStyle, view.GetItemStyle(0));
        }
    }
}
