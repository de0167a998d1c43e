/*
 * Lists the Obj_Marcas records for the driver in App.usuarioChofer in a grid, and opens an
 * M_HistorialPasajero page for the selected record. Any exception during loading or navigation is
 * caught and ignored, so the page stays as it was.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_HistorialMarcas : ContentPage
    {
        public M_HistorialMarcas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loading here rather than in the constructor reloads the list each time the page shows
        /// again, including on return from the pushed history page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarLista();
        }

        private void CargarLista()
        {
            try
            {
                Cls_Marcas marcas = new Cls_Marcas();
                List<Obj_Marcas> obj_M = marcas.IT_MarcasSel(App.usuarioChofer.iPk_Chofer);
                // Replacing ItemsSource swaps the whole list, so a failed query leaves the
                // previous rows shown.
                Dxgv_MarcasLista.ItemsSource = obj_M;
            }
            catch 
            {
            }
        }

        private void Dxbtn_Asociados_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Null when no row is selected, and then no history opens; the grid allows one
                // row at most.
                Obj_Marcas Obj_M = (Obj_Marcas)Dxgv_MarcasLista.SelectedItem;
                if (Obj_M == null)
                    return;
                M_HistorialPasajero Nuevo = new M_HistorialPasajero();
                // The selected record is passed by setting the field before the page is pushed.
                Nuevo.obj_M = Obj_M;
                Navigation.PushAsync(Nuevo);
            }
            catch (Exception)
            {
            }
        }
    }
}
