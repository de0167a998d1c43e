/*
 * Shows the signed-in user's details and lets them change their password. Which user applies
 * depends on App.usuarioCliente: when it is null, every step uses App.usuarioChofer instead. The
 * constructor fills the labels once. The button handler checks the typed current password against
 * the one held in memory and checks that the new password matches its repeat. It then calls the
 * matching Cls_Catalogos update method and, on success, navigates to AboutPage.
 */
using PeltaRo.CapaDatos;
using System;
using System.ComponentModel.Design;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatosUsuario : ContentPage
    {
        public DatosUsuario()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the labels it fills exist only after that
            // call.
            CargarDatos();
        }


        private async void dxbtn_CambiarClave_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool resp = false;
               
                // Same branch choice as CargarDatos. If both user objects are null, the property
                // access throws and the catch block shows the generic error.
                if(App.usuarioCliente == null)
                {
                    

                    // The check is against the in-memory password, so a mismatch returns before
                    // any update call is made.
                    if (dxtxt_ClaveActual.Text != App.usuarioChofer.vc_Password)
                    {
                        await DisplayAlert("Error Cambio Clave de Acceso", "ERROR. La clave actual es incorrecta", "Aceptar");
                        return;
                    }

                    // Rejects a null or empty new password, or one that differs from the repeat
                    // field; for example, "abc" against "abd" stops here.
                    if (string.IsNullOrEmpty(dxtxt_ClaveNueva.Text) || dxtxt_ClaveNueva.Text != dxtxt_ClaveNUevaRep.Text)
                    {
                        await DisplayAlert("Error Cambio Clave de Acceso", "ERROR. La clave nueva diferente a la de repetir clave nueva", "Aceptar");
                        return;
                    }

                    Cls_Catalogos cat = new Cls_Catalogos();
                    // resp takes the boolean this call returns, and false leads to the error alert
                    // below.
                    resp = cat.Sys_UsuariosUpdPassword(App.usuarioChofer.iPk_Usuario, dxtxt_ClaveActual.Text, dxtxt_ClaveNueva.Text);
                }
                else
                {
                    if (dxtxt_ClaveActual.Text != App.usuarioCliente.vc_Password)
                    {
                        await DisplayAlert("Error Cambio Clave de Acceso", "ERROR. La clave actual es incorrecta", "Aceptar");
                        return;
                    }

                    if (string.IsNullOrEmpty(dxtxt_ClaveNueva.Text) || dxtxt_ClaveNueva.Text != dxtxt_ClaveNUevaRep.Text)
                    {
                        await DisplayAlert("Error Cambio Clave de Acceso", "ERROR. La clave nueva diferente a la de repetir clave nueva", "Aceptar");
                        return;
                    }

                    Cls_Catalogos cat = new Cls_Catalogos();
                    resp = cat.TA_PasajerosUpdPassword(App.usuarioCliente.iPK_Pasajeros, dxtxt_ClaveActual.Text, dxtxt_ClaveNueva.Text);
                }


                if (resp)
                {
                    await DisplayAlert("Cambio Clave de Acceso", "Clave cambiada correctamente", "Aceptar");
                    // The leading // makes this an absolute Shell route.
                    await Shell.Current.GoToAsync("//AboutPage");
                }
                else
                    await DisplayAlert("Cambio Clave de Acceso", "ERROR AL CAMBIAR LA CLAVE", "Aceptar");
            }
            catch (Exception ex)
            {
                // Any exception ends with the same message as a false result, so the two cases
                // cannot be told apart.
                await DisplayAlert("Cambio Clave de Acceso", "ERROR AL CAMBIAR LA CLAVE", "Aceptar");
            }

        }

        private void CargarDatos()
        {
            try
            {
                if(App.usuarioCliente == null)
                {
                    lb_UPI.Text = "Taxi Asociado: " + App.usuarioChofer.vc_Placa;
                    lb_NombreUsuario.Text = App.usuarioChofer.vc_Nombre + " " + App.usuarioChofer.vc_Apellidos;
                    lb_CorreoUsuario.Text = App.usuarioChofer.vc_Email;
                }
                else
                {
                    // Only this branch adds the "Nombre Completo" and "Correo Electrónico"
                    // prefixes to the name and email labels.
                    lb_UPI.Text = "Número de Empleado: " + App.usuarioCliente.vc_NumEmpleado;
                    lb_NombreUsuario.Text = "Nombre Completo: " + App.usuarioCliente.vc_Nombre + " " + App.usuarioCliente.vc_Apellidos;
                    lb_CorreoUsuario.Text = "Correo Electrónico: " + App.usuarioCliente.vc_Email;
                }
            }
            catch (Exception)
            {

               
            }
        }
    }


}
