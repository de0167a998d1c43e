/*
 * Shows a map page that sends users with no session to the login route, checks the signed-in
 * driver's app approval and version, and lets the driver switch taxi availability on and off. The
 * constructor and OnAppearing both start async void checks that are not awaited, so the page can
 * finish building or appearing before those checks navigate away. The availability flag and
 * current vehicle live in static App members, which the status label and the periodic location
 * sender both read. The map shows the last known position, and each tap adds a pin.
 */
using System;
using System.Threading.Tasks;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using BackgroundXamarinForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace PeltaRo.Views
{
    public partial class AboutPage : ContentPage, IBackgroundTask
    {
        public AboutPage()
        {       
            // This runs before InitializeComponent and is not awaited. With no signed-in user,
            // it starts navigation to the login route while the page is still being built.
            MensajeCuentaCertificdo();

            InitializeComponent();
            UbicarMapa();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ValidarUsuario();
            if (App.bHabilitarTaxi)
            {
                lb_EstadoTaxi.Text = "TAXI ACTUAL #"+ App.vehiculoChofer.vc_Placa+" ACTIVO ";
            }
            else
            {
                lb_EstadoTaxi.Text = "TAXI ACTUAL INACTIVO ";
            }

        }


        /// <summary>
        /// Returns once the timer is scheduled. Because the callback returns true,
        /// Device.StartTimer calls App.EnviarUbicacion every 10 seconds with no stop condition.
        /// </summary>
        public Task StartJob()
        {
            return Task.Run(() =>
            {
                Device.StartTimer(TimeSpan.FromSeconds(10), () =>
                {
                    App.EnviarUbicacion();

                    return true;
                });
            });
        }


        /// <summary>
        /// Cat_EstadoServiciosSel is called synchronously, and its string becomes the alert text.
        /// Any exception is only written to the console, so no alert appears.
        /// </summary>
        private async void Btn_Probar_Clicked(object sender, EventArgs e)
        {

            try
            {
                Cls_Catalogos objC = new Cls_Catalogos();
                await DisplayAlert("Conexión al Servidor", objC.Cat_EstadoServiciosSel(), "OK");
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }  

        }


        /// <summary>
        /// With no last known location, location is null and reading Latitude throws. The empty
        /// catch then leaves the map at its default region.
        /// </summary>
        async void UbicarMapa()
        {
            try
            {

                var location = await Geolocation.GetLastKnownLocationAsync();

                // A span of 0.01 degrees in both directions gives a close view centred on the
                // device.
                MapSpan mapSpan = new MapSpan(new Position(location.Latitude, location.Longitude), 0.01, 0.01);

                map.Pins.Clear();
                map.MoveToRegion(mapSpan);
            }
            catch
            {
            }
        }


        /// <summary>
        /// OnAppearing does not await this method, so the status label there is set before these
        /// checks finish.
        /// </summary>
        async void ValidarUsuario()
        {

            App.ObtenerParametros();
            if (App.usuarioChofer == null && App.usuarioCliente == null)
            {

                await Shell.Current.GoToAsync("//LoginPage");


            }
            else
            {
                try
                {

                    // A client with a positive passenger key gets the driver controls hidden. A
                    // client with a key of zero or less leaves their visibility unchanged.
                    if (App.usuarioCliente != null)
                    {
                        if (App.usuarioCliente.iPK_Pasajeros > 0)
                        {
                            btn_Habilitar.IsVisible = false;
                            btn_SinServicio.IsVisible = false;
                            lb_EstadoTaxi.IsVisible = false;

                        }

                    }
                    else
                    {
                        // Only the first stored parameter row is checked. If there are no rows,
                        // both checks are skipped and the driver controls are shown.
                        var obj_Parametro = App.BD.ObtenerParametros();
                        if (obj_Parametro.Count > 0)
                        {
                            if (!obj_Parametro[0].b_Validacion)
                            {
                                Cls_Catalogos obj_Cat = new Cls_Catalogos();
                                string strVersion = VersionTracking.CurrentVersion;
                                var location = await Geolocation.GetLastKnownLocationAsync();

                                // Sends the user key, the last known coordinates, or 0 for each if
                                // no location is known, and the running app version with a false
                                // permission flag.
                                obj_Cat.Sys_UsuariosUpdPermiso(App.usuarioChofer.iPk_Usuario, (decimal)(location?.Latitude ?? 0), (decimal)(location?.Longitude ?? 0), "", strVersion, false);

                                await DisplayAlert("ALERTA MOVILIDAD CENTRAL", "APP No esta Habilitada Favor Solicitar Activación", "Aceptar");
                                // Clearing the stored driver key is saved before navigating, so
                                // the next load does not restore this driver.
                                obj_Parametro[0].iFk_UsuarioChofer = 0;
                                App.BD.ActualizarParametroInicial(obj_Parametro[0]);
                                await Shell.Current.GoToAsync("//LoginPage");
                            }
                            else
                            {
                                // A version stored for the driver that differs from the installed
                                // version goes through the same path as a failed validation.
                                if (App.usuarioChofer.vc_DatosMovil != VersionTracking.CurrentVersion)
                                {
                                    Cls_Catalogos obj_Cat = new Cls_Catalogos();
                                    string strVersion = VersionTracking.CurrentVersion;
                                    var location = await Geolocation.GetLastKnownLocationAsync();

                                    obj_Cat.Sys_UsuariosUpdPermiso(App.usuarioChofer.iPk_Usuario, (decimal)(location?.Latitude ?? 0), (decimal)(location?.Longitude ?? 0), "", strVersion, false);

                                    await DisplayAlert("ALERTA MOVILIDAD CENTRAL", "APP No esta Habilitada Favor Solicitar Activación", "Aceptar");
                                    obj_Parametro[0].iFk_UsuarioChofer = 0;
                                    App.BD.ActualizarParametroInicial(obj_Parametro[0]);
                                    await Shell.Current.GoToAsync("//LoginPage");
                                }
                            }
                        }


                        // These lines run for every driver, even after one of the branches above
                        // has already started navigation to login.
                        btn_Habilitar.IsVisible = true;
                        btn_SinServicio.IsVisible = true;
                   
                        lb_EstadoTaxi.IsVisible = true;
                    }

                }
                catch (Exception e)
                {
                }

            }
        }


        /// <summary>
        /// Uses the same null test as ValidarUsuario but does not reload parameters first, so it
        /// sees the user state from before the page was created.
        /// </summary>
        async void MensajeCuentaCertificdo()
        {

            if(App.usuarioChofer == null && App.usuarioCliente == null)
            {
                await Shell.Current.GoToAsync("//LoginPage");

            }

        }

        private async void map_MapClicked(object sender, MapClickedEventArgs e)
        {


            try
            {
                Position position = new Position(e.Position.Latitude, e.Position.Longitude);

                // Centres on the tapped point with a 500 m radius before the alert. The pin is
                // added only after the alert is dismissed, and earlier pins stay on the map.
                map.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromMeters(500)));

                await DisplayAlert("Alerta", "Pick Up Location: Latitud:" + e.Position.Latitude.ToString() + " Longitud:" + e.Position.Longitude.ToString(), "Aceptar");

                Pin pin = new Pin();
                pin.Position = position;
                pin.Label = "Punto Partida";
                this.map.Pins.Add(pin);
            }
            catch (Exception)
            {

                throw;
            }

        }


        private void btn_Habilitar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The alert is not awaited, so the flag and label change at once. The label text
                // matches the one OnAppearing builds, so the status stays the same when the page
                // reappears.
                DisplayAlert("Habilitar Disponibilidad", "Taxi Placa # " + App.vehiculoChofer.vc_Placa + " Habilitado para Servicio", "OK");
                App.bHabilitarTaxi = true;

                lb_EstadoTaxi.Text = "TAXI ACTUAL #" + App.vehiculoChofer.vc_Placa + " ACTIVO ";

            }
            catch (Exception)
            {

                throw;
            }


        }

        private void btn_SinServicio_Clicked(object sender, EventArgs e)
        {
            // Setting the flag to false makes the next OnAppearing show the inactive text.
            DisplayAlert("Deshabilitar Disponibilidad", "Taxi Placa # "+App.vehiculoChofer.vc_Placa+" Inhabilitado para Servicio", "OK");
            App.bHabilitarTaxi = false;

            lb_EstadoTaxi.Text = "TAXI ACTUAL INACTIVO ";

        }


        /// <summary>
        /// Both paths return an empty string.
        /// </summary>
        private string ObternerIMEI()
        {
            try
            {
                return "";
            }
            catch (Exception)
            {
                return "";

            }

        }

    }
}
