/*
 * Signs in a driver or a passenger by email and password checked against the server records. On
 * success it records the device on the server, saves the session in the local parameters row,
 * reloads App's parameters and goes to the main page.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The email is looked up first among the drivers' users, then among the passengers; the
        /// session is kept in the local parameters row, with the device registered on the server.
        /// </summary>
        private async void Btn_Ingresar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_Catalogos cat = new Cls_Catalogos();
                // Empty boxes become empty strings, so the lookups and the password comparison get
                // no null.
                string strEmail = Txt_Email.Text ?? "";
                string strPassword = Txt_Password.Text ?? "";
                Obj_TA_ParametrosSQLite parametro = new Obj_TA_ParametrosSQLite();

                Obj_UsuarioChofer chofer = cat.Sys_UsuariosSel(strEmail);
                // The passenger table is searched only when no driver user has this email, so a
                // driver email with a wrong password fails even if a passenger shares it.
                Obj_TA_Pasajeros pasajero = chofer.iPk_Usuario > 0 ? null : cat.TA_PasajerosSel(strEmail);
                if (chofer.iPk_Usuario > 0 && chofer.vc_Password == strPassword)
                {
                    parametro.b_Chofer = true;
                    parametro.iFk_UsuarioChofer = chofer.iPk_Usuario;
                    // Login succeeds whatever this flag holds; it is only stored in b_Validacion.
                    parametro.b_Validacion = chofer.b_HabilitarApp;
                    // The device is identified by Environment.MachineName.
                    cat.Sys_UsuariosUpdDispositivo(chofer.iPk_Usuario, Environment.MachineName);
                }
                else if (pasajero != null && pasajero.iPK_Pasajeros > 0 && pasajero.vc_Password == strPassword)
                {
                    parametro.iFk_UsuarioCliente = pasajero.iPK_Pasajeros;
                    parametro.b_Validacion = pasajero.b_AutorizadoViaje;
                    cat.TA_PasajerosUpdDispositivo(pasajero.iPK_Pasajeros, Environment.MachineName);
                }
                else
                {
                    await DisplayAlert("Ingreso", "Correo o contraseña incorrectos", "Aceptar");
                    return;
                }

                // The row is saved before App.ObtenerParametros so that App reads the new session.
                App.BD.GuardarParametroInicial(parametro);
                App.ObtenerParametros();
                // The password box is cleared only after a successful sign-in.
                Txt_Password.Text = "";
                await Shell.Current.GoToAsync("//AboutPage");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }
    }
}
