/*
 * Backs a resource dictionary declared in XAML and loads its resources when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DevExpress.XamarinForms.CollectionView.Themes {
	public partial class UIThemeCore : Xamarin.Forms.ResourceDictionary {
		public UIThemeCore() {
			// Without this call, the resources declared in the XAML are never added to the
			// dictionary.
			this.InitializeComponent();
		}
	}
}
