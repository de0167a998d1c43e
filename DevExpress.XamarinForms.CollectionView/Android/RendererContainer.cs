/*
 * Hosts Xamarin.Forms item views inside the Android native list. RendererContainer wraps one Forms
 * renderer and turns Android measure and layout passes, which work in pixels, into Forms Measure
 * and Layout calls, which work in device-independent units. ViewProvider serves the native list:
 * it builds containers from the item's resolved template, or reuses one from a per-template pool
 * that RecycleView fills. It binds containers to items through GetInfo and sets their Normal or
 * Selected visual state by index.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using System.Runtime.CompilerServices;
using Android.Views;
using Android.Runtime;
using Com.Devexpress.Dxlistview.Core;
using System.Collections.Generic;
using DevExpress.XamarinForms.CollectionView.Internal;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public class RendererContainer : ViewGroup {
        internal DataTemplate Template { get; set; }
        /// <summary>
        /// A container with zero alpha counts as hidden; measure and layout then skip the Forms
        /// element entirely.
        /// </summary>
        internal bool IsVisible {
            get { return Alpha > 0; }
        }
        internal VisualElement Element {
            get { return renderer?.Element; }
        }
        IVisualElementRenderer renderer;
        public RendererContainer(Context context, IVisualElementRenderer renderer) : base(context) {
            this.renderer = renderer;
            AddView(renderer.View);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            // A hidden container simply takes the spec sizes as given, without measuring its
            // content.
            if(!IsVisible) {
                SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
                return;
            }
            MeasureSpecMode widthMode = MeasureSpec.GetMode(widthMeasureSpec); 
            MeasureSpecMode heightMode = MeasureSpec.GetMode(heightMeasureSpec);

            // Pixels are converted to Forms units, and Unspecified becomes infinity so the element
            // can report its natural size.
            double widthConstraint = widthMode == MeasureSpecMode.Unspecified ? double.PositiveInfinity : Context.FromPixels(MeasureSpec.GetSize(widthMeasureSpec));
            double heightConstraint = heightMode == MeasureSpecMode.Unspecified ? double.PositiveInfinity : Context.FromPixels(MeasureSpec.GetSize(heightMeasureSpec));
            Size measuredSize = Element.Measure(widthConstraint, heightConstraint, MeasureFlags.IncludeMargins).Request;
            SetMeasuredDimension(CalculateSize(widthMode, widthConstraint, measuredSize.Width), CalculateSize(heightMode, heightConstraint, measuredSize.Height));
        }


        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            if(!IsVisible) return;
            var newWidth = Context.FromPixels(r - l);
            var newHeight = Context.FromPixels(b - t);
            // An element that has already been laid out has its whole logical subtree reset to
            // bounds of -1 first. The layout that follows then changes the bounds of every
            // element, even when the new region equals the old one.
            if(Element.Width != -1 && Element.Height != -1)
                InvalidateLayout(Element);
            Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(renderer.Element, new Rectangle(0, 0, newWidth, newHeight));
            renderer.UpdateLayout();
        }

        /// <summary>
        /// Picks the final size in Forms units and converts it to pixels. For example, with AtMost,
        /// 200 available and 150 measured, the size is 150, which is 300 pixels at a density of 2.
        /// Exactly ignores the measured size, and any other mode yields 0.
        /// </summary>
        int CalculateSize(MeasureSpecMode specMode, double availableSize, double measuredSize) {
            double size;
            switch(specMode) {
                case MeasureSpecMode.AtMost:
                    size = System.Math.Min(measuredSize, availableSize);
                    break;
                case MeasureSpecMode.Unspecified:
                    size = measuredSize;
                    break;
                case MeasureSpecMode.Exactly:
                    size = availableSize;
                    break;
                default:
                    size = 0;
                    break;
            }
            return (int)Context.ToPixels(size);
        }
        void InvalidateLayout(VisualElement root) {
            root.Layout(new Rectangle(0, 0, -1, -1));
            foreach(var element in root.LogicalChildren) {
            if(element is VisualElement childElement)
                InvalidateLayout(childElement);
            }
        }
    }
    public class ViewProvider : Java.Lang.Object, IDXListItemViewProvider {
        readonly DXCollectionView collectionView;
        readonly IListViewDataAdapter dataAdapter;
        readonly Context context;
        /// <summary>
        /// Pool of recycled containers, keyed by the template after any selector has been applied.
        /// Each list is used as a stack, so the most recently recycled container is reused first.
        /// </summary>
        readonly Dictionary<DataTemplate, List<RendererContainer>> freeRenderersCache = new Dictionary<DataTemplate, List<RendererContainer>>();

        internal ViewProvider(Context context, DXCollectionView collectionView, IListViewDataAdapter dataAdapter) {
            this.context = context;
            this.collectionView = collectionView;
            this.dataAdapter = dataAdapter;
        }

        /// <summary>
        /// Sets the Selected state only for items whose view type is SelectedItem; every other item
        /// goes back to Normal, which clears any earlier selection on a reused view.
        /// </summary>
        public void EnableView(global::Android.Views.View view, int index) {
            var viewToEnable = ((RendererContainer)view).Element;
            viewToEnable.BindingContext = GetInfo(index);
            if(collectionView.GetViewTypeByIndex(index) != ItemViewType.SelectedItem)
                VisualStateManager.GoToState(viewToEnable, "Normal");
            else
                VisualStateManager.GoToState(viewToEnable, "Selected");
        }
        /// <summary>
        /// A pooled container is returned without rebinding; EnableView and UpdateView set
        /// BindingContext for an index. A new view is parented to the collection view, given a
        /// renderer attached through Platform.SetRenderer, and wrapped in a container that
        /// remembers its resolved template so it can be pooled and checked later.
        /// </summary>
        public global::Android.Views.View RequestViewByIndex(int index) {
            DataTemplate template = GetTemplate(index, out bool isSelectedItemTemplate);
            if(freeRenderersCache.TryGetValue(template, out var renderersList) && renderersList.Count > 0) {
                var renderer = renderersList[renderersList.Count - 1];
                renderersList.RemoveAt(renderersList.Count - 1);
                return renderer;
            }
            var view = (VisualElement)template.CreateContent();
            view.BindingContext = GetInfo(index);
            view.Parent = collectionView;
            var viewRenderer = Platform.CreateRendererWithContext(view, context);
            Platform.SetRenderer(view, viewRenderer);
            var result = new RendererContainer(context, viewRenderer) { Template = template };
            if(!isSelectedItemTemplate)
                VisualStatesHelper.UpdateState(result.Element, collectionView.ActualSelectedItemStyle);
            return result;
        }
        public int ItemCount { get { return dataAdapter.ItemCount; } }
        public global::Android.Views.View GetViewByIndex(int index) => RequestViewByIndex(index);
        /// <summary>
        /// A view that isn't a RendererContainer is always accepted. A container is accepted only
        /// if its stored template equals the template resolved for this index now; for instance, a
        /// container built from a selector's first template fails once the selector picks a
        /// different one.
        /// </summary>
        public bool CheckView(global::Android.Views.View view, int index) {
            if(!(view is RendererContainer viewContainer))
                return true;
            DataTemplate template = GetTemplate(index, out bool isSelectedItemTemplate);
            if(viewContainer.Template == template)
                return true;
            return false;
        }
        /// <summary>
        /// Only RendererContainer views are pooled, filed under their own stored template; the
        /// index and viewType arguments aren't used.
        /// </summary>
        public void RecycleView(global::Android.Views.View view, int index, int viewType) {
            if(view is RendererContainer viewContainer) {
                if(!freeRenderersCache.ContainsKey(viewContainer.Template))
                    freeRenderersCache.Add(viewContainer.Template, new List<RendererContainer>());
                freeRenderersCache[viewContainer.Template].Add(viewContainer);
                
            }
        }
        public void UpdateView(global::Android.Views.View view, int index) => EnableView(view, index);
        public int GetViewTypeByIndex(int visibleIndex)  => (int)collectionView.GetViewTypeByIndex(visibleIndex);

        /// <summary>
        /// As a side effect, item info of type ElementViewInfo gets the collection view's item
        /// style for this index applied before it is returned.
        /// </summary>
        object GetInfo(int index) {
            object info = dataAdapter.GetInfo(index);
            if(info is ElementViewInfo elementViewInfo)
                elementViewInfo.UpdateAppearance(collectionView.GetItemStyle(index));
            return info;
        }

        /// <summary>
        /// A DataTemplateSelector is resolved against the item's info, with the collection view as
        /// its container. The isSelectedItemTemplate flag comes from the collection view's own
        /// choice, made before the selector runs.
        /// </summary>
        DataTemplate GetTemplate(int visibleIndex, out bool isSelectedItemTemplate) {
            var template = collectionView.GetTemplate(visibleIndex, out isSelectedItemTemplate);
            var info = GetInfo(visibleIndex);
            if (template is DataTemplateSelector templateSelector)
                return templateSelector.SelectTemplate(info, collectionView);
            return template;
        }
    }
}
