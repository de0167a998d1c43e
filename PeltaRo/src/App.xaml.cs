/*
 * Holds the app-wide session in static fields and runs the driver's periodic location work. The
 * constructor opens the SQLite parameter store and restores the saved driver or passenger from it
 * before anything else reads those statics. EnviarUbicacion posts the vehicle's state and
 * position, then polls for assigned services and raises a notification. TimerViaje_Elapsed adds
 * travelled distance to objRutaActiva and saves it through BD. Both read usuarioChofer,
 * vehiculoChofer or objRutaActiva, so those must be filled first; otherwise each call throws
 * inside its own catch and does nothing.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo.Models;
using PeltaRo.Services;
using PeltaRo.Views;
using BackgroundXamarinForms;
using System;
using System.Collections.Generic;
using System.Timers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

[assembly: Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
namespace PeltaRo
{
    public partial class App : Application
    {
        /// <summary>
        /// Opened in the constructor from dbPath. ObtenerParametros and TimerViaje_Elapsed both go
        /// through it, so it must exist before either runs.
        /// </summary>
        public static Cls_TA_ParametrosSQLite BD;
        /// <summary>
        /// EnviarUbicacion and ObtenerServicios read the driver key from here. When it is null, as
        /// in a passenger session, those calls throw and end silently in their catch.
        /// </summary>
        public static Obj_UsuarioChofer usuarioChofer;
        public static Obj_TA_Pasajeros usuarioCliente;
        public static Obj_TA_Vehiculos vehiculoChofer;
        public static Obj_TA_Servicios ultimoServicio;
        /// <summary>
        /// Together these pick the state code sent by EnviarUbicacion: enabled and on a service
        /// gives 2, enabled and free gives 1, disabled gives 3.
        /// </summary>
        public static bool bHabilitarTaxi;
        public static bool bServicioTaxi;
        /// <summary>
        /// Trip being measured. TimerViaje_Elapsed moves its final point forward and adds to its
        /// distance.
        /// </summary>
        public static obj_ItemsRutaActiva objRutaActiva;
        /// <summary>
        /// Last accelerometer reading per axis as display text, for example "X: 0.12", written by
        /// Accelerometer_ReadingChanged.
        /// </summary>
        public string strX;
        public string strY;
        public string strZ;
        public static INotificationManager notificationManager;
        public static string UserConectID;

        /// <summary>
        /// System.Timers raises Elapsed on a thread-pool thread, so handlers on these timers run
        /// off the UI thread.
        /// </summary>
        public static Timer timer = new Timer();
        public static Timer timerViaje = new Timer();

        public App(string dbPath)
        {
            InitializeComponent();

            DependencyService.Register<MockDataStore>();
            MainPage = new AppShell();

            BD = new Cls_TA_ParametrosSQLite(dbPath);
            // The stored session is loaded before the first page is built, so a signed-in user
            // starts on the main page.
            ObtenerParametros();

            notificationManager = DependencyService.Get<INotificationManager>();
            notificationManager.NotificationReceived += (sender, eventArgs) =>
            {
            };

            try
            {
                // Readings only arrive after OnStartAccelerador has started monitoring.
                Accelerometer.ReadingChanged += Accelerometer_ReadingChanged;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnStart()
        {
            // Registers a factory for AboutPage with the background aggregator, then starts the
            // background service when the app launches.
            BackgroundAggregatorService.Add(() => new AboutPage());
            BackgroundAggregatorService.StartBackgroundService();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        public static void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            EnviarUbicacion();
        }

        /// <summary>
        /// It is async void, so callers can't await it, and any failure ends in the catch without
        /// reaching the timer. It builds the availability record, takes a fresh GPS fix, posts it,
        /// then polls for services.
        /// </summary>
        public static async void EnviarUbicacion()
        {
            try
            {
                Cls_TA_Servicios ojbCls_TA_Servicios = new Cls_TA_Servicios();
                Obj_TA_VehiculosDisponibles ojbVehiculoDisponible = new Obj_TA_VehiculosDisponibles();

                if (bHabilitarTaxi)
                {
                    if (bServicioTaxi)
                        ojbVehiculoDisponible.iFk_Estado = 2;
                    else
                        ojbVehiculoDisponible.iFk_Estado = 1;
                }
                else
                {
                    ojbVehiculoDisponible.iFk_Estado = 3;
                }

                // Throws when usuarioChofer or vehiculoChofer is null, which skips the whole post
                // for that tick.
                ojbVehiculoDisponible.iFk_ChoferActual = usuarioChofer.iPk_Chofer;
                ojbVehiculoDisponible.iFk_Vehiculo = vehiculoChofer.iPk_Vehiculo;

                // A null fix makes the next line throw, so nothing is posted on that tick.
                Location location = await Geolocation.GetLocationAsync();
                Position PosicionActual = new Position(location.Latitude, location.Longitude);

                ojbVehiculoDisponible.d_Latitud = Convert.ToDecimal(PosicionActual.Latitude);
                ojbVehiculoDisponible.d_Longitud = Convert.ToDecimal(PosicionActual.Longitude);

                ojbCls_TA_Servicios.TA_VehiculosDisponibles(ojbVehiculoDisponible);

                // Service polling rides on each location post, so notifications come at the same
                // rate as position updates.
                ObtenerServicios();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Advances the active route by one step per tick. It compares the current position with
        /// the route's last saved point, and only moves of more than 0.1 km are added and
        /// persisted.
        /// </summary>
        public static async void TimerViaje_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                Location location;
                try
                {
                    // The last known location is tried first. A fresh fix is requested when it is
                    // null or the query throws.
                    location = await Geolocation.GetLastKnownLocationAsync();
                    if (location == null)
                        location = await Geolocation.GetLocationAsync();
                }
                catch (Exception)
                {
                    location = await Geolocation.GetLocationAsync();
                }

                // These fields are overwritten with the current point on every tick, so they hold
                // the latest position.
                objRutaActiva.d_Latitudinicio = Convert.ToDecimal(location.Latitude);
                objRutaActiva.d_Longitudinicio = Convert.ToDecimal(location.Longitude);

                // Kilometres from the last saved point to here, rounded to 2 decimals. For
                // example, 0.126 becomes 0.13 and is counted, while 0.104 becomes 0.1 and is not.
                double dDistancia = location.CalculateDistance(Convert.ToDouble(objRutaActiva.d_LatitudFinal), Convert.ToDouble(objRutaActiva.d_LongitudFinal), DistanceUnits.Kilometers);
                dDistancia = Math.Round(dDistancia, 2);

                // Moves of 0.1 km or less neither add distance nor advance the final point. Small
                // steps therefore add up against the same saved point until together they pass the
                // threshold.
                if (dDistancia > 0.1)
                {
                    objRutaActiva.d_Distancia = objRutaActiva.d_Distancia + dDistancia;
                    objRutaActiva.d_LatitudFinal = Convert.ToDecimal(location.Latitude);
                    objRutaActiva.d_LongitudFinal = Convert.ToDecimal(location.Longitude);

                    // Total distance and the last point are written to SQLite, keyed by
                    // iPk_RutaActiva.
                    Obj_TA_ParametrosSQLite ojbParametros = new Obj_TA_ParametrosSQLite();
                    ojbParametros.d_Distancia = (decimal)objRutaActiva.d_Distancia;
                    ojbParametros.d_LatitudFinal = objRutaActiva.d_LatitudFinal;
                    ojbParametros.d_LongitudFinal = objRutaActiva.d_LongitudFinal;
                    ojbParametros.iFk_ServicioActivo = objRutaActiva.iPk_RutaActiva;

                    BD.ActualizarServicioActivo(ojbParametros);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks for the driver's services in state 1 and notifies about the first one only. An
        /// empty list sends nothing. Because this runs on every location post, a service that stays
        /// in that state is announced again on each call.
        /// </summary>
        public static void ObtenerServicios()
        {
            try
            {
                Cls_TA_Servicios ojbCls_TA_Servicios = new Cls_TA_Servicios();
                List<Obj_TA_Servicios> listServicios = ojbCls_TA_Servicios.TA_ServiciosSelEstado(usuarioChofer.iPk_Chofer, 1);

                if (listServicios.Count > 0)
                {
                    string strTitulo = "Servicio de Movilidad Ejemplo, para el Taxi #" + listServicios[0].vc_Placa;
                    string strMensaje = string.Format("Servicio de Taxi Asignado. Hora inicio: {0} , Lugar Inicio: {1}", listServicios[0].dt_FechaHoraInicio, listServicios[0].vc_DireccionInicio);
                    notificationManager.SendNotification(strTitulo, strMensaje, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores the session from the first stored parameter row. A driver row with a positive
        /// user id loads the driver, its vehicle and the vehicle's availability. Otherwise a
        /// positive client id loads the passenger. An empty table leaves every static as it was.
        /// </summary>
        public static void ObtenerParametros()
        {
            try
            {
                Cls_Catalogos ojbCls_Catalogos = new Cls_Catalogos();
                List<Obj_TA_ParametrosSQLite> listParametros = BD.ObtenerParametros();

                if (listParametros.Count > 0)
                {
                    if (listParametros[0].b_Chofer)
                    {
                        if (listParametros[0].iFk_UsuarioChofer > 0)
                        {
                            usuarioChofer = ojbCls_Catalogos.Sys_UsuariosSel(listParametros[0].iFk_UsuarioChofer);
                            usuarioCliente = null;
                            vehiculoChofer = ojbCls_Catalogos.TA_VehiculoChoferSel(usuarioChofer.iPk_Chofer);

                            // Only a vehicle with a positive id is copied onto the driver.
                            // Otherwise bHabilitarTaxi keeps its previous value.
                            if (vehiculoChofer.iPk_Vehiculo > 0)
                            {
                                usuarioChofer.iPk_Taxi = vehiculoChofer.iPk_Vehiculo;
                                usuarioChofer.vc_Placa = vehiculoChofer.vc_Placa;
                                if (ojbCls_Catalogos.TA_VehiculoDisponibleSel(vehiculoChofer.iPk_Vehiculo))
                                    bHabilitarTaxi = true;
                                else
                                    bHabilitarTaxi = false;
                            }
                        }
                        else
                        {
                            usuarioChofer = null;
                        }
                    }
                    else if (listParametros[0].iFk_UsuarioCliente > 0)
                    {
                        usuarioCliente = ojbCls_Catalogos.TA_PasajerosSel(listParametros[0].iFk_UsuarioCliente);
                        usuarioChofer = null;
                    }
                    else
                    {
                        usuarioCliente = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when this call started monitoring. It returns false when monitoring
        /// was already on, when the sensor is unsupported, or when starting fails.
        /// </summary>
        public static bool OnStartAccelerador()
        {
            try
            {
                // Xamarin.Essentials throws when Start is called on a sensor that is already
                // monitoring, hence the check.
                if (!Accelerometer.IsMonitoring)
                {
                    Accelerometer.Start(SensorSpeed.UI);
                    return true;
                }
                return false;
            }
            catch (FeatureNotSupportedException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void OnStopAccelerador()
        {
            try
            {
                if (Accelerometer.IsMonitoring)
                    Accelerometer.Stop();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs for each reading while monitoring is on, at the rate set by SensorSpeed.UI, and
        /// only refreshes the three instance strings.
        /// </summary>
        private void Accelerometer_ReadingChanged(object sender, AccelerometerChangedEventArgs e)
        {
            try
            {
                AccelerometerData data = e.Reading;
                strX = string.Format("X: {0}", data.Acceleration.X);
                strY = string.Format("Y: {0}", data.Acceleration.Y);
                strZ = string.Format("Z: {0}", data.Acceleration.Z);
            }
            catch (Exception)
            {
            }
        }
    }
}
