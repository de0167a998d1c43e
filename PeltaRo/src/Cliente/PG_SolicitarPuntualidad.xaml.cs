/*
 * Popup content where a passenger requests a punctuality service for a chosen date and hour. The
 * constructor puts the passenger id, date and hour into an anonymous binding context, and the
 * click handler reads them back through dynamic. On click it geolocates the device and uses that
 * point and address as both start and end. It then inserts the service, reloads it by its new id
 * and lists its details. The cancel command closes the popup.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Cliente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PG_SolicitarPuntualidad : ContentView
    {
        Cls_Servicios ojbCls_Sevicio = new Cls_Servicios();
        Cls_TA_Servicios ojbCls_TA_Servicios = new Cls_TA_Servicios();
        List<Obj_TA_Ciudades> listCiudades = new List<Obj_TA_Ciudades>();
        public PG_SolicitarPuntualidad(int iFk_Pasajero, DateTime dt_Fecha, DateTime dt_Hora)
        {
            InitializeComponent();

            // Anonymous-type properties are read-only, so bindings can display these values but
            // cannot change them. dt_FechaFin starts equal to dt_Fecha.
            BindingContext = new
            {
                iFk_Pasajero = iFk_Pasajero,
                dt_FechaInicio = dt_Fecha,
                dt_FechaFin = dt_Fecha,
                dt_HoraInicio = dt_Hora,
                strFormato = "dd MMM, yyyy",
                blnCancelarSolicitudPuntualidad = new Command(CancelarSolicitudPuntualidad)
            };
        }
        private void CancelarSolicitudPuntualidad()
        {
            try
            {
                // PopAsync is not awaited, so the catch only sees errors thrown before its task
                // starts.
                PopupNavigation.Instance.PopAsync(); 
            }
            catch (Exception)
            {
            }
        }

        private async void btn_SolicitarPuntualidad_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_TA_Servicios ojbTA_Servicios = new Obj_TA_Servicios();
                ojbTA_Servicios.iTipoServicio = 2;
                ojbTA_Servicios.iFk_Pasajero = ((dynamic)this.BindingContext).iFk_Pasajero;
                ojbTA_Servicios.dt_FechaInicio = ((dynamic)this.BindingContext).dt_FechaInicio;
                // The end date also takes dt_FechaInicio, so the request covers a single day.
                ojbTA_Servicios.dt_FechaFin = ((dynamic)this.BindingContext).dt_FechaInicio;
                ojbTA_Servicios.dt_HoraInicio = ((dynamic)this.BindingContext).dt_HoraInicio;
                ojbTA_Servicios.bSolicitudPuntualidad = true;

                // Index 0 relies on NewRow having added the first detail row. Driver and vehicle
                // are sent as 0.
                ojbTA_Servicios.TA_ServiciosDetalle.NewRow();
                ojbTA_Servicios.TA_ServiciosDetalle[0].iFk_Chofer = 0;
                ojbTA_Servicios.TA_ServiciosDetalle[0].iFk_Vehiculo = 0;

                var location = await Geolocation.GetLocationAsync();
                // When no fix is returned, the insert is skipped without any message.
                if (location != null)
                {

                    Position PosicionActual = new Position(location.Latitude, location.Longitude);

                    var placemark = (await Geocoding.GetPlacemarksAsync(PosicionActual.Latitude, PosicionActual.Longitude))?.FirstOrDefault();
                    // The address is street plus number from the first placemark, or empty when
                    // none is found.
                    ojbTA_Servicios.vc_DireccionInicio = placemark != null ? placemark.Thoroughfare + " " + placemark.SubThoroughfare : "";
                    ojbTA_Servicios.d_LatitudInicio = Convert.ToDecimal(PosicionActual.Latitude);
                    ojbTA_Servicios.d_LogitudInicio = Convert.ToDecimal(PosicionActual.Longitude);
                    ojbTA_Servicios.vc_DireccionFinal = ojbTA_Servicios.vc_DireccionInicio;
                    ojbTA_Servicios.d_LatitudFinal = Convert.ToDecimal(PosicionActual.Latitude);
                    ojbTA_Servicios.d_LongitudFinal = Convert.ToDecimal(PosicionActual.Longitude);

                    // The insert fills iPk_Servicio through ref. The reload by that id replaces
                    // the local object, so the list shows the details as stored.
                    ojbCls_TA_Servicios.TA_ServiciosIns(ref ojbTA_Servicios);
                    ojbTA_Servicios = ojbCls_TA_Servicios.TA_ServiciosSelID(Convert.ToInt32(ojbTA_Servicios.iPk_Servicio));

                    lst_SolicitudPuntualidad.ItemsSource = ojbTA_Servicios.TA_ServiciosDetalle;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from geolocation, geocoding or the insert, is shown to the user
                // as an alert.
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }
    }
}
