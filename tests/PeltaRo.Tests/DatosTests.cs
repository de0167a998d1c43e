/*
 * Calls the data classes Cls_Catalogos, Cls_TA_Servicios and Cls_Marcas directly against the
 * Servidor fixture's database and checks both stored values and return codes. The constructor
 * calls servidor.Usar before it creates the data objects. Failures come back as values: inserts
 * give 0, updates false, lists empty and one catalog string empty. Tests that make vehicle 20
 * available report it again with state 3 before they end, because the "App" collection shares the
 * database with the screen tests and xUnit does not run that collection's tests in parallel.
 */
using System;
using System.Linq;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Xunit;

namespace PeltaRo.Tests
{
    /// <summary>
    /// The app's data classes as the pages call them, against the SQL Server stand-in.
    /// </summary>
    [Collection("App")]
    public class DatosTests : IClassFixture<Servidor>
    {
        readonly Cls_Catalogos catalogos;
        readonly Cls_TA_Servicios servicios;
        readonly Cls_Marcas marcas;
        readonly Servidor servidor;

        public DatosTests(Servidor servidor)
        {
            this.servidor = servidor;
            // Usar runs before any data object is created, the same call the finally block below
            // repeats.
            servidor.Usar();
            catalogos = new Cls_Catalogos();
            servicios = new Cls_TA_Servicios();
            marcas = new Cls_Marcas();
        }

        [Fact]
        public void PositionReportKeepsTheVehicleAvailableUntilItIsDisabled()
        {
            var reporte = new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, d_Latitud = 9.95m, d_Longitud = -84.1m, iFk_Estado = 1 };
            // State 1 makes vehicle 20 available and returns a positive key for its availability
            // row.
            int clave = servicios.TA_VehiculosDisponibles(reporte);
            Assert.True(clave > 0);
            Assert.True(catalogos.TA_VehiculoDisponibleSel(20));

            reporte.d_Latitud = 9.96m;
            // A second report for the same vehicle updates that row, so the same key comes back
            // and the new latitude is stored.
            Assert.Equal(clave, servicios.TA_VehiculosDisponibles(reporte));
            Assert.Equal(9.96m, servicios.TA_VehiculosDisponiblesSel(20).d_Latitud);

            reporte.iFk_Estado = 3;
            // State 3 returns 0 and takes the vehicle out of the available set.
            Assert.Equal(0, servicios.TA_VehiculosDisponibles(reporte));
            Assert.False(catalogos.TA_VehiculoDisponibleSel(20));
        }

        Obj_TA_Servicios Viaje() => new Obj_TA_Servicios
        {
            vc_DireccionInicio = "A", vc_DireccionFinal = "B", d_LatitudInicio = 9.93m, d_LogitudInicio = -84.08m, d_LatitudFinal = 9.99m, d_LongitudFinal = -84.11m,
            dt_FechaHoraInicio = new DateTime(2026, 12, 14, 8, 15, 0), iFk_Pasajero = 30, i_Pasajeros = 2, vc_Solicitante = "Rosa Campos", i_CelularSolicitante = 80001111,
            vc_Observaciones = "", vc_Boleta = "X-1"
        };

        [Fact]
        public void TripRequestGoesToTheFreeVehicleAndThroughItsStates()
        {
            // With no vehicle reported available, the request is stored but stays in state 2
            // rather than being assigned.
            int sinTaxi = servicios.TA_ServiciosInsCliente(Viaje());
            Assert.True(sinTaxi > 0);
            Assert.Equal(2, servicios.TA_ServiciosSelID(sinTaxi).iFk_EstadoServicio);

            servicios.TA_VehiculosDisponibles(new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, d_Latitud = 9.94m, d_Longitud = -84.08m, iFk_Estado = 1 });
            int id = servicios.TA_ServiciosInsCliente(Viaje());
            // Once vehicle 20 reports with driver 10 near the start point, the next request shows
            // up in driver 10's state-1 list. It carries that vehicle's plate and the request's
            // own start time and phone.
            var asignado = Assert.Single(servicios.TA_ServiciosSelEstado(10, 1), s => s.iPk_Servicio == id);
            Assert.Equal("PRB-020", asignado.vc_Placa);
            Assert.Equal(new DateTime(2026, 12, 14, 8, 15, 0), asignado.dt_FechaHoraInicio);
            Assert.Equal(80001111, asignado.i_CelularSolicitante);
            Assert.Equal(10, asignado.iPk_Usuario);

            // Moving the trip to state 7 removes it from the state-1 list and lists it among
            // passenger 30's chat trips.
            Assert.True(servicios.TA_ServiciosUpdEstadoAPP(id, 7));
            Assert.DoesNotContain(servicios.TA_ServiciosSelEstado(10, 1), s => s.iPk_Servicio == id);
            Assert.Contains(servicios.TA_ServiciosSelChatCliente(30), s => s.iPk_Servicio == id);

            // Storing the amount, distance and end time finishes the trip, so the driver's history
            // shows it in state 4 with the text Finalizado.
            Assert.True(servicios.TA_ServiciosUpdMontosAPP(id, 3450, 11.5m, new DateTime(2026, 12, 14, 9, 0, 0)));
            var terminado = servicios.TA_ServiciosSelChoferHis(10).Single(s => s.iPk_Servicio == id);
            Assert.Equal(4, terminado.iFk_EstadoServicio);
            Assert.Equal(3450, terminado.i_MontoTotal);
            Assert.Equal(11.5m, terminado.d_Distancia);
            Assert.Equal("Finalizado", terminado.vc_EstadoServicios);
            // Vehicle 20 goes back to state 3 so that later tests do not find it available.
            servicios.TA_VehiculosDisponibles(new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, iFk_Estado = 3 });
        }

        [Fact]
        public void FailedCallsAnswerZeroFalseOrEmpty()
        {
            var sinPasajero = Viaje();
            sinPasajero.iFk_Pasajero = 999;
            // An insert with passenger 999 and a mark with route 99 each answer 0 instead of
            // throwing.
            Assert.Equal(0, servicios.TA_ServiciosInsCliente(sinPasajero));
            Assert.Equal(0, marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 99, iFk_Chofer = 10, iFk_Bus = 1 }));

            // Data objects built inside the try, after this variable changes, have to report
            // failure as 0, false, an empty list and an empty string rather than throw.
            Environment.SetEnvironmentVariable("PELTARO_SQLSERVER", "127.0.0.1,1");
            try
            {
                var sinServidor = new Cls_TA_Servicios();
                Assert.Equal(0, sinServidor.TA_ServiciosInsCliente(Viaje()));
                Assert.False(sinServidor.TA_ServiciosUpdEstadoAPP(1, 7));
                Assert.Empty(sinServidor.TA_ServiciosSelEstado(10, 1));
                Assert.Equal("", new Cls_Catalogos().Cat_EstadoServiciosSel());
            }
            finally
            {
                // Usar runs in finally so the fixture's setting is back before any later test,
                // even when an assertion above fails.
                servidor.Usar();
            }
        }
    }
}
