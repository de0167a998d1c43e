/*
 * Scans passenger codes with a ZXing camera view, looks each code up as a rider and records the
 * rider's boarding against the mark key iPk_Marcas. A result from the embedded view goes through
 * Handle_OnScanResult on the main thread. The code lands in Txt_Barcode, and ObtenerPasajero
 * stores the matching rider in iPk_Asociado and obj_A. RegistrarPasajero then inserts a row for
 * that rider, or RegistroManual asks for a name when nothing matched. Those two fields are the
 * state shared between lookup and registration, so registering with no prior successful lookup
 * only shows an alert. Buttons switch between front and rear camera and set focus, and a switch
 * drives the torch, which is turned off while the page is hidden.
 */
using DevExpress.XamarinForms.Editors;
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using ZXing.Mobile;
using ZXing;
using System.IO;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_Pasajero : ContentPage
    {
        /// <summary>
        /// Key of the rider found by the last lookup; 0 means none, and RegistrarPasajero only
        /// inserts when it is above 0.
        /// </summary>
        int iPk_Asociado;
        /// <summary>
        /// Key of the mark that each inserted row points to through iFk_Marcas; nothing in this
        /// class assigns it, so it holds whatever the creator of the page set, or 0.
        /// </summary>
        public int iPk_Marcas;
        /// <summary>
        /// Full record of the rider from the last lookup; its name and card code are copied into
        /// the inserted row.
        /// </summary>
        PeltaRo.CapaEntidad.Obj_Asociados obj_A;

        /// <summary>
        /// True asks for the front camera; OnAppearing applies it each time the page shows.
        /// </summary>
        public bool _bTipoCamara;

        /// <summary>
        /// Name of the barcode format of the last result handled by Handle_OnScanResult.
        /// </summary>
        public string strFormato;

        /// <summary>
        /// Separate scanner view that only Scan configures; Scan keeps it invisible.
        /// </summary>
        public ZXingScannerView scanner = new ZXingScannerView();
        public MobileBarcodeScanner mobile = new MobileBarcodeScanner();

        /// <summary>
        /// Follows the switch; each appearance reads it again.
        /// </summary>
        bool _activaLampara = false;

        /// <summary>
        /// Leaves _bTipoCamara false, so the page opens with the rear camera.
        /// </summary>
        public M_Pasajero()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A true bTipoCamara opens the page with the front camera when the device has one.
        /// </summary>
        public M_Pasajero(bool bTipoCamara)
        {
            InitializeComponent();
            _bTipoCamara = bTipoCamara;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The constructor's choice wins on every appearance, replacing a camera picked with
            // the camera buttons before the page was hidden.
            _scanView.Options.UseFrontCameraIfAvailable = _bTipoCamara;
            _scanView.AutoFocus();
            _scanView.Options.TryHarder = true;
            _scanView.Options.TryInverted = true;
            _scanView.Options.DelayBetweenContinuousScans = 3000;  // 3 sec delay between scans
            // PossibleFormats is not reset here, so ITF is added again on every appearance.
            _scanView.Options.PossibleFormats.Add(BarcodeFormat.ITF);

            _activaLampara = switchLampara.IsToggled;
            EncenderApagarLampara();

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // OnAppearing sets the flag from the switch again, so the torch comes back with it.
            _activaLampara = false;

            // Only the torch goes off while hidden; the switch keeps its position.
            EncenderApagarLampara();

        }

        /// <summary>
        /// Moves the live view to the front camera: the option is changed while scanning is off,
        /// and scanning resumes only after the driver dismisses the alert. Errors are ignored.
        /// </summary>
        private async void Btn_Scan_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scanView.IsScanning = false;

                _scanView.Options.UseFrontCameraIfAvailable = true;

                await DisplayAlert("Camara", "Cambio a Camara Frontal", "OK");

                _scanView.IsScanning = true;
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Scans in a full-screen modal ZXingScannerPage instead of the embedded view. A true
        /// bFrontal uses the front camera, no auto-rotation and 2 s between scans, while false uses
        /// the page defaults.
        /// </summary>
        private async void Scanear(bool bFrontal)
        {


            ZXingScannerPage scan;
            try
            {
                var optCameraFrontal = new MobileBarcodeScanningOptions
                {
                    UseFrontCameraIfAvailable = true, // Update scanning options as needed.

                };

                scan = new ZXingScannerPage();

                if (bFrontal)
                {
                    optCameraFrontal.TryHarder = true;
                    optCameraFrontal.AutoRotate = false;
                    optCameraFrontal.TryInverted = true;
                    optCameraFrontal.DelayBetweenContinuousScans = 2000;
                    scan = new ZXingScannerPage(optCameraFrontal);
                    await Application.Current.MainPage.Navigation.PushModalAsync(scan);
                }
                else
                {
                    scan = new ZXingScannerPage();

                    await Application.Current.MainPage.Navigation.PushModalAsync(scan);
                }

                // The handler pops the modal on the main thread and copies a non-empty code into
                // Txt_Barcode.
                scan.OnScanResult += (result) =>
                {

                    // Stop analysis until we navigate away so we don't keep reading barcodes
                    scan.IsAnalyzing = false;

                    if (scan.IsScanning == true)
                    {
                        scan.AutoFocus();
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Pop the page and show the result
                        await Application.Current.MainPage.Navigation.PopModalAsync();

                        if (!String.IsNullOrEmpty(result.Text))
                        {
                            Txt_Barcode.Text = result.Text;
                        }
                    });

                };

                // Runs right after the page is pushed, so it looks up whatever Txt_Barcode holds
                // at that moment. It uses the raw text, without ObtenerPasajero's number
                // normalising or company label, and registers a match at once.
                if (Txt_Barcode.Text.Length > 0)
                {

                    try
                    {
                        iPk_Asociado = 0;
                        PeltaRo.CapaDatos.Cls_Catalogos cls_C = new CapaDatos.Cls_Catalogos();

                        List<PeltaRo.CapaEntidad.Obj_Asociados> list_A;

                        list_A = cls_C.IT_AsociadosSelCarnet(Txt_Barcode.Text);

                        if (list_A.Count > 0)
                        {
                            obj_A = list_A[0];

                            Lb_Nombre.Text = obj_A.vc_Asociado;
                            Lb_Fecha.Text = DateTime.Now.ToString();

                            iPk_Asociado = obj_A.iPk_Asociado;

                            RegistrarPasajero();

                        }

                    }
                    catch (Exception)
                    {
                        iPk_Asociado = 0;
                        // Rethrown, so a lookup failure ends in the outer catch and shows the
                        // camera-start error message.
                        throw;
                    }
                }

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Problemas al Iniciar la Camara " + ex.Message, "OK");

            }

        }

        /// <summary>
        /// Registers the rider that the last lookup, for example Dxbtn_Cargar_Clicked on a typed
        /// code, left in iPk_Asociado.
        /// </summary>
        private void Btn_Registrar_Clicked(object sender, EventArgs e)
        {
            RegistrarPasajero();
        }
        /// <summary>
        /// Only registers when a rider has been looked up (iPk_Asociado &gt; 0). A rider already
        /// marked for iPk_Marcas is rejected and not inserted a second time. Either way the name,
        /// the code box and iPk_Asociado are cleared afterwards, so the next scan starts from
        /// nothing. An exception is shown to the driver.
        /// </summary>
        private async void RegistrarPasajero()
        {
            // The rider of this registration, kept apart from a scan that comes while it awaits.
            int iPk_Asociado = this.iPk_Asociado;
            PeltaRo.CapaEntidad.Obj_Asociados obj_A = this.obj_A;
            try
            {
                if (iPk_Asociado > 0)
                {
                    PeltaRo.CapaDatos.Cls_Marcas cls_M = new CapaDatos.Cls_Marcas();
                    PeltaRo.CapaEntidad.Obj_MarcasAsociados obj_MA = new CapaEntidad.Obj_MarcasAsociados();

                    // The duplicate check is keyed on the pair iPk_Marcas and iPk_Asociado; any
                    // returned row counts as already registered.
                    if (cls_M.IT_MarcasAsociadosSelVal(iPk_Marcas, iPk_Asociado).Count > 0)
                    {
                        await DisplayAlert("Registro Pasajeros", "PASAJERO YA SE ENCUENTRA REGISTRADO", "OK");

                        Lb_Nombre.Text = "";
                        Txt_Barcode.Text = "";
                        // Clears the field; the local copy is only read inside this call.
                        this.iPk_Asociado = 0;


                    }
                    else
                    {
                        try
                        {

                            // The last known location is a cached fix, so it returns quickly but
                            // may be old or null. Null stores 0, 0, and an exception leaves the
                            // coordinates as the new Obj_MarcasAsociados had them.
                            var local = await Geolocation.GetLastKnownLocationAsync();

                            if (local != null)
                            {
                                obj_MA.d_Latitud = (decimal)local.Latitude;
                                obj_MA.d_Longitud = (decimal)local.Longitude;

                                System.Console.WriteLine($"Latitude: {local.Latitude}, Longitude: {local.Longitude}, Altitude: {local.Altitude}");
                            }
                            else
                            {
                                obj_MA.d_Latitud = 0;
                                obj_MA.d_Longitud = 0;
                            }



                        }
                        catch (Exception)
                        {
                            // Unable to get location
                        }

                        // False marks the row as tied to a known rider; RegistroManual writes true
                        // with iFk_Asociados 0.
                        obj_MA.b_SinRegistro = false;
                        obj_MA.dt_FechaRegistro = System.DateTime.Now;
                        obj_MA.iFk_Asociados = iPk_Asociado;
                        obj_MA.iFk_Marcas = iPk_Marcas;
                        // obj_A is the rider of the lookup that started this registration.
                        obj_MA.vc_NombreAsociado = obj_A.vc_Asociado;
                        obj_MA.vc_CarnetAsociado = obj_A.vc_Carnet;

                        // The insert returns the new row key; a value above 0 counts as success,
                        // anything else shows the error alert.
                        obj_MA.iPk_MarcaAsociado = cls_M.IT_MarcasAsociadosIns(obj_MA);

                        if (obj_MA.iPk_MarcaAsociado > 0)
                        {
                            await DisplayAlert("Registro Pasajero", "Nombre: " + obj_A.vc_Asociado + " Empresa: " + Lb_Empresa.Text + " Pasajero Registrado Correctamente", "OK");
                        }
                        else
                        {
                            await DisplayAlert("ERROR Registro Pasajero", "Error al registrar al Pasajero", "OK");
                        }


                    }

                    Lb_Nombre.Text = "";
                    Txt_Barcode.Text = "";
                    this.iPk_Asociado = 0;

                }
                else
                {
                    // Reached whenever no rider is loaded, for example after a failed lookup, or
                    // when Registrar is pressed again after a registration cleared the key.
                    await DisplayAlert("Registro Pasajeros", "PASAJERO YA SE ENCUENTRA REGISTRADO", "OK");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("ERROR Registro Pasajero", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Looks up the typed code. On a miss the alert has only an OK button, so nothing is
        /// registered; a found rider is registered with Btn_Registrar_Clicked.
        /// </summary>
        private async void Dxbtn_Cargar_Clicked(object sender, EventArgs e)
        {

            try
            {
                if (!ObtenerPasajero())
                {
                    await DisplayAlert("Obtener Pasajero", "No se encuentra ningun pasajero con el codigo" + Txt_Barcode.Text + " indicado. ¿Desea Registrarlo Manual?", "OK");

                }
            }
            catch (Exception)
            {
            }


        }
        /// <summary>
        /// Fills iPk_Asociado, obj_A and the labels from Txt_Barcode and returns true on a match.
        /// Empty text, no match or an exception return false with iPk_Asociado at 0, since it is
        /// reset before the lookup.
        /// </summary>
        private bool ObtenerPasajero()
        {
            if (Txt_Barcode.Text.Length > 0)
            {

                try
                {
                    iPk_Asociado = 0;
                    PeltaRo.CapaDatos.Cls_Catalogos cls_C = new CapaDatos.Cls_Catalogos();

                    List<PeltaRo.CapaEntidad.Obj_Asociados> list_A;

                    try
                    {
                        // Numeric codes are normalised by a round trip through int: "00123"
                        // becomes "123", and int.Parse also accepts surrounding spaces and a sign.
                        // Text that is not an int, including numbers beyond the int range, throws
                        // and falls back to the raw text.
                        int i = int.Parse(Txt_Barcode.Text.ToString());

                        list_A = cls_C.IT_AsociadosSelCarnet(i.ToString());
                    }
                    catch (Exception)
                    {
                        list_A = cls_C.IT_AsociadosSelCarnet(Txt_Barcode.Text);

                    }

                    if (list_A.Count > 0)
                    {
                        obj_A = list_A[0];

                        Lb_Nombre.Text = obj_A.vc_Asociado;
                        Lb_Fecha.Text = DateTime.Now.ToString();

                        iPk_Asociado = obj_A.iPk_Asociado;

                        // If this company lookup throws, the catch resets iPk_Asociado to 0 and
                        // returns false, while Lb_Nombre already shows the rider's name.
                        CapaEntidad.Obj_Empresas obj_E = cls_C.Cat_EmpresasSelID(obj_A.iFk_Empresa);

                        Lb_Empresa.Text = obj_E.vc_Empresa;

                        return true;
                    }
                    else
                    {
                        Lb_Nombre.Text = "";
                        // The date label is refreshed on a miss as well.
                        Lb_Fecha.Text = DateTime.Now.ToString();
                        iPk_Asociado = 0;
                        return false;
                    }
                }
                catch (Exception)
                {
                    iPk_Asociado = 0;
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Pops this page without awaiting; OnDisappearing then turns the torch off.
        /// </summary>
        private void Btn_RutaActiva_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Rear-camera counterpart of Btn_Scan_Clicked, with the same stop, alert and restart
        /// order.
        /// </summary>
        private async void Dxbtn_ScanTrasera_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scanView.IsScanning = false;

                _scanView.Options.UseFrontCameraIfAvailable = false;

                await DisplayAlert("Camara", "Cambio a Camara Trasera", "OK");

                _scanView.IsScanning = true;

            }

            catch (Exception) { }
        }

        /// <summary>
        /// Sets the hidden scanner to rear camera and to QR, Data Matrix and EAN-13 only. The
        /// options are replaced on each call, but += adds one more handler each time, so after two
        /// calls one result shows two alerts.
        /// </summary>
        public void Scan()
        {
            try
            {
                scanner.Options = new MobileBarcodeScanningOptions
                {
                    UseFrontCameraIfAvailable = false,
                    PossibleFormats = new List<BarcodeFormat>(),
                    TryHarder = true,
                    AutoRotate = false,
                    TryInverted = true,
                    DelayBetweenContinuousScans = 2000
                };
                scanner.IsVisible = false;

                scanner.Options.PossibleFormats.Add(BarcodeFormat.QR_CODE);
                scanner.Options.PossibleFormats.Add(BarcodeFormat.DATA_MATRIX);
                scanner.Options.PossibleFormats.Add(BarcodeFormat.EAN_13);


                scanner.OnScanResult += (result) =>
                {

                    // Stop analysis until we navigate away so we don't keep reading barcodes
                    scanner.IsAnalyzing = false;

                    if (scanner.IsScanning == true)
                    {
                        scanner.AutoFocus();
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (result != null)
                        {
                            await DisplayAlert("Scan.Value", result.Text, " OK ");
                        }
                    });

                };
            }
            catch (Exception e)
            {

                Console.Write(e);
            }

        }

        /// <summary>
        /// Turns on the front camera and scanning without first stopping, unlike the two camera
        /// buttons.
        /// </summary>
        private void Btn_Prueba_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scanView.Options.UseFrontCameraIfAvailable = true;

                _scanView.IsScanning = true;



            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Entry point for scan results, run on the main thread because it updates controls. The
        /// whole chain runs inside the queued lambda, so the outer try only covers queueing it, not
        /// the lookup or registration.
        /// </summary>
        public void Handle_OnScanResult(ZXing.Result result)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Txt_Barcode.Text = result.Text;

                    strFormato = result.BarcodeFormat.ToString();

                    bool bExiste;
                    bExiste = ObtenerPasajero();

                    // The sound plays for every scan, whether or not a rider matched.
                    PlaySonido();

                    if (bExiste == true)
                    {
                        // Not awaited; RegistrarPasajero copies the key and rider before its first
                        // await, so it registers this lookup even if another scan lands while its
                        // alerts are open.
                        RegistrarPasajero();
                    }
                    else
                    {
                        // Codes with no matching rider go to the typed-name flow.
                        RegistroManual();
                    }
                });
            }
            catch { }
        }

        private void switchLampara_Toggled(object sender, ToggledEventArgs e)
        {
            _activaLampara = switchLampara.IsToggled;

            EncenderApagarLampara();
        }

        /// <summary>
        /// Sets the torch from _activaLampara; a failure is shown in an alert that is not awaited.
        /// </summary>
        private void EncenderApagarLampara()
        {
            try
            {
                if (_activaLampara)
                {
                    _scanView.IsTorchOn = true;
                }
                else
                {
                    _scanView.IsTorchOn = false;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", " Error al Activar la Lampara " + ex.Message, "OK");
            }
        }


        /// <summary>
        /// Plays an embedded resource through the shared SimpleAudioPlayer instance; the string
        /// must match the assembly's manifest resource name. Any failure, including a missing
        /// resource, is swallowed, so scan handling goes on.
        /// </summary>
        public void PlaySonido()
        {
            try
            {
                var assembly = typeof(App).GetTypeInfo().Assembly;
                Stream audioStream = assembly.GetManifestResourceStream("PeltaRo.Sonido.Correcto.mp3");

                var player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                player.Load(audioStream);
                player.Play();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Registers an unknown code under a typed name: b_SinRegistro true, iFk_Asociados 0 and
        /// the upper-cased code as the card. The location is taken before the prompt, so it records
        /// where the scan happened, not where the driver answered.
        /// </summary>
        public async void RegistroManual()
        {
            try
            {
                PeltaRo.CapaEntidad.Obj_MarcasAsociados obj_MA = new CapaEntidad.Obj_MarcasAsociados();

                obj_MA.b_SinRegistro = true;
                obj_MA.dt_FechaRegistro = DateTime.Now;

                try
                {
                    var local = await Geolocation.GetLastKnownLocationAsync();

                    if (local != null)
                    {
                        obj_MA.d_Latitud = (decimal)local.Latitude;
                        obj_MA.d_Longitud = (decimal)local.Longitude;
                    }
                    else
                    {
                        obj_MA.d_Latitud = 0;
                        obj_MA.d_Longitud = 0;
                    }

                }
                catch (Exception)
                {
                    obj_MA.d_Latitud = 0;
                    obj_MA.d_Longitud = 0;
                }
                obj_MA.iFk_Asociados = 0;
                obj_MA.iFk_Marcas = iPk_Marcas;
                obj_MA.iPk_MarcaAsociado = 0;

                string result = await DisplayPromptAsync("Obtener Pasajero", "No se encuentra ningun pasajero con el código: " + Txt_Barcode.Text + " ¿Desea Registrarlo Manual? ", "Aceptar", "Cancelar", "Nombre:");

                // DisplayPromptAsync returns null on Cancel, so nothing is inserted; Accept with
                // an empty box gives an empty string, which is still inserted.
                if (result != null)
                {
                    obj_MA.vc_NombreAsociado = result;
                    obj_MA.vc_CarnetAsociado = Txt_Barcode.Text.ToUpper();

                    PeltaRo.CapaDatos.Cls_Marcas cls_M = new CapaDatos.Cls_Marcas();

                    if (cls_M.IT_MarcasAsociadosIns(obj_MA) > 0)
                    {
                        // Only the code box is cleared here, not the name or date labels.
                        Txt_Barcode.Text = "";

                        await DisplayAlert("Registro Manual", "Pasajero Registrado Correctamente", "Aceptar");
                    }
                    else
                    {
                        await DisplayAlert("Registro Manual", "ERROR al Registrar el Pasajero", "Aceptar");
                    }

                }



            }
            catch (Exception)
            {
                await DisplayAlert("Error", "Error al Registrar", "OK");
            }

        }

        private void Dxbtn_Zoom_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Focuses at the point 800, 600 of the view instead of letting the camera choose.
                _scanView.AutoFocus(800, 600);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Dxbtn_AutoFocus_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scanView.AutoFocus();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
