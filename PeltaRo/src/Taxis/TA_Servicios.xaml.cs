/*
 * Shows a history list of taxi services for whoever is logged in, and lets the user start or stop
 * a platform service. Each time the page appears, Cargar picks the passenger or driver history
 * from the data layer and binds it to the collection view. If loading fails, the exception is
 * rethrown up to OnAppearing, which then navigates to AboutPage.
 */
using System;
using System.Collections.Generic;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo.Services;
using DevExpress.XamarinForms.Editors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_Servicios : ContentPage
    {
        /// <summary>
        /// Keeps the last loaded history. If no client or driver is set, it keeps its earlier
        /// contents, which start as an empty list.
        /// </summary>
        List<Obj_TA_Servicios> lstobj_TA = new List<Obj_TA_Servicios>();
        public TA_Servicios()
        {
            InitializeComponent();
           
                     

        }
        protected async override void OnAppearing()
        {
            try
             {               
                    base.OnAppearing();
                     // Cargar runs synchronously and rethrows its errors, so they reach the catch
                     // below.
                     Cargar();
                
                
            }
            catch (Exception)
            {

                await Shell.Current.GoToAsync("//AboutPage");
            }
        }

        async void ValidarUsuario()
        {
            try
            {
                if(App.usuarioCliente == null)
                {
                    await Shell.Current.GoToAsync("//AboutPage");
                }
               
            }
            catch (Exception)
            {
               
            }
            
        }

        private void Dxbtn_Iniciar_Clicked(object sender, EventArgs e)
        {

        }

        private void Dxbtn_Detalle_Clicked(object sender, EventArgs e)
        {

        }

        void Cargar()
        {
            try
            {
                Cls_TA_Servicios tA_Servicios = new Cls_TA_Servicios();
                Obj_TA_Servicios _TA = new Obj_TA_Servicios();
                // The client check comes first, so if both a client and a driver are set, only the
                // passenger history loads.
                if (App.usuarioCliente != null)
                {
                    lstobj_TA = tA_Servicios.TA_ServiciosSelClienteHis(App.usuarioCliente.iPK_Pasajeros);
                }
                else if (App.usuarioChofer != null)
                {
                    lstobj_TA = tA_Servicios.TA_ServiciosSelChoferHis(App.usuarioChofer.iPk_Chofer);
                }           
                DXcv_ListadoServicios.ItemsSource = lstobj_TA;
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void btn_StartServicio_Clicked(object sender, EventArgs e)
        {
            // The platform implementation of IDemoServices is looked up again on each click.
            DependencyService.Get<IDemoServices>().Start();
        }

        private void btn_StopServicio_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IDemoServices>().Stop();
        }
    }

    
}
