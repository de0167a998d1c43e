/*
 * Registers a passenger typed in by hand against the mark whose key is in iPk_Marcas. The handler
 * checks that name and carnet are filled, builds an Obj_MarcasAsociados with the current time and
 * the last known position, and inserts it through Cls_Marcas. On success it clears the fields,
 * confirms and leaves the page; otherwise it shows an error alert.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_PasajeroManual : ContentPage
    {
        /// <summary>
        /// The caller must set this after construction and before the button is used, or the row is
        /// saved against mark 0.
        /// </summary>
        public int iPk_Marcas;
        public M_PasajeroManual()
        {
            InitializeComponent();
        }

        private async void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {

            // IsNullOrEmpty lets a whitespace-only name or carnet pass; name is checked before
            // carnet, so only the first missing field is reported.
            if (string.IsNullOrEmpty(Dxtxt_Nombre.Text))
            {
                await DisplayAlert("Registro Manual", "Digitar el Nombre Completo", "OK");
                return;
            }

            if (string.IsNullOrEmpty(Dxtxt_Carnet.Text))
            {
                await DisplayAlert("Registro Manual", "Digitar el Carnet", "OK");
                return;
            }

            try
            {
                Obj_MarcasAsociados _ma = new Obj_MarcasAsociados();
                _ma.b_SinRegistro = true;
                _ma.dt_FechaRegistro = DateTime.Now;
                // Location is optional: a null last-known fix or any exception stores 0, 0 instead
                // of aborting the registration.
                try
                {
                    var location = await Geolocation.GetLastKnownLocationAsync();

                    if (location != null)
                    {
                        _ma.d_Latitud = (decimal)location.Latitude;
                        _ma.d_Longitud = (decimal)location.Longitude;
                    }
                    else
                    {
                        _ma.d_Latitud = 0;
                        _ma.d_Longitud = 0;
                    }
                }
                catch (Exception)
                {
                    _ma.d_Latitud = 0;
                    _ma.d_Longitud = 0;
                }

                // Both the associate key and the row key are zero, so only the typed name and
                // carnet identify this passenger.
                _ma.iFk_Asociados = 0;
                _ma.iFk_Marcas = iPk_Marcas;
                _ma.iPk_MarcaAsociado = 0;
                _ma.vc_NombreAsociado = Dxtxt_Nombre.Text.ToUpper();
                _ma.vc_CarnetAsociado = Dxtxt_Carnet.Text.ToUpper();


                Cls_Marcas _dm = new Cls_Marcas();

                // Only a result greater than zero counts as inserted; zero or a negative value
                // falls through to the error alert.
                if (_dm.IT_MarcasAsociadosIns(_ma) > 0)
                {
                    Dxtxt_Nombre.Text = "";
                    Dxtxt_Carnet.Text = "";
                    await DisplayAlert("Registro Manual", "Pasajero Registrado Correctamente", "Aceptar");
                    // The return keeps the error alert below from also showing after a successful
                    // insert.
                    Navigation.PopAsync();
                    return;

                }
                await DisplayAlert("Registro Manual", "ERROR al Registrar el Pasajero", "Aceptar");
                    

            }
            catch (Exception ex)
            {

                // The exception's message is discarded; the user sees only a generic alert.
                await DisplayAlert("Error", "Error al Registrar", "OK");
            }
            

        }
    }
}
