/*
 * Code-behind for a compiled XAML chat page whose bindings read from a fresh MainViewChats
 * instance.
 */
using PeltaRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_ChatCliente : ContentPage {
        public TA_ChatCliente() {
            // Assigned before InitializeComponent, so the XAML elements receive this context as
            // they are created.
            BindingContext=new MainViewChats();
            InitializeComponent();
        }
    }
}
