/*
 * Booking page that fills _Servicios from the form and sends it to Cls_TA_Servicios. A signed-in
 * client fills the passenger, name and phone at construction, and the employee popup can replace
 * them. The date and time pickers give the start time, which both the punctuality popup and the
 * booking use. After a recorded booking the page shows the new key and closes.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo.Cliente;
using PeltaRo.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    /// <summary>
    /// Booking form of a trip whose points and addresses TA_SolicitarServicio has set in
    /// _Servicios. The passenger is the signed-in one, or the employee found with Buscar Empleado.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_DatosServicio : ContentPage
    {
        public Obj_TA_Servicios _Servicios = new Obj_TA_Servicios();

        public TA_DatosServicio()
        {
            InitializeComponent();
            // Without a signed-in client, the passenger stays at its default until the employee
            // popup finds one.
            if (App.usuarioCliente != null)
            {
                _Servicios.iFk_Pasajero = App.usuarioCliente.iPK_Pasajeros;
                Txt_Solicitante.Text = App.usuarioCliente.vc_Nombre + " " + App.usuarioCliente.vc_Apellidos;
                Txt_Celular.Text = App.usuarioCliente.vc_Telefono;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Read at each appearance, so addresses set on _Servicios after construction are
            // shown.
            lb_Partida.Text = "Partida: " + _Servicios.vc_DireccionInicio;
            lb_Llegada.Text = "Llegada: " + _Servicios.vc_DireccionFinal;
        }

        DateTime FechaHora()
        {
            // Combines the picked date with the picked hour and minute, passing 0 for the last two
            // arguments of Cls_Tools.ChangeTime.
            return new Cls_Tools().ChangeTime(Dt_Fecha.Date, Tm_Hora.Time.Hours, Tm_Hora.Time.Minutes, 0, 0);
        }

        private async void Btn_Empleado_Clicked(object sender, EventArgs e)
        {
            try
            {
                PopupObtenerCliente popup = new PopupObtenerCliente();
                await Navigation.PushPopupAsync(popup);
                // Only the result "Encontrado" counts as found; any other result shows the
                // not-found alert with the number that was searched.
                if (await popup.PopupClosedTask == "Encontrado")
                {
                    _Servicios.iFk_Pasajero = popup.Obj_TA_.iPK_Pasajeros;
                    Txt_Solicitante.Text = popup.Obj_TA_.vc_Nombre + " " + popup.Obj_TA_.vc_Apellidos;
                    Txt_Celular.Text = popup.Obj_TA_.vc_Telefono;
                }
                else
                {
                    await DisplayAlert("Empleado", "No se encontró el empleado " + popup.strUPIEmpleado, "Aceptar");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        private async void Btn_Puntualidad_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passes the passenger, date and start time as they are at the moment of the tap.
                await Navigation.PushPopupAsync(new PopupPage { Content = new PG_SolicitarPuntualidad(_Servicios.iFk_Pasajero, Dt_Fecha.Date, FechaHora()) });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        /// <summary>
        /// usp_TA_ServiciosInsCliente answers the new key; 0 means the trip was not recorded.
        /// </summary>
        private async void Btn_Solicitar_Clicked(object sender, EventArgs e)
        {
            try
            {
                _Servicios.dt_FechaHoraInicio = FechaHora();
                // int.Parse throws on empty or non-numeric text, and the catch below turns that
                // into one message for both number fields.
                _Servicios.i_Pasajeros = int.Parse(Txt_Pasajeros.Text);
                _Servicios.vc_Solicitante = Txt_Solicitante.Text ?? "";
                // A number above 2147483647 overflows int, throws and gets the same message as bad
                // text.
                _Servicios.i_CelularSolicitante = int.Parse(Txt_Celular.Text);
                _Servicios.vc_Observaciones = Txt_Observaciones.Text ?? "";
                _Servicios.vc_Boleta = Txt_Boleta.Text ?? "";
            }
            catch (Exception)
            {
                await DisplayAlert("Solicitud de Viaje", "Revise la cantidad de pasajeros y el celular", "Aceptar");
                return;
            }

            // Called outside the try, so an exception from the data call is not caught here.
            int iPk_Servicio = new Cls_TA_Servicios().TA_ServiciosInsCliente(_Servicios);
            // Any key above zero means success; otherwise the page stays open so the form can be
            // sent again.
            if (iPk_Servicio > 0)
            {
                _Servicios.iPk_Servicio = iPk_Servicio;
                await DisplayAlert("Solicitud de Viaje", "Servicio " + iPk_Servicio + " Solicitado Correctamente", "Aceptar");
                // Returns to the previous page only after the user closes the confirmation.
                await Navigation.PopAsync();
            }
            else
            {
                await DisplayAlert("Solicitud de Viaje", "ERROR al Solicitar el Servicio", "Aceptar");
            }
        }
    }
}
