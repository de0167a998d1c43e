using System;
using System.IO;
using PeltaRo.Droid;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace PeltaRo.Tests
{
    /// <summary>
    /// The app as a phone runs it: the Android stand-in starts MainActivity, with its own personal
    /// folder, against the tests' SQL Server stand-in; the test types the user's commands.
    /// </summary>
    public sealed class Telefono : IDisposable
    {
        readonly string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        ConsoleHost host;

        public Telefono(Servidor servidor)
        {
            servidor.Usar();
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            VersionTracking.CurrentVersion = "2.0";
            Geolocation.CurrentLocation = null;
            Encender();
        }

        public string Pantalla { get; private set; }

        public string Hacer(params string[] comandos)
        {
            foreach (string comando in comandos)
                Pantalla = host.Execute(comando);
            return Pantalla;
        }

        public string Ingresar(string email, string clave) => Hacer("type Txt_Email " + email, "type Txt_Password " + clave, "tap Ingresar");

        /// <summary>
        /// The app is closed and started again, as a new process would start it.
        /// </summary>
        public void Reiniciar()
        {
            host.Dispose();
            Encender();
        }

        void Encender()
        {
            App.timerViaje.Stop();
            App.usuarioChofer = null;
            App.usuarioCliente = null;
            App.vehiculoChofer = null;
            App.ultimoServicio = null;
            App.objRutaActiva = null;
            App.bHabilitarTaxi = App.bServicioTaxi = false;
            PopupNavigation.Instance.PopAllAsync();
            host = ConsoleHost.Start(new MainActivity());
            Pantalla = host.Show();
        }

        public void Dispose()
        {
            host.Dispose();
            App.timerViaje.Stop();
            App.BD?.Close();
            Directory.Delete(home, true);
        }
    }
}
