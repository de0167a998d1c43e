/*
 * A Xamarin.Forms view that owns the items, selection and refresh state, while a platform renderer
 * draws them through INativeCollectionView. ItemsSource is copied into ItemsAdapter, and every
 * visible index refers to that copy. While the control is attached, a CollectionChanged from the
 * source reloads the copy and asks the native view to update. A new source or template asks it to
 * rebuild. Selection is kept as visible indexes, and each reload maps the selected items back to
 * their new indexes. SetSelection writes the last selected item to SelectedItem, and the
 * renderer's SetNativeView must come before any native update is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.XamarinForms.CollectionView.Internal;
using DevExpress.XamarinForms.CollectionView.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/collectionview", "DevExpress.XamarinForms.CollectionView")]

namespace DevExpress.XamarinForms.CollectionView {
    public enum LayoutOrientation { Vertical, Horizontal }

    /// <summary>
    /// Kind of view an item is shown with; the value is handed to the native list as its view type.
    /// </summary>
    public enum ItemViewType { Item, GroupItem, SelectedItem, LoadMoreItem }

    /// <summary>
    /// The native list as the shared control sees it.
    /// </summary>
    public interface INativeCollectionView {
        /// <summary>
        /// Called after the items of the current source change or after a drop, once the copy has
        /// already been reloaded.
        /// </summary>
        void UpdateItems();
        /// <summary>
        /// Called when ItemsSource, ItemTemplate or SelectedItemTemplate is replaced, and when the
        /// control is attached again.
        /// </summary>
        void Rebuild();
        void ScrollTo(int index);
        void MoveItem(int fromVisibleIndex, int toVisibleIndex, Action completeAction, bool animate);
    }

    /// <summary>
    /// The items of the control by visible index.
    /// </summary>
    public interface IListViewDataAdapter {
        int ItemCount { get; }
        /// <summary>
        /// The control's own adapter answers null for an index outside 0 to ItemCount - 1.
        /// </summary>
        object GetInfo(int index);
    }

    /// <summary>
    /// A list of items shown through a template, with selection, pull-to-refresh, load-more and
    /// drag and drop; a platform renderer shows it natively and reports taps and gestures back.
    /// </summary>
    public class DXCollectionView : View {
        /// <summary>
        /// A new source is subscribed to, reloaded and rebuilt, and the selection is remapped
        /// against its items.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).OnItemsSourceChanged());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).nativeView?.Rebuild());
        public static readonly BindableProperty SelectedItemTemplateProperty = BindableProperty.Create(nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).nativeView?.Rebuild());
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(DXCollectionView), SelectionMode.None, propertyChanged: (b, o, n) => ((DXCollectionView)b).OnSelectionModeChanged());
        /// <summary>
        /// Two-way: the control writes back the last selected item, and a value set from outside
        /// replaces the whole selection.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DXCollectionView), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((DXCollectionView)b).OnSelectedItemChanged(n));
        /// <summary>
        /// Orientation, the size properties, IndicatorColor, AllowCascadeUpdate and
        /// IsScrollBarVisible have no change handler and are never read in this class.
        /// </summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(LayoutOrientation), typeof(DXCollectionView), LayoutOrientation.Vertical);
        public static readonly BindableProperty MinItemSizeProperty = BindableProperty.Create(nameof(MinItemSize), typeof(double), typeof(DXCollectionView), 0d);
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(DXCollectionView), 0d);
        public static readonly BindableProperty MinGroupHeaderSizeProperty = BindableProperty.Create(nameof(MinGroupHeaderSize), typeof(double), typeof(DXCollectionView), 0d);
        public static readonly BindableProperty GroupHeaderSizeProperty = BindableProperty.Create(nameof(GroupHeaderSize), typeof(double), typeof(DXCollectionView), 0d);
        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(DXCollectionView), Color.Default);
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(DXCollectionView), false);
        public static readonly BindableProperty IsLoadMoreEnabledProperty = BindableProperty.Create(nameof(IsLoadMoreEnabled), typeof(bool), typeof(DXCollectionView), false);
        /// <summary>
        /// Two-way because StartPullToRefresh sets it to true and the app sets it back; while it is
        /// true, neither pull-to-refresh nor load-more can start.
        /// </summary>
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(DXCollectionView), false, BindingMode.TwoWay);
        public static readonly BindableProperty AllowCascadeUpdateProperty = BindableProperty.Create(nameof(AllowCascadeUpdate), typeof(bool), typeof(DXCollectionView), true);
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(DXCollectionView), true);
        public static readonly BindableProperty AllowDragDropItemsProperty = BindableProperty.Create(nameof(AllowDragDropItems), typeof(bool), typeof(DXCollectionView), false);

        /// <summary>
        /// Copy of the source that every visible index refers to; only Reload replaces it.
        /// </summary>
        readonly ItemsAdapter dataAdapter;
        /// <summary>
        /// Null until the renderer calls SetNativeView, so every call on it is null-conditional.
        /// </summary>
        INativeCollectionView nativeView;
        /// <summary>
        /// The one source whose CollectionChanged is subscribed, or null.
        /// </summary>
        INotifyCollectionChanged observedSource;
        /// <summary>
        /// detached keeps the control from subscribing while it is out of the tree, and dropping
        /// mutes source events while Drop moves an item.
        /// </summary>
        bool detached, dropping;
        /// <summary>
        /// Static, so the first constructor creates these dictionaries and every control then
        /// merges the same instances.
        /// </summary>
        static UIThemeCore theme;
        static UIThemeColors colors;
        /// <summary>
        /// Replaced whole by SetSelection and never changed in place, so a list read earlier from
        /// SelectedIndexes keeps its contents.
        /// </summary>
        List<int> selectedIndexes = new List<int>();
        ItemStyle itemStyle;
        SelectedItemStyle selectedItemStyle;

        public DXCollectionView() {
            dataAdapter = new ItemsAdapter(this);
            // The theme's implicit styles, resources and colours reach the control and its item views.
            Resources.MergedDictionaries.Add(theme ?? (theme = new UIThemeCore()));
            Resources.MergedDictionaries.Add(colors ?? (colors = new UIThemeColors()));
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public LayoutOrientation Orientation { get => (LayoutOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double MinItemSize { get => (double)GetValue(MinItemSizeProperty); set => SetValue(MinItemSizeProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public double MinGroupHeaderSize { get => (double)GetValue(MinGroupHeaderSizeProperty); set => SetValue(MinGroupHeaderSizeProperty, value); }
        public double GroupHeaderSize { get => (double)GetValue(GroupHeaderSizeProperty); set => SetValue(GroupHeaderSizeProperty, value); }
        public Color IndicatorColor { get => (Color)GetValue(IndicatorColorProperty); set => SetValue(IndicatorColorProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsLoadMoreEnabled { get => (bool)GetValue(IsLoadMoreEnabledProperty); set => SetValue(IsLoadMoreEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public bool AllowCascadeUpdate { get => (bool)GetValue(AllowCascadeUpdateProperty); set => SetValue(AllowCascadeUpdateProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public bool AllowDragDropItems { get => (bool)GetValue(AllowDragDropItemsProperty); set => SetValue(AllowDragDropItemsProperty, value); }

        /// <summary>
        /// Visible indexes of the selected items, in the order they were selected.
        /// </summary>
        public IReadOnlyList<int> SelectedIndexes => selectedIndexes;

        public event EventHandler PullToRefresh;
        public event EventHandler LoadMore;

        public IListViewDataAdapter DataAdapter => dataAdapter;
        /// <summary>
        /// Built once, so later theme edits reach the style only through the dynamic resources that
        /// CreateStyle links.
        /// </summary>
        public ItemStyle ActualItemStyle => itemStyle ?? (itemStyle = CreateStyle<ItemStyle>());
        public SelectedItemStyle ActualSelectedItemStyle => selectedItemStyle ?? (selectedItemStyle = CreateStyle<SelectedItemStyle>());

        public void SetNativeView(INativeCollectionView nativeView) {
            // Only stores the reference; it starts no reload or rebuild.
            this.nativeView = nativeView;
        }
        /// <summary>
        /// Changes of the source are followed only while the control is in the visual tree; on
        /// its return the items are read again.
        /// </summary>
        public void OnAttachedToTree() {
            detached = false;
            // Reloading also remaps the selection against whatever the source holds now.
            OnItemsSourceChanged();
        }
        public void OnDetachedFromTree() {
            detached = true;
            // Only the subscription is dropped; the copied items and the selection stay as they
            // are until the next attach.
            ObserveSource(null);
        }

        public ItemViewType GetViewTypeByIndex(int visibleIndex) {
            // Returns only Item or SelectedItem, found by a linear scan of the selection.
            return selectedIndexes.Contains(visibleIndex) ? ItemViewType.SelectedItem : ItemViewType.Item;
        }
        public ItemStyle GetItemStyle(int visibleIndex) {
            return GetViewTypeByIndex(visibleIndex) == ItemViewType.SelectedItem ? ActualSelectedItemStyle : ActualItemStyle;
        }
        /// <summary>
        /// A selected item uses SelectedItemTemplate when one is set; otherwise every item uses
        /// ItemTemplate, or a label with the item's text when there is none.
        /// </summary>
        public DataTemplate GetTemplate(int visibleIndex, out bool isSelectedItemTemplate) {
            isSelectedItemTemplate = SelectedItemTemplate != null && GetViewTypeByIndex(visibleIndex) == ItemViewType.SelectedItem;
            if(isSelectedItemTemplate)
                return SelectedItemTemplate;
            // The fallback is stored in ItemTemplate, so its change handler asks the native view
            // to rebuild, and later calls reuse it. The "." binding shows the item itself as the
            // label's text.
            return ItemTemplate ?? (ItemTemplate = new DataTemplate(() => {
                var label = new Label();
                label.SetBinding(Label.TextProperty, ".");
                return label;
            }));
        }

        /// <summary>
        /// A tap selects the item: in Single mode it replaces the selection, in Multiple mode it
        /// toggles the item; with selection off it changes nothing.
        /// </summary>
        public void ItemTap(int visibleIndex) {
            // The range is checked against the copied items, not the live source.
            if(SelectionMode == SelectionMode.None || visibleIndex < 0 || visibleIndex >= dataAdapter.ItemCount)
                return;
            var indexes = SelectionMode == SelectionMode.Single ? new List<int>() : new List<int>(selectedIndexes);
            // Remove returns false for an index that wasn't selected, so that index is added. In
            // Single mode the list starts empty, so the tapped index always ends up alone.
            // Example: in Multiple mode with [2, 5], tapping 5 gives [2] and tapping 7 gives [2,
            // 5, 7]; in Single mode, tapping 5 on [5] gives [5] again.
            if(!indexes.Remove(visibleIndex) || SelectionMode == SelectionMode.Single)
                indexes.Add(visibleIndex);
            SetSelection(indexes);
        }

        public bool CanPullToRefreshExecute() => IsPullToRefreshEnabled && !IsRefreshing;
        public void StartPullToRefresh() {
            // Set before the event is raised, so CanPullToRefreshExecute returns false from here
            // until the app clears it.
            IsRefreshing = true;
            PullToRefresh?.Invoke(this, EventArgs.Empty);
        }
        public bool CanLoadMoreExecute() => IsLoadMoreEnabled && !IsRefreshing;
        public void StartLoadMore() {
            // Unlike pull-to-refresh, this sets no flag, so CanLoadMoreExecute gives the same
            // answer after the call.
            LoadMore?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Needs a writable IList source, because Drop edits that list directly; the index is
        /// checked against the copied items.
        /// </summary>
        public bool CanDragItem(int visibleIndex) => AllowDragDropItems && ItemsSource is IList list && !list.IsReadOnly && IsInRange(visibleIndex);
        public bool CanDropItem(int sourceIndex, int targetIndex) => CanDragItem(sourceIndex) && IsInRange(targetIndex);
        /// <summary>
        /// Moves the dragged item of the source list to the target index; the selection follows
        /// the selected items.
        /// </summary>
        public void Drop(int sourceIndex, int targetIndex) {
            if(!CanDropItem(sourceIndex, targetIndex))
                return;
            var list = (IList)ItemsSource;
            // Read before the removal so that the same object is inserted again.
            var item = list[sourceIndex];
            // The move is taken as one change, so the moved item keeps its selection.
            dropping = true;
            try {
                list.RemoveAt(sourceIndex);
                // The target counts positions after the removal: on [A, B, C, D], Drop(0, 2) gives
                // [B, C, A, D]. The target was checked below the old count, so it is at most the
                // new count, which Insert accepts.
                list.Insert(targetIndex, item);
            } finally {
                // Reset in finally, so a list that throws doesn't leave source events muted.
                dropping = false;
            }
            // One reload after both edits remaps the selection: with A selected at 0, the
            // selection becomes [2].
            OnItemsChanged();
            // UpdateItems rather than Rebuild, because the source object is unchanged.
            nativeView?.UpdateItems();
        }

        bool IsInRange(int visibleIndex) => visibleIndex >= 0 && visibleIndex < dataAdapter.ItemCount;

        void OnItemsSourceChanged() {
            // Subscribes before reloading. While the control is detached no subscription is made,
            // but the items are still reloaded and rebuilt.
            ObserveSource(detached ? null : ItemsSource as INotifyCollectionChanged);
            OnItemsChanged();
            nativeView?.Rebuild();
        }
        void ObserveSource(INotifyCollectionChanged source) {
            // Unsubscribing first leaves a single handler even when the same source is passed
            // again; null only unsubscribes.
            if(observedSource != null)
                observedSource.CollectionChanged -= OnSourceCollectionChanged;
            observedSource = source;
            if(observedSource != null)
                observedSource.CollectionChanged += OnSourceCollectionChanged;
        }
        /// <summary>
        /// Every kind of change, a reset included, leads to a full reload.
        /// </summary>
        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Drop reloads once by itself after both of its edits.
            if(dropping)
                return;
            OnItemsChanged();
            nativeView?.UpdateItems();
        }
        /// <summary>
        /// The items are read again; selected items that are gone leave the selection.
        /// </summary>
        void OnItemsChanged() {
            // Selected items are captured as objects before the reload, because their indexes may
            // shift.
            var selected = selectedIndexes.Select(dataAdapter.GetInfo).ToList();
            dataAdapter.Reload();
            // IndexOf finds the first equal item, and items that are gone or null give -1 and
            // leave the selection. Example: in [A, B, C] with C selected at 2, removing A finds C
            // at 1, so the selection becomes [1].
            SetSelection(selected.Select(dataAdapter.IndexOf).Where(i => i >= 0).ToList());
        }
        void OnSelectionModeChanged() {
            // None clears the selection. Single keeps only the last selected index, so [2, 5, 7]
            // becomes [7]. Multiple keeps the selection as it is.
            if(SelectionMode == SelectionMode.None)
                SetSelection(new List<int>());
            else if(SelectionMode == SelectionMode.Single && selectedIndexes.Count > 1)
                SetSelection(selectedIndexes.Skip(selectedIndexes.Count - 1).ToList());
        }
        void OnSelectedItemChanged(object item) {
            // Returns when the value already matches the selection: null with nothing selected, or
            // the item at the last selected index. SetSelection updates the indexes before writing
            // SelectedItem, so its own write ends here instead of looping.
            if(item == null ? selectedIndexes.Count == 0 : selectedIndexes.Count > 0 && Equals(dataAdapter.GetInfo(selectedIndexes[selectedIndexes.Count - 1]), item))
                return;
            int index = dataAdapter.IndexOf(item);
            // A value set from outside replaces the whole selection with the first index of that
            // item, even in Multiple mode. An item missing from the copy, or mode None, clears the
            // selection and so sets SelectedItem back to null.
            SetSelection(index < 0 || SelectionMode == SelectionMode.None ? new List<int>() : new List<int> { index });
        }
        void SetSelection(List<int> indexes) {
            // Order counts, so the same indexes in a different order are a change.
            bool changed = !indexes.SequenceEqual(selectedIndexes);
            // Assigned before SelectedItem so that its change handler sees the new selection and
            // returns.
            selectedIndexes = indexes;
            SelectedItem = indexes.Count > 0 ? dataAdapter.GetInfo(indexes[indexes.Count - 1]) : null;
            if(changed)
                OnPropertyChanged(nameof(SelectedIndexes));
        }

        /// <summary>
        /// A style object belongs to this control, so the theme's implicit style for its type and
        /// the dynamic resources in that style are resolved from here up.
        /// </summary>
        T CreateStyle<T>() where T : ItemStyle, new() {
            // Setting Parent places the style under this control, so its dynamic resources resolve
            // from here up.
            var style = new T { Parent = this };
            // Only the style keyed by T's own full name is read, so a SelectedItemStyle takes
            // nothing from a style keyed for ItemStyle.
            if(Resources.TryGetValue(typeof(T).FullName, out var value) && value is Style implicitStyle)
                foreach(var setter in implicitStyle.Setters) {
                    if(setter.Value is DynamicResource resource)
                        style.SetDynamicResource(setter.Property, resource.Key);
                    else
                        style.SetValue(setter.Property, setter.Value);
                }
            return style;
        }

        /// <summary>
        /// The items of ItemsSource in their order, read once per change of the source.
        /// </summary>
        class ItemsAdapter : IListViewDataAdapter {
            readonly DXCollectionView owner;
            List<object> items = new List<object>();

            public ItemsAdapter(DXCollectionView owner) {
                this.owner = owner;
            }
            public int ItemCount => items.Count;
            /// <summary>
            /// An out-of-range index gives null instead of throwing.
            /// </summary>
            public object GetInfo(int index) => index >= 0 && index < items.Count ? items[index] : null;
            /// <summary>
            /// Null is never found, so a selected null item drops out at the next reload; otherwise
            /// the first item that is Equal wins.
            /// </summary>
            public int IndexOf(object item) => item == null ? -1 : items.IndexOf(item);
            public void Reload() {
                // A null source gives an empty list. The source is enumerated once and copied, so
                // later changes are seen only after another Reload.
                items = owner.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            }
        }
    }
}
