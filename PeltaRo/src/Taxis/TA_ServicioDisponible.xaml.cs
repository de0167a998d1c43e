/*
 * Lists the current driver's services that have state 1 in a collection view and lets the driver
 * accept or reject the selected one. Cargar runs each time the page appears and when the reload
 * button is pressed. It queries the services by the driver's key and rebinds the list, and any
 * exception it raises sends the user to the AboutPage route. Accept and reject both write a new
 * state for the selected service through the same update call, report the result in an alert and
 * then reload.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_ServicioDisponible : ContentPage
    {
        /// <summary>
        /// Holds the list that Cargar last returned. Each load replaces it rather than adding to
        /// it, and it is the same instance bound as the view's items source.
        /// </summary>
        List<Obj_TA_Servicios> lstobj_TA = new List<Obj_TA_Servicios>();

        public TA_ServicioDisponible()
        {
            InitializeComponent();            
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // ValidarUsuario is not awaited, so Cargar starts right after it; a logged-in
                // client is navigated to AboutPage while the load still runs.
                ValidarUsuario();
                Cargar();
            }
            catch (Exception)
            {
                await Shell.Current.GoToAsync("//AboutPage");
            }
        }
        private async void ValidarUsuario()
        {
            try
            {
                // Only a client session redirects; when usuarioCliente is null the page stays for
                // the driver.
                if (App.usuarioCliente != null)
                {
                    await Shell.Current.GoToAsync("//AboutPage");
                }
            }
            catch (Exception)
            {
            }
        }
        private void Cargar()
        {
            try
            {
                Cls_TA_Servicios clsS = new Cls_TA_Servicios();
                Obj_TA_Servicios objS = new Obj_TA_Servicios();
                
                // If App.usuarioChofer is null this line throws, and the rethrow below passes the
                // exception to the caller.
                lstobj_TA = clsS.TA_ServiciosSelEstado(App.usuarioChofer.iPk_Chofer, 1);
                DXcv_ListadoServicios.ItemsSource = lstobj_TA;
            }
            catch (Exception)
            {
                // Rethrown so OnAppearing and the reload button can redirect.
                throw;
            }
        }
        private async void Dxbtn_Cargar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cargar();
            }
            catch (Exception)
            {
                await Shell.Current.GoToAsync("//AboutPage");
            }
        }
        private void Dxbtn_Realizar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_TA_Servicios clsS = new Cls_TA_Servicios();
                Obj_TA_Servicios objS = new Obj_TA_Servicios();
                // With no selection the cast yields null and the next line throws, which lands in
                // the catch and shows the "no services" alert.
                objS = (Obj_TA_Servicios)DXcv_ListadoServicios.SelectedItem;

                if (objS.iPk_Servicio > 0)
                {
                    // The ride is marked as accepted; the list is reloaded afterwards so it leaves
                    // the pending list.
                    bool resp = clsS.TA_ServiciosUpdEstadoAPP(objS.iPk_Servicio, TA_ServicioActivo.iEstadoAceptado);
                    DisplayAlert("Listado Servicios Activos", resp ? "Servicio Aceptado Correctamente" : "Error al Aceptar el Servicio", "OK");
                    Cargar();
                }
                else
                {
                    DisplayAlert("Listado Servicios Activos", "Debes de seleccionar un servicio para aceptarlo", "OK");
                }
            }
            catch (Exception)
            {
                // This is also reached if the reload after accepting throws, so that failure shows
                // this alert instead of redirecting.
                DisplayAlert("Listado Servicios Activos", "No Hay Servicios Asigandos", "OK");
            }
        }
        private async void Dxbtn_Rechazar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_TA_Servicios clsS = new Cls_TA_Servicios();
                Obj_TA_Servicios objS = new Obj_TA_Servicios();
                objS = (Obj_TA_Servicios)DXcv_ListadoServicios.SelectedItem;

                // Unlike accept, a missing selection is checked here before the key is read or
                // confirmation is asked.
                if (objS == null)
                {
                    await DisplayAlert("Listado Servicios Activos", "No Hay Servicios Asigandos", "OK");
                    return;
                }

                // The two-button DisplayAlert returns true for Aceptar, while Cancelar leaves the
                // service unchanged.
                var respuesta = await DisplayAlert("Listado Servicios Activos", "Desea Rechazar el Servicio Seleccionado", "Aceptar", "Cancelar");
                if (!respuesta)
                {
                    return;
                }

                if (objS.iPk_Servicio > 0)
                {
                    // 6 is the state written for a rejection; accept passes
                    // TA_ServicioActivo.iEstadoAceptado instead.
                    bool resp = clsS.TA_ServiciosUpdEstadoAPP(objS.iPk_Servicio, 6);
                    await DisplayAlert("Listado Servicios Activos", resp ? "Servicio Rechazado Correctamente" : "Error al Rechazar el Servicio", "OK");
                    Cargar();
                }
                else
                {
                    await DisplayAlert("Listado Servicios Activos", "Debes de seleccionar un servicio para rechazarlo", "OK");
                }
            }
            catch (Exception ex)
            {
                // Failures of the update or of the reload after it end here and show the same text
                // as an empty selection.
                await DisplayAlert("Listado Servicios Activos", "No Hay Servicios Asigandos", "OK");
            }
        }
        private void Dxbtn_Verificar_Clicked(object sender, EventArgs e)
        {
        }
    }
}
