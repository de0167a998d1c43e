/*
 * Scans a barcode with a modal ZXing scanner page, writes the decoded text into Txt_Barcode and
 * drives the device flashlight from a switch. The activaLampara flag is shared. The switch handler
 * writes it, and EncederLampara reads it to turn the Essentials flashlight on or off.
 * EscanearCodigo also reads it to decide whether the scanner page lights its own torch. A scan
 * result closes the modal and copies the text into the entry on the main thread.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

using Application = Xamarin.Forms.Application;
using Entry = Xamarin.Forms.Entry;
using Image = Xamarin.Forms.Image;

using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo;
using Plugin.SimpleAudioPlayer;
using PeltaRo.Models;
using System.IO.Compression;
using static Rg.Plugins.Popup.Services.PopupNavigation;
using ZXing;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_PasajeroV2 : ContentPage
    {
        bool activaLampara = false;
        public M_PasajeroV2()
        {
            InitializeComponent();
        }

        private async void Btn_Prueba_Clicked(object sender, EventArgs e)
        {
            try
            {
                EscanearCodigo();

            }
            catch (Exception ex)
            {
               
            }
        }
        async void EscanearCodigo()
        {
            var escaneoPagina = new ZXingScannerPage()
            {
                IsTabStop = true,
            };

            if(activaLampara == true)
            {
                // The scanner's camera runs once its page has appeared, and only then takes the torch.
                escaneoPagina.Appearing += (s, e) => escaneoPagina.ToggleTorch();
                
                // Setting IsToggled to false raises Toggled, whose handler clears activaLampara
                // and turns the Essentials flashlight off before the scanner page asks for the
                // torch.
                switchLampara.IsToggled = false;
                activaLampara = false;

            }

            escaneoPagina.OnScanResult += (result) =>
            {
                // Stopping the scan first keeps further frames from producing more results while
                // the modal closes.
                escaneoPagina.IsScanning = false;
                escaneoPagina.AutoFocus(0, 500);
                // BeginInvokeOnMainThread runs the navigation and the entry update on the main
                // thread, whatever thread raised the result.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PopModalAsync();
                    Txt_Barcode.Text = result.Text;
               

                });
                
               
            };

          

            
            await Navigation.PushModalAsync(escaneoPagina);
        }
        async void EncederLampara ()
        {
            try
            {
                if(activaLampara == true)
                {
                    await Flashlight.TurnOnAsync();
                }
                else
                {
                    await Flashlight.TurnOffAsync();
                }
            }
            catch (Exception fne)
            {
                // When there is no flash or permission is denied, the flashlight call throws, and
                // the message is shown as an alert.
                await DisplayAlert("Error", fne.Message, "OK");
            }
        }

        public void PlaySonido()
        {
        }

       

        private void switchLampara_Toggled(object sender, ToggledEventArgs e)
        {
            try
            {
                // The flag is written before EncederLampara runs, because that method reads it to
                // choose on or off.
                activaLampara = switchLampara.IsToggled;
                EncederLampara();
            }
            catch (Exception exx)
            {

            }


        }

       

        public void Handle_OnScanResult(Result result)
        {
            try
            {
                // The entry is written on the main thread, as in the scanner page's own result
                // handler.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Txt_Barcode.Text = result.Text;

                });
            }
            catch (Exception ex)
            {

            }

           
        }
    }
}
