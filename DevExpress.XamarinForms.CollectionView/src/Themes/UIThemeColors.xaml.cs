/*
 * Theme colour dictionary, loaded from its XAML when it is constructed.
 */
namespace DevExpress.XamarinForms.CollectionView.Themes {
	public partial class UIThemeColors : Xamarin.Forms.ResourceDictionary {
		public UIThemeColors() {
			this.InitializeComponent();
		}
	}
}
