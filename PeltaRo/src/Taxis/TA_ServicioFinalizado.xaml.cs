/*
 * Shows the trip held in App.ultimoServicio on a closing screen, lets the driver adjust distance
 * and toll, and writes the final figures back. OnAppearing fills the controls from
 * App.ultimoServicio, and leaving the distance or toll field recomputes the amount from tariff 2.
 * The finish button copies the control values into App.ultimoServicio and sends them through
 * TA_ServiciosUpdMontosAPP. Only when that reports success is the local active-trip record reset
 * and the page stack popped to the root. Loading and recalculation errors are swallowed, so fields
 * may simply keep their previous values.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo.Services;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_ServicioFinalizado : ContentPage
    {
        public TA_ServicioFinalizado()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarFinalizado();
        }

        /// <summary>
        /// Fills the toll picker with a fixed list whose first entry stands for no toll.
        /// </summary>
        void CargarPeajes()
        {
            try
            {
                List<string> lista = new List<string>();
                lista.Add("Sin Peaje");
                lista.Add("General Cañas");
                lista.Add("Naranjo");
                lista.Add("Cartago");

                Dxcmb_Peajes.ItemsSource = lista;
            }
            catch (Exception)
            {
            }
        }

        void CargarFinalizado()
        {
            try
            {
                // If App.ultimoServicio is null, the exception is swallowed and the controls keep
                // whatever they showed before.
                Dxne_Distancia.Value = App.ultimoServicio.d_Distancia;
                Dxne_Monto.Value = App.ultimoServicio.i_MontoTotal;

                lbFechaHora.Text = "Fecha Final: " + App.ultimoServicio.dt_FechaHoraFinal;
                // Start and end addresses are joined with a single space and no separator text.
                lbRuta.Text = "Ruta: " + App.ultimoServicio.vc_DireccionInicio + " " + App.ultimoServicio.vc_DireccionFinal;
                lbServicio.Text = "Servicio: " + App.ultimoServicio.iPk_Servicio;
            }
            catch (Exception)
            {
            }
        }

        private void Dxbtn_Finalizar_Clicked(object sender, EventArgs e)
        {
            CalcularActualizarMonto();
        }

        async void CalcularActualizarMonto()
        {
            try
            {
                Cls_Tools tools = new Cls_Tools();
                Cls_TA_Servicios dr = new Cls_TA_Servicios();
                Cls_Catalogos cat = new Cls_Catalogos();

                Obj_TA_Tarifas tarifa = cat.TA_TarifasSel(2);

                // Both .Value.Value reads throw when an editor is empty; the catch then shows the
                // exception message and nothing is sent.
                App.ultimoServicio.i_MontoTotal = (int)Dxne_Monto.Value.Value;
                App.ultimoServicio.d_Distancia = Dxne_Distancia.Value.Value;
                // The final time is built from today's date plus the current hour and minute, with
                // 0 passed for the last two parts.
                App.ultimoServicio.dt_FechaHoraFinal = tools.ChangeTime(DateTime.Now.Date, DateTime.Now.Hour, DateTime.Now.Minute, 0, 0);
                if (dr.TA_ServiciosUpdMontosAPP(App.ultimoServicio.iPk_Servicio, App.ultimoServicio.i_MontoTotal, App.ultimoServicio.d_Distancia, App.ultimoServicio.dt_FechaHoraFinal))
                {
                    // The local active trip is cleared only after the update reports success.
                    // Otherwise nothing local changes and the driver is told.
                    Cls_TA_ParametrosSQLite parametrosSQLite = new Cls_TA_ParametrosSQLite(App.BD.DatabasePath);
                    Obj_TA_ParametrosSQLite activo = new Obj_TA_ParametrosSQLite();
                    activo.d_Distancia = 0;
                    activo.d_LatitudFinal = 0;
                    activo.d_LongitudFinal = 0;
                    activo.iFk_ServicioActivo = 0;
                    parametrosSQLite.ActualizarServicioActivo(activo);
                    await DisplayAlert("FINALIZADO VIAJE", "Viaje Actualizado Correctamente", "OK");
                    // PopToRootAsync is not awaited, so the method returns without waiting for the
                    // navigation to finish.
                    Navigation.PopToRootAsync();
                }
                else
                {
                    await DisplayAlert("FINALIZADO VIAJE", "ERROR al Actualizar el Viaje", "OK");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("FINALIZADO VIAJE", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Recalculates the amount when the driver leaves the distance field, so the total follows
        /// an edited distance.
        /// </summary>
        private void Dxne_Distancia_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                calcularMontoViaje();
            }
            catch (Exception)
            {
            }
        }

        void calcularMontoViaje()
        {
            try
            {
                Cls_Catalogos cat = new Cls_Catalogos();
                Obj_TA_Tarifas tarifa = cat.TA_TarifasSel(2);

                // The amount is tariff 2's per-distance rate times the distance, truncated to int:
                // a rate of 650.5 and a distance of 3.2 give 2081.6, stored as 2081.
                Dxne_Monto.Value = (int)(tarifa.d_TarifaRecorrido * Dxne_Distancia.Value.Value);
                // The toll is added after truncation and only while the checkbox is checked.
                if (dxchk_Peajes.IsChecked == true)
                {
                    Dxne_Monto.Value = Dxne_Monto.Value + Dxne_Peaje.Value;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leaving the toll field runs the same recalculation, so a changed toll reaches the total.
        /// </summary>
        private void Dxne_Peaje_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                calcularMontoViaje();
            }
            catch(Exception)
            {
            }
        }
    }
}
