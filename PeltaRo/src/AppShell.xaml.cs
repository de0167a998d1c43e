/*
 * Sets up app navigation and sign-out. The constructor registers page routes by name, and a menu
 * handler clears the current users, resets stored parameters and returns to the login page.
 */
using PeltaRo.Marcas;
using System;
using PeltaRo.Taxis;
using Xamarin.Forms;
using PeltaRo.Views;
using PeltaRo.CapaEntidad;

namespace PeltaRo
{
    public partial class AppShell : Xamarin.Forms.Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // Registering a route lets Shell.GoToAsync reach a page type by this string even if
            // the page is not part of the shell's visual hierarchy.
            Routing.RegisterRoute("M_HistorialMarcas", typeof(M_HistorialMarcas));

            Routing.RegisterRoute("M_Iniciar", typeof(M_Iniciar));
            Routing.RegisterRoute("M_ListaMarcas", typeof(M_ListaMarcas));

            Routing.RegisterRoute("TA_Servicios", typeof(TA_Servicios));
            Routing.RegisterRoute("TA_ServicioDisponible", typeof(TA_ServicioDisponible));
            Routing.RegisterRoute("TA_SolicitarServicio", typeof(TA_SolicitarServicio));
            Routing.RegisterRoute("TA_ServicioActivo", typeof(TA_ServicioActivo));
            Routing.RegisterRoute("TA_ServicioFinalizado", typeof(TA_ServicioFinalizado));
            Routing.RegisterRoute("AboutPage", typeof(AboutPage));

            // nameof yields the class name, so these routes follow the same naming as the literal
            // strings above.
            Routing.RegisterRoute(nameof(DatosUsuario), typeof(DatosUsuario));
            Routing.RegisterRoute(nameof(TA_ChatCliente), typeof(TA_ChatCliente));

            Routing.RegisterRoute(nameof(TA_ChatSQL), typeof(TA_ChatSQL));


        }

        private async void OnMenuItemClicked(object sender, EventArgs e)
        {
            // Any exception here is swallowed, so the navigation below still runs.
            try
            {
                App.usuarioChofer = null;
                App.usuarioCliente = null;
                Obj_TA_ParametrosSQLite parametroSQLite = new Obj_TA_ParametrosSQLite();
                parametroSQLite.b_Chofer = false;
                parametroSQLite.iFk_UsuarioChofer = 0;
                parametroSQLite.iFk_UsuarioCliente = 0;
                App.BD.ActualizarParametroInicial(parametroSQLite);
            }
            catch (Exception) { }

            // The leading "//" makes this an absolute route, replacing the current navigation
            // stack.
            await Shell.Current.GoToAsync("//LoginPage");
        }
    }
}
