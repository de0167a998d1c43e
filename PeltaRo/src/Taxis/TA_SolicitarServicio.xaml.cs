/*
 * Lets a logged-in passenger pick a start and an end point on a map before requesting a taxi. The
 * two points live in two reused pins, and their reverse-geocoded addresses live in two labels. The
 * request button copies both into a new TA_DatosServicio page. Each time the page appears, it
 * seeds the start pin from the passenger's saved coordinates, first offering to save the device
 * location if none is stored. It seeds the end pin from the company's coordinates or from the
 * passenger point. After that, a map tap moves a pin only while the Partida or Llegada button has
 * armed that pin's mode.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms.Maps;

namespace PeltaRo.Taxis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_SolicitarServicio : ContentPage
    {
        /// <summary>
        /// Each update removes the pin, sets its Position and adds it back, so the map never holds
        /// duplicates, and btn_Registrar reads the request coordinates from these same objects.
        /// </summary>
        Pin pinPartida = new Pin();
        Pin pinLlegada = new Pin();
        Geocoder geoCoder = new Geocoder();
        /// <summary>
        /// Set by the Partida/Llegada buttons and cleared once that pin is placed, either by a tap
        /// or from saved data; while both are false, map taps change nothing.
        /// </summary>
        bool bPartida;
        bool bLlegada;

        public TA_SolicitarServicio()
        {
            InitializeComponent();
            bLlegada = false;
            bPartida = false;
            pinPartida.Label = "Punto Partida";
            pinLlegada.Label = "Punto Llegada";
            // UbicarMapa is async void and is not awaited, so the constructor returns before the
            // map is centred.
            UbicarMapa();
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Neither call is awaited, so LugarPartida starts before any redirect. With a null
            // usuarioCliente, its d_Latitud read throws and only the message is written to the
            // console.
            ValidarUsuario();
            LugarPartida();
        }

        async void ValidarUsuario()
        {
            try
            {
                if (App.usuarioCliente == null)
                {
                    await Shell.Current.GoToAsync("//AboutPage");
                }
            }
            catch (Exception)
            {
            }
        }

        async void UbicarMapa()
        {
            try
            {
               
                // GetLastKnownLocationAsync returns null when no cached fix exists; reading
                // Latitude then throws, and the empty catch leaves the map unmoved.
                var locationMap = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                // The span covers 0.01 degrees in each direction, about 1.1 km north to south.
                MapSpan mapSpan = new MapSpan(new Position(locationMap.Latitude, locationMap.Longitude), 0.01 , 0.01);
                map.Pins.Clear();
                map.MoveToRegion(mapSpan);
            }
            catch
            {

            }      
        }

        async void LugarPartida()
        {
            try
            {
                btn_Registrar.IsEnabled = true;
                // A latitude of exactly 0 is taken to mean that no location has been saved.
                if (App.usuarioCliente.d_Latitud == 0)
                {
                    var resp = await DisplayAlert("Punto de Partida", "Actualmente no cuenta con la ubicacion registrada, Desea Registrar su Ubicacion Actual?", "SI", "NO");

                    if (resp)
                    {
                        Cls_TA_Servicios cls_SE = new Cls_TA_Servicios();
                        var locationPartida = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                        // The location is saved to the backend and then copied into
                        // App.usuarioCliente, so later visits skip this prompt.
                        cls_SE.TA_PasajerosUpdGPS(App.usuarioCliente.iPK_Pasajeros, Convert.ToDecimal(locationPartida.Latitude), Convert.ToDecimal(locationPartida.Longitude));
                        App.usuarioCliente.d_Latitud = Convert.ToDecimal(locationPartida.Latitude);
                        App.usuarioCliente.d_Longitud = Convert.ToDecimal(locationPartida.Longitude);
                        // Both are async void and run concurrently, each awaiting its own geocoder
                        // lookup.
                        IndicarOrigen();
                        IndicarDestino();
                    }
                    else
                    {
                        // Without a saved location the request button is disabled until Limpiar
                        // runs this check again and the location is saved.
                        btn_Registrar.IsEnabled = false;
                    }
                }
                else
                {
                    IndicarOrigen();
                    IndicarDestino();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async void map_MapClicked(object sender, MapClickedEventArgs e)
        {
            try
            {
                Position position;
                // If both modes are armed, one tap shows two alerts and places the start pin and
                // then the end pin at the same point.
                if (bPartida == true)
                {
                    map.Pins.Remove(pinPartida);

                    position = new Position(e.Position.Latitude, e.Position.Longitude);
                    map.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromMeters(500)));

                    await DisplayAlert("Alerta","Punto Partida: Latitud:" + e.Position.Latitude.ToString() + " Longitud:" + e.Position.Longitude.ToString(),"Aceptar");
                    var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                    // When no address is found, FirstOrDefault gives null and the label shows just
                    // the prefix.
                    string direccion = possibleAddresses.FirstOrDefault();

                    lb_Partida.Text = "Partida:" + direccion;

                    // The position is set only after the geocoder returns. If the lookup throws,
                    // the pin stays removed, the flag stays armed and the error is shown.
                    pinPartida.Position = position;
                    map.Pins.Add(pinPartida);
                    bPartida = false;
                    btn_Partida.Text = "Punto Partida";
                    btn_Partida.BackgroundColor = Color.Crimson ;
                }

                if (bLlegada == true)
                {
                    map.Pins.Remove(pinLlegada);

                    position = new Position(e.Position.Latitude, e.Position.Longitude);
                    map.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromMeters(500)));

                    await DisplayAlert("Alerta", "Punto Llegada: Latitud:" + e.Position.Latitude.ToString() + " Longitud:" + e.Position.Longitude.ToString(), "Aceptar");
                    var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                    string direccion = possibleAddresses.FirstOrDefault();

                    lb_Llegada.Text = "Llegada:" + direccion;

                    pinLlegada.Position = position;
                    // Only the arrival pin gets its type set to Place here.
                    pinLlegada.Type = PinType.Place;
                    map.Pins.Add(pinLlegada);
                    bLlegada = false;
                    btn_Llegada.Text = "Punto Llegada";
                    btn_Llegada.BackgroundColor = Color.Crimson;
                }
            }        
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.Message, "Aceptar");
            }
        }
        async void IndicarOrigen()
        {
            try
            {
                map.Pins.Remove(pinPartida);
                Position position;
                // The saved coordinates are decimals and must be cast to double for Position.
                position = new Position((double)App.usuarioCliente.d_Latitud, (double)App.usuarioCliente.d_Longitud);
                map.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromMeters(500)));
                var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                string direccion = possibleAddresses.FirstOrDefault();
                lb_Partida.Text = "Partida:" + direccion;

                pinPartida.Position = position;
                map.Pins.Add(pinPartida);
                bPartida = false;
                btn_Partida.Text = "Punto Partida";
                btn_Partida.BackgroundColor = Color.Crimson;
            }
            catch (Exception)
            {
            }
        }

        async void IndicarDestino()
        {
            try
            {
                Cls_Catalogos cs_EM = new Cls_Catalogos();
                Obj_TA_Empresas obj_EM = new Obj_TA_Empresas();
                map.Pins.Remove(pinLlegada);
                Position position;
                // For company 2, the destination is the company's stored coordinates. For any
                // other company, it is the passenger's own point, so start and end coincide until
                // one is moved.
                if (App.usuarioCliente.iFk_Empresa == 2)
                {
                    obj_EM = cs_EM.TA_EmpresasSel(App.usuarioCliente.iFk_Empresa);
                    position = new Position((double)obj_EM.d_LatitudEmpresa, (double)obj_EM.d_LongitudEmpresa);
                }
                else
                {
                    position = new Position((double)App.usuarioCliente.d_Latitud, (double)App.usuarioCliente.d_Longitud);
                }

                // Unlike IndicarOrigen, this does not move the map region, so the view stays on
                // the start point.
                var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                string direccion = possibleAddresses.FirstOrDefault();
                lb_Llegada.Text = "Llegada:" + direccion;

                pinLlegada.Position = position;               
                map.Pins.Add(pinLlegada);
                bLlegada = false;
                btn_Llegada.Text = "Punto Llegada";
                btn_Llegada.BackgroundColor = Color.Crimson;
            }
            catch (Exception)
            {
            }
        }

        private void btn_Llegada_Clicked(object sender, EventArgs e)
        {
            bLlegada = true;
            btn_Llegada.Text = "Definiendo Llegada";
            btn_Llegada.BackgroundColor = Color.LimeGreen;
        }

        private void btn_Partida_Clicked(object sender, EventArgs e)
        {
            bPartida = true;
            btn_Partida.Text = "Definiendo Partida";
            btn_Partida.BackgroundColor = Color.LimeGreen;

        }

        private void btn_Registrar_Clicked(object sender, EventArgs e)
        {
            
            TA_DatosServicio funcionPage = new TA_DatosServicio();

            // A pin that was never positioned still has its default Position, and that value is
            // sent as is.
            funcionPage._Servicios.d_LatitudInicio = Convert.ToDecimal(pinPartida.Position.Latitude);
            funcionPage._Servicios.d_LogitudInicio = Convert.ToDecimal(pinPartida.Position.Longitude);
            funcionPage._Servicios.d_LatitudFinal = Convert.ToDecimal(pinLlegada.Position.Latitude);
            funcionPage._Servicios.d_LongitudFinal = Convert.ToDecimal(pinLlegada.Position.Longitude);
            // Remove(0,8) strips the 8-character prefixes "Llegada:" and "Partida:" that the label
            // setters always add; a label shorter than 8 characters would make Remove throw.
            funcionPage._Servicios.vc_DireccionFinal = lb_Llegada.Text.Remove(0,8);
            funcionPage._Servicios.vc_DireccionInicio = lb_Partida.Text.Remove(0, 8);
            // PushAsync is not awaited and this handler has no try/catch.
            Navigation.PushAsync(funcionPage);
        }

        private void btn_Limpiar_Clicked(object sender, EventArgs e)
        {
            // Neither call is awaited. UbicarMapa clears every pin once its location lookup
            // returns, while LugarPartida adds pins back after geocoding, so the final pins depend
            // on which one finishes last.
            UbicarMapa();
            LugarPartida();            
        }
    }
}
