using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.CollectionView.Android;
using Xamarin.Forms;

// The platform makes a ListViewRenderer for every DXCollectionView it shows.
[assembly: ExportRenderer(typeof(DXCollectionView), typeof(ListViewRenderer))]
