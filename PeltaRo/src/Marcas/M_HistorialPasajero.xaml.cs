/*
 * Fetches the rows tied to the key in obj_M through Cls_Marcas and binds them to the
 * Dxgv_Pasajeros grid, and does so again each time the page appears.
 */
using System;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_HistorialPasajero : ContentPage
    {
        /// <summary>
        /// Public, so callers can set iPk_Marcas before the page shows.
        /// </summary>
        public Obj_Marcas obj_M;
        public M_HistorialPasajero()
        {
            InitializeComponent();
            obj_M = new Obj_Marcas();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so coming back to the page reloads the data.
            LlenarAsociados();
        }
        private void Dxgv_Mapa_Clicked(object sender, EventArgs e)
        {

        }
        void LlenarAsociados()
        {
            try
            {
                var lista = new Cls_Marcas().IT_MarcasAsociadosSel("Marcas", obj_M.iPk_Marcas);
                // An empty result leaves ItemsSource unchanged, so the grid keeps any earlier
                // list.
                if (lista.Count > 0)
                {
                    Dxgv_Pasajeros.ItemsSource = lista;
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, and the grid keeps its earlier
                // content.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
