/*
 * Shows the logged-in driver's current taxi service and moves it from accepted to in progress to
 * finished. On appearing, Cargar fetches the driver's service and, when it is already in progress,
 * rebuilds App.objRutaActiva and restarts counting. Mostrar then fills the labels and the buttons.
 * The start button saves the GPS start point in App.objRutaActiva and in the local parameters row,
 * so a later Cargar can resume from it. The finish button stops the timer, prices the distance and
 * hands the service to the next page through App.ultimoServicio. App.objRutaActiva,
 * App.bServicioTaxi and App.timerViaje are app-wide state that this page both sets and clears.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    /// <summary>
    /// The driver's accepted service (state 7): starting it puts it in progress (state 5) and
    /// counts the distance travelled with App.timerViaje; finishing it (state 4) hands the trip,
    /// with its distance and amount, to TA_ServicioFinalizado.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_ServicioActivo : ContentPage
    {
        /// <summary>
        /// Service state ids as stored in iFk_EstadoServicio; this page only moves a service 7 → 5
        /// → 4.
        /// </summary>
        public const int iEstadoAceptado = 7;
        public const int iEstadoEnCurso = 5;
        public const int iEstadoFinalizado = 4;

        /// <summary>
        /// Null when the driver has neither an in-progress nor an accepted service. The button
        /// handlers use it without a check, which holds only because Mostrar hides both buttons
        /// when it is null.
        /// </summary>
        Obj_TA_Servicios servicio;

        public TA_ServicioActivo()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Cargar dereferences App.usuarioChofer, so a page opened without a signed-in driver
            // leaves before loading.
            if (App.usuarioChofer == null)
            {
                await Shell.Current.GoToAsync("//AboutPage");
                return;
            }
            Cargar();
        }

        /// <summary>
        /// A service in progress comes first; after a restart its trip is taken back from the
        /// local parameters row and counting goes on.
        /// </summary>
        void Cargar()
        {
            Cls_TA_Servicios clsS = new Cls_TA_Servicios();
            // The in-progress state is tried first, so an accepted service is shown only when
            // nothing is under way. When several match, only the first in the list is used.
            List<Obj_TA_Servicios> lista = clsS.TA_ServiciosSelEstado(App.usuarioChofer.iPk_Chofer, iEstadoEnCurso);
            if (lista.Count == 0)
                lista = clsS.TA_ServiciosSelEstado(App.usuarioChofer.iPk_Chofer, iEstadoAceptado);
            servicio = lista.Count > 0 ? lista[0] : null;

            // The route is rebuilt only when App does not already hold this service's route, for
            // example after an app restart. Coming back to the page during a trip keeps the
            // existing object and its accumulated distance, so counting is not reset.
            if (servicio != null && servicio.iFk_EstadoServicio == iEstadoEnCurso && (App.objRutaActiva == null || App.objRutaActiva.iPk_RutaActiva != servicio.iPk_Servicio))
            {
                List<Obj_TA_ParametrosSQLite> parametros = App.BD.ObtenerParametros();
                // The saved row is used only if it belongs to this service, and then the trip
                // resumes from its stored distance and last point. Otherwise counting starts again
                // from the service's recorded start coordinates.
                Obj_TA_ParametrosSQLite activo = parametros.Count > 0 && parametros[0].iFk_ServicioActivo == servicio.iPk_Servicio
                    ? parametros[0]
                    : new Obj_TA_ParametrosSQLite { d_LatitudFinal = servicio.d_LatitudInicio, d_LongitudFinal = servicio.d_LogitudInicio };
                App.objRutaActiva = new obj_ItemsRutaActiva
                {
                    iPk_RutaActiva = servicio.iPk_Servicio,
                    d_Distancia = (double)activo.d_Distancia,
                    d_LatitudFinal = activo.d_LatitudFinal,
                    d_LongitudFinal = activo.d_LongitudFinal
                };
                IniciarConteo();
            }
            Mostrar();
        }

        void Mostrar()
        {
            if (servicio == null)
            {
                lb_Servicio.Text = "Sin Servicio Activo";
                lb_Ruta.Text = lb_Solicitante.Text = lb_Distancia.Text = "";
            }
            else
            {
                lb_Servicio.Text = "Servicio: " + servicio.iPk_Servicio + " " + (servicio.iFk_EstadoServicio == iEstadoEnCurso ? "EN CURSO" : "ACEPTADO");
                lb_Ruta.Text = "Ruta: " + servicio.vc_DireccionInicio + " " + servicio.vc_DireccionFinal;
                lb_Solicitante.Text = "Solicitante: " + servicio.vc_Solicitante + " " + servicio.i_CelularSolicitante;
                // Outside a counted trip the label shows 0 km, even for a service in progress.
                lb_Distancia.Text = "Distancia: " + (App.bServicioTaxi && App.objRutaActiva != null ? App.objRutaActiva.d_Distancia : 0) + " km";
            }
            // At most one button is visible: start for an accepted service, finish for one in
            // progress, neither when there is no service.
            Btn_Iniciar.IsVisible = servicio != null && servicio.iFk_EstadoServicio == iEstadoAceptado;
            Btn_Finalizar.IsVisible = servicio != null && servicio.iFk_EstadoServicio == iEstadoEnCurso;
        }

        void IniciarConteo()
        {
            App.bServicioTaxi = true;
            // Detaching before attaching keeps a single handler, even though both Cargar and
            // Btn_Iniciar_Clicked call this method. The interval is 10 000 ms, one tick every 10
            // s.
            App.timerViaje.Elapsed -= App.TimerViaje_Elapsed;
            App.timerViaje.Elapsed += App.TimerViaje_Elapsed;
            App.timerViaje.Interval = 10000;
            App.timerViaje.Start();
        }

        private async void Btn_Iniciar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A cached fix is used when there is one; a fresh fix is requested only when there
                // is none.
                Location location = await Geolocation.GetLastKnownLocationAsync() ?? await Geolocation.GetLocationAsync();
                if (location == null)
                {
                    await DisplayAlert("Servicio Activo", "No se tiene la ubicación GPS para iniciar el viaje", "OK");
                    return;
                }
                Cls_TA_Servicios clsS = new Cls_TA_Servicios();
                // The server is updated before any local change, so a failed update leaves the
                // service accepted and nothing counting.
                if (!clsS.TA_ServiciosUpdEstadoAPP(servicio.iPk_Servicio, iEstadoEnCurso))
                {
                    await DisplayAlert("Servicio Activo", "Error al iniciar el viaje", "OK");
                    return;
                }
                servicio.iFk_EstadoServicio = iEstadoEnCurso;
                decimal dLatitud = Convert.ToDecimal(location.Latitude);
                decimal dLongitud = Convert.ToDecimal(location.Longitude);
                // The start point and the last point both begin at this fix, with 0 km travelled.
                App.objRutaActiva = new obj_ItemsRutaActiva
                {
                    iPk_RutaActiva = servicio.iPk_Servicio,
                    d_Latitudinicio = dLatitud,
                    d_Longitudinicio = dLongitud,
                    d_LatitudFinal = dLatitud,
                    d_LongitudFinal = dLongitud,
                    d_Distancia = 0
                };
                // This saved row is what Cargar matches by iFk_ServicioActivo to resume the trip
                // after a restart.
                App.BD.ActualizarServicioActivo(new Obj_TA_ParametrosSQLite { iFk_ServicioActivo = servicio.iPk_Servicio, d_LatitudFinal = dLatitud, d_LongitudFinal = dLongitud });
                IniciarConteo();
                Mostrar();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// The amount is the company tariff's rate per distance times the kilometres travelled,
        /// as TA_ServicioFinalizado computes it.
        /// </summary>
        private async void Btn_Finalizar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped and detached first, so the distance cannot change while it
                // is being priced.
                App.timerViaje.Stop();
                App.timerViaje.Elapsed -= App.TimerViaje_Elapsed;
                App.bServicioTaxi = false;

                Obj_TA_Tarifas tarifa = new Cls_Catalogos().TA_TarifasSel(2);
                servicio.iFk_EstadoServicio = iEstadoFinalizado;
                // Example: 3.456 km rounds to 3.46. At a rate of 12.5 that gives 43.25, and the
                // int cast truncates it to 43. Only the local object is set to finished here;
                // TA_ServicioFinalizado receives it through App.ultimoServicio.
                servicio.d_Distancia = Math.Round(Convert.ToDecimal(App.objRutaActiva.d_Distancia), 2);
                servicio.i_MontoTotal = (int)(tarifa.d_TarifaRecorrido * servicio.d_Distancia);
                servicio.dt_FechaHoraFinal = DateTime.Now;
                App.ultimoServicio = servicio;
                // Cleared so that the next Cargar builds no route from the finished trip.
                App.objRutaActiva = null;
                await Shell.Current.GoToAsync("TA_ServicioFinalizado");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
    }
}
