// Example of the binding's public types that the app does not use (DXVirtualScrollView, the two
// item layouts, DXViewType), run against the Android stand-in: a scroll view of five rows of
// growing size is laid out down and then across, scrolled, and tapped both ways.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Com.Devexpress.Dxlistview;
using Com.Devexpress.Dxlistview.Core;
using Com.Devexpress.Dxlistview.Layouts;

// Builds one list view, feeds it a five-row provider and a tap listener, and runs it through
// measure, layout, scrolling, two taps and a layout swap, printing what the list reports at each
// step. The provider and listener are plain managed classes. They reach the Java side because they
// derive from Java.Lang.Object. The Row views size themselves from their constructor arguments
// unless a measure spec fixes the size.
var context = new Activity();
// Creates the Java instance from its class name and constructor signature, then wraps the returned
// local reference; TransferLocalRef hands ownership of that reference to the wrapper.
var list = Java.Lang.Object.GetObject<DXVirtualScrollView>(JNIEnv.StartCreateInstance("com/devexpress/dxlistview/DXVirtualScrollView", "(Landroid/content/Context;)V"), JniHandleOwnership.TransferLocalRef);
list.Layout = new ComplexVerticalItemsLayout();
list.ItemsViewProvider = new Rows(context, 5);
list.Listener = new Taps();
// A measure spec packs the mode into the top two bits and the size into the rest, so OR-ing 1080
// with Exactly asks for exactly 1080 pixels; the height spec asks for exactly 400.
list.Measure(1080 | (int)MeasureSpecMode.Exactly, 400 | (int)MeasureSpecMode.Exactly);
list.InvokeLayout(0, 0, 1080, 400);
Console.WriteLine($"{list.ItemsCount} items, vertical: {list.IsVertical}, can scroll up: {list.CanScrollUp()}");

list.ScrollTo(0, 120);
Rect viewport = list.Viewport;
Point point = list.TransformPoint(new Point(10, 10));
Console.WriteLine($"after scrolling: viewport {viewport.Left},{viewport.Top}-{viewport.Right},{viewport.Bottom}, screen point 10,10 is content point {point.X},{point.Y}");
// A lone Up event at 10,10 with zero down and event times, given to the list with no Down before
// it.
list.ProcessTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 10, 10));

// LayoutSubviews is called right after the swap, so IsVertical is read after the list has laid
// itself out with the new layout.
list.Layout = new ComplexHorizontalItemsLayout();
list.LayoutSubviews();
Console.WriteLine($"with the horizontal layout, vertical: {list.IsVertical}");
list.ScrollTo(0, 0);
// The tap at x = 500 comes after scrolling back to 0,0, so it lands 500 pixels along the first
// line of the horizontal layout.
list.ProcessTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 500, 10));
// Marks the entry whose handle equals the one ValueOf returns for "SELECTED_ITEM".
foreach(var type in DXViewType.Values())
    Console.WriteLine($"view type {type.Value}{(type.Handle == DXViewType.ValueOf("SELECTED_ITEM").Handle ? " (selected item)" : "")}");

/// <summary>
/// Row i is 100 + 10 i pixels high and 200 + 10 i pixels wide.
/// </summary>
class Rows : Java.Lang.Object, IDXListItemViewProvider {
    readonly Context context;

    public Rows(Context context, int count) {
        this.context = context;
        ItemCount = count;
    }
    public int ItemCount { get; }
    /// <summary>
    /// Every request builds a fresh Row; GetViewByIndex goes through the same path, so no view is
    /// ever reused.
    /// </summary>
    public View RequestViewByIndex(int index) => new Row(context, 200 + 10 * index, 100 + 10 * index);
    public View GetViewByIndex(int index) => RequestViewByIndex(index);
    /// <summary>
    /// Accepts every view for every index, and the enable, update and recycle callbacks below do
    /// nothing.
    /// </summary>
    public bool CheckView(View view, int index) => true;
    public void EnableView(View view, int index) { }
    public void UpdateView(View view, int index) { }
    public void RecycleView(View view, int index, int viewType) { }
    /// <summary>
    /// Every index reports the Item view type.
    /// </summary>
    public int GetViewTypeByIndex(int visibleIndex) => DXViewType.Item.Value;
}

/// <summary>
/// A bare view whose only behaviour is how it measures itself.
/// </summary>
class Row : View {
    readonly int width, height;

    public Row(Context context, int width, int height) : base(context) {
        this.width = width;
        this.height = height;
    }
    /// <summary>
    /// Each axis keeps its own size unless its spec is Exactly. Example: row 2 (220 by 120) given
    /// an Exactly width of 1080 and an unspecified height measures 1080 by 120.
    /// </summary>
    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
        SetMeasuredDimension(MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(widthMeasureSpec) : width, MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : height);
}

/// <summary>
/// Only taps are acted on; every Can… answer is false, so drag, drop, pull-to-refresh and load-more
/// are all refused.
/// </summary>
class Taps : Java.Lang.Object, IListViewListener {
    public void ItemTap(int visibleIndex) => Console.WriteLine($"tap on row {visibleIndex}");
    public bool CanStartDrag(int sourceIndex) => false;
    public bool CanDrop(int sourceIndex, int targetIndex) => false;
    public void Drop(int sourceIndex, int targetIndex) { }
    public bool CanPullToRefresh() => false;
    public void PullToRefresh() { }
    public bool CanLoadMore() => false;
    public void LoadMore() { }
}
