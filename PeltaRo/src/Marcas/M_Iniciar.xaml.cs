/*
 * Shows a driver's active route on a map and records stops and passengers against it. Each time
 * the page appears, it centres the map on the device's last known position, loads the driver's
 * single active route into Obj_M, draws that route's stored stops as pins, binds its passengers to
 * the grid and restarts a timer that keeps re-centring the map. Obj_M holds the shared state, and
 * every later step reads the route key from it. Buttons add a stop at the current position, delete
 * the selected passenger, or push a passenger page carrying the route key. Most failures are
 * caught and dropped or written to the console.
 */
using System;
using System.Timers;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_Iniciar : ContentPage
    {
        /// <summary>
        /// Holds the active route, which ObtenerRutaActiva sets; the stop, passenger and navigation
        /// code all read iPk_Marcas from it.
        /// </summary>
        public Obj_Marcas Obj_M;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a pool thread, not on the UI thread.
        /// </summary>
        Timer timer;
        public M_Iniciar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ObtenerRutaActiva runs synchronously up to its first await, so when exactly one route is
        /// found, Obj_M is already set before LlenarParadas and LlenarAsociados read it.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.UbicarMapa();
            this.ObtenerRutaActiva();
            this.LlenarParadas();
            this.LlenarAsociados();
            this.StartTimer();
        }

        private async void UbicarMapa()
        {
            try
            {
                // Cleared before the await, so the stop pins that OnAppearing adds next stay.
                map.Pins.Clear();
                Location location = await Geolocation.GetLastKnownLocationAsync();

                MapSpan mapSpan = new MapSpan(new Position(location.Latitude, location.Longitude), .01, .01);
                map.MoveToRegion(mapSpan);
            }
            catch { }
        }
        

        /// <summary>
        /// Handles the timer tick: it moves the map to the current position without touching the
        /// pins.
        /// </summary>
        private async void ActualizarMapa()
        {
            try
            {
                Location location = await Geolocation.GetLastKnownLocationAsync();

                MapSpan mapSpan = new MapSpan(new Position(location.Latitude, location.Longitude), .01, .01);

                map.MoveToRegion(mapSpan);
            }
            catch { }
        }




        /// <summary>
        /// Asks the data layer for the driver's active routes, and keeps only the first one when
        /// exactly one comes back.
        /// </summary>
        private async void ObtenerRutaActiva()
        {
            try
            {
                Cls_Marcas clt = new Cls_Marcas();
                var Lis_r = clt.IT_MarcasSelActiva(App.usuarioChofer.iPk_Chofer);
                // With several unfinished routes, the page warns the driver, switches to the
                // AboutPage route and pops to the root.
                if (Lis_r.Count > 1)
                {
                    await this.DisplayAlert("Rutas Activas", "Hay Rutas Sin Finalizar, favor Finalizarlas para continuar con la correcta", "OK");
                    await Shell.Current.GoToAsync("//AboutPage");
                    await Navigation.PopToRootAsync();
                    return;
                }

                // With no active route, the page switches to the AboutPage route and pops a single
                // page; Obj_M keeps whatever value it had before.
                if (Lis_r.Count == 0)
                {
                    await this.DisplayAlert("Rutas Activas", "No Hay Rutas Activas, Favor Iniciar Ruta para continuar", "OK");
                    await Shell.Current.GoToAsync("//AboutPage");
                    await Navigation.PopAsync();
                    return;
                }

                this.Obj_M = Lis_r[0];
            }
            catch { }
        }

        /// <summary>
        /// Records a stop at the last known position, stamped with the local time, for the current
        /// route.
        /// </summary>
        private async void Btn_Parada_Clicked(object sender, EventArgs e)
        {
            try
            {
                Location location = await Geolocation.GetLastKnownLocationAsync();
                if (location != null)
                {
                    Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                }

                Pin pin = new Pin
                {
                    Position = new Position(location.Latitude, location.Longitude),
                    Label = "Parada",
                    Address = "",
                    Type = PinType.Place
                };

                Cls_Marcas cls = new Cls_Marcas();
                Obj_MarcasParadas obje = new Obj_MarcasParadas();
                obje.dt_FechaParada = DateTime.Now;
                // Converts the double to a decimal through its text form; for example, 9.93
                // becomes "9.93" and then 9.93m.
                obje.d_Latitud = decimal.Parse(location.Latitude.ToString());
                obje.d_Longitud = decimal.Parse(location.Longitude.ToString());
                obje.iFk_Marcas = this.Obj_M.iPk_Marcas;
                // The key returned by the insert is stored on the object and decides below whether
                // the pin is shown.
                obje.iPk_MarcaParada = cls.IT_MarcasParadaIns(obje);

                // A key greater than zero means the stop was stored, and only then is its pin
                // shown and the map re-centred on it.
                if (obje.iPk_MarcaParada > 0)
                {
                    this.map.Pins.Add(pin);
                    MapSpan mapSpan = new MapSpan(new Position(location.Latitude, location.Longitude), .01, .01);

                    map.MoveToRegion(mapSpan);
                    
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Stops the timer so the map is not moved while the pushed page is on top; the next
        /// OnAppearing creates a new one.
        /// </summary>
        private void Btn_Pasajero_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.timer.Stop();
                M_Pasajero pager = new M_Pasajero(false);
                pager.iPk_Marcas = this.Obj_M.iPk_Marcas;

                this.Navigation.PushAsync(pager);
            }
            catch (Exception) { }
        }

        

      

        /// <summary>
        /// Rebuilds the pins from the stops already stored for this route, so stops added in
        /// earlier visits appear again.
        /// </summary>
        private void LlenarParadas()
        {
            try
            {
                Cls_Marcas cls = new Cls_Marcas();
                var lisParadas = cls.IT_MarcasParadaSel("Marcas", this.Obj_M.iPk_Marcas);

                for(int i = 0; lisParadas.Count > i; i++)
                {
                    var objP = lisParadas[i];

                    Pin pin = new Pin
                    {
                        Position = new Position(double.Parse(objP.d_Latitud.ToString()), double.Parse(objP.d_Longitud.ToString())),
                        Label = "Parada",
                        Address = "",
                        Type = PinType.Place
                    };
                    this.map.Pins.Add(pin);
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Reloads the passenger grid for the current route; an empty result sets ItemsSource to
        /// null so the grid shows no rows.
        /// </summary>
        private void LlenarAsociados()
        {
            try
            {
                Cls_Marcas cls = new Cls_Marcas();
                var lis = cls.IT_MarcasAsociadosSel("Marcas", this.Obj_M.iPk_Marcas);

                if(lis.Count > 0)
                {
                    this.Dxgv_Pasajeros.ItemsSource = lis;
                }
                else
                {
                    this.Dxgv_Pasajeros.ItemsSource = null;
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async void Btn_Eliminar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no row selected the cast yields null, so reading vc_Pasajero below throws
                // into the catch and no prompt appears.
                Obj_MarcasAsociados obj_MA = (Obj_MarcasAsociados)this.Dxgv_Pasajeros.SelectedItem;

                bool Preg = await this.DisplayAlert("Eliminar Pasajero", "Desea Eliminar el Pasajero Seleccionado? " + obj_MA.vc_Pasajero, "SI", "NO");
                if (Preg)
                {
                    Cls_Marcas cls = new Cls_Marcas();
                    bool resp = cls.IT_MarcasAsociadosDel(obj_MA.iPk_MarcaAsociado);

                    if (resp)
                    {
                        // The grid is reloaded before the confirmation, so the deleted row is
                        // already gone when the message shows.
                        this.LlenarAsociados();
                        await this.DisplayAlert("Eliminar Pasajero", "Pasajero Eliminado Correctamente", "OK");
                    }
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Every 10 s (10000 ms) the map is re-centred on the last known position, on the UI
        /// thread. The timer of an earlier appearance is disposed first.
        /// </summary>
        public void StartTimer()
        {
            timer?.Dispose();
            timer = new Timer();
            timer.Interval = 10000;
            timer.Elapsed += TTick;
            timer.Start();
        }

        private void TTick(object sender, EventArgs e)
        {
            try
            {
                // Queues ActualizarMapa onto the main thread because the map may only be changed
                // there.
                Device.BeginInvokeOnMainThread(this.ActualizarMapa);
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Same flow as Btn_Pasajero_Clicked, but passes true to M_Pasajero.
        /// </summary>
        private void Btn_PasajeroFrontal_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.timer.Stop();
                M_Pasajero pager = new M_Pasajero(true);
                pager.iPk_Marcas = this.Obj_M.iPk_Marcas;

                this.Navigation.PushAsync(pager);
            }
            catch (Exception) { }
        }

        private void Btn_PasajeroManual_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.timer.Stop();
                M_PasajeroManual pager = new M_PasajeroManual();
                pager.iPk_Marcas = this.Obj_M.iPk_Marcas;

                this.Navigation.PushAsync(pager);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Unlike the other passenger buttons, this one neither stops the timer nor passes the
        /// route key.
        /// </summary>
        private void Btn_PasajeroV2_Clicked(object sender, EventArgs e)
        {
            try
            {
                M_PasajeroV2 pager = new M_PasajeroV2();
                this.Navigation.PushAsync(pager);
            }
            catch (Exception) { }
        }
    }
}
