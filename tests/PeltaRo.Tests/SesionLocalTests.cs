using System;
using System.IO;
using PeltaRo;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Xamarin.Essentials;
using Xunit;

namespace PeltaRo.Tests
{
    /// <summary>
    /// Rules of the session and the trip that need no server: the server is pointed at a closed
    /// port, so every server call fails at once.
    /// </summary>
    [Collection("App")]
    public class SesionLocalTests : IDisposable
    {
        readonly string dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");

        public SesionLocalTests()
        {
            Environment.SetEnvironmentVariable("PELTARO_SQLSERVER", "127.0.0.1,1");
            App.BD = new Cls_TA_ParametrosSQLite(dbPath);
        }

        public void Dispose()
        {
            App.BD.Dispose();
            File.Delete(dbPath);
        }

        [Fact]
        public void ObtenerParametrosChoosesDriverOrPassengerFromTheRow()
        {
            App.BD.GuardarParametroInicial(new Obj_TA_ParametrosSQLite { b_Chofer = true, iFk_UsuarioChofer = 3, iFk_UsuarioCliente = 8 });
            App.usuarioCliente = new Obj_TA_Pasajeros();
            App.ObtenerParametros();
            Assert.NotNull(App.usuarioChofer);
            Assert.Null(App.usuarioCliente);

            App.BD.GuardarParametroInicial(new Obj_TA_ParametrosSQLite { iFk_UsuarioCliente = 8 });
            App.ObtenerParametros();
            Assert.NotNull(App.usuarioCliente);
            Assert.Null(App.usuarioChofer);

            App.BD.GuardarParametroInicial(new Obj_TA_ParametrosSQLite());
            App.ObtenerParametros();
            Assert.Null(App.usuarioCliente);
        }

        [Fact]
        public void TheTripCountsOnlyMovesPastATenthOfAKilometre()
        {
            App.BD.GuardarParametroInicial(new Obj_TA_ParametrosSQLite { b_Chofer = true, iFk_UsuarioChofer = 3 });
            App.objRutaActiva = new obj_ItemsRutaActiva { iPk_RutaActiva = 41, d_LatitudFinal = 9.93m, d_LongitudFinal = -84.08m, d_Distancia = 1.0 };

            // About 0.06 km north of the end point: the position is read, nothing is added.
            Geolocation.CurrentLocation = new Location(9.9305, -84.08);
            App.TimerViaje_Elapsed(null, null);
            Assert.Equal(1.0, App.objRutaActiva.d_Distancia);
            Assert.Equal(9.9305m, App.objRutaActiva.d_Latitudinicio);
            Assert.Equal(9.93m, App.objRutaActiva.d_LatitudFinal);

            // About 0.12 km from the stored end point: 0.12 is added and the end point moves.
            Geolocation.CurrentLocation = new Location(9.9311, -84.08);
            App.TimerViaje_Elapsed(null, null);
            Assert.Equal(1.12, App.objRutaActiva.d_Distancia, 6);
            Assert.Equal(9.9311m, App.objRutaActiva.d_LatitudFinal);

            var fila = Assert.Single(App.BD.ObtenerParametros());
            Assert.Equal(41, fila.iFk_ServicioActivo);
            Assert.Equal(1.12m, fila.d_Distancia);
            Assert.Equal(9.9311m, fila.d_LatitudFinal);
            Assert.Equal(-84.08m, fila.d_LongitudFinal);
        }
    }
}
