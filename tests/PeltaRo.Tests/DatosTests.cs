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
            servidor.Usar();
            catalogos = new Cls_Catalogos();
            servicios = new Cls_TA_Servicios();
            marcas = new Cls_Marcas();
        }

        [Fact]
        public void SignInLooksUpDriverAndPassengerByEmail()
        {
            Obj_UsuarioChofer chofer = catalogos.Sys_UsuariosSel("pedro@prueba.test");
            Assert.Equal(10, chofer.iPk_Usuario);
            Assert.Equal("clave1", chofer.vc_Password);
            Assert.True(chofer.b_HabilitarApp);
            Assert.Equal("2.0", catalogos.Sys_UsuariosSel(10).vc_DatosMovil);

            Obj_TA_Vehiculos vehiculo = catalogos.TA_VehiculoChoferSel(10);
            Assert.Equal(20, vehiculo.iPk_Vehiculo);
            Assert.Equal("PRB-020", vehiculo.vc_Placa);
            Assert.True(vehiculo.b_Activo);

            Obj_TA_Pasajeros pasajero = catalogos.TA_PasajerosSel("rosa@prueba.test");
            Assert.Equal(30, pasajero.iPK_Pasajeros);
            Assert.Equal(9.93m, pasajero.d_Latitud);
            Assert.Equal(0, catalogos.TA_PasajerosSel("ROSA@prueba.test").iPK_Pasajeros);
            Assert.Equal(0, catalogos.Sys_UsuariosSel("nadie@prueba.test").iPk_Usuario);
            Assert.Equal("Mario", catalogos.TA_PasajerosSelDORVETRA("U31").vc_Nombre);
        }

        [Fact]
        public void PasswordChangeIsStored()
        {
            Assert.True(catalogos.Sys_UsuariosUpdPassword(10, "nueva1"));
            Assert.True(catalogos.TA_PasajerosUpdPassword(31, "nueva3"));
            Assert.Equal("nueva1", catalogos.Sys_UsuariosSel(10).vc_Password);
            Assert.Equal("nueva3", catalogos.TA_PasajerosSel(31).vc_Password);
            catalogos.Sys_UsuariosUpdPassword(10, "clave1");
        }

        [Fact]
        public void PositionReportKeepsTheVehicleAvailableUntilItIsDisabled()
        {
            var reporte = new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, d_Latitud = 9.95m, d_Longitud = -84.1m, iFk_Estado = 1 };
            int clave = servicios.TA_VehiculosDisponibles(reporte);
            Assert.True(clave > 0);
            Assert.True(catalogos.TA_VehiculoDisponibleSel(20));

            reporte.d_Latitud = 9.96m;
            Assert.Equal(clave, servicios.TA_VehiculosDisponibles(reporte));
            Assert.Equal(9.96m, servicios.TA_VehiculosDisponiblesSel(20).d_Latitud);

            reporte.iFk_Estado = 3;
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
            int sinTaxi = servicios.TA_ServiciosInsCliente(Viaje());
            Assert.True(sinTaxi > 0);
            Assert.Equal(2, servicios.TA_ServiciosSelID(sinTaxi).iFk_EstadoServicio);

            servicios.TA_VehiculosDisponibles(new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, d_Latitud = 9.94m, d_Longitud = -84.08m, iFk_Estado = 1 });
            int id = servicios.TA_ServiciosInsCliente(Viaje());
            var asignado = Assert.Single(servicios.TA_ServiciosSelEstado(10, 1), s => s.iPk_Servicio == id);
            Assert.Equal("PRB-020", asignado.vc_Placa);
            Assert.Equal(new DateTime(2026, 12, 14, 8, 15, 0), asignado.dt_FechaHoraInicio);
            Assert.Equal(80001111, asignado.i_CelularSolicitante);
            Assert.Equal(10, asignado.iPk_Usuario);

            Assert.True(servicios.TA_ServiciosUpdEstadoAPP(id, 7));
            Assert.DoesNotContain(servicios.TA_ServiciosSelEstado(10, 1), s => s.iPk_Servicio == id);
            Assert.Contains(servicios.TA_ServiciosSelChatCliente(30), s => s.iPk_Servicio == id);

            Assert.True(servicios.TA_ServiciosUpdMontosAPP(id, 3450, 11.5m, new DateTime(2026, 12, 14, 9, 0, 0)));
            var terminado = servicios.TA_ServiciosSelChoferHis(10).Single(s => s.iPk_Servicio == id);
            Assert.Equal(4, terminado.iFk_EstadoServicio);
            Assert.Equal(3450, terminado.i_MontoTotal);
            Assert.Equal(11.5m, terminado.d_Distancia);
            Assert.Equal("Finalizado", terminado.vc_EstadoServicios);
            servicios.TA_VehiculosDisponibles(new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = 20, iFk_ChoferActual = 10, iFk_Estado = 3 });
        }

        [Fact]
        public void ScheduledRequestKeepsItsTurns()
        {
            var solicitud = Viaje();
            solicitud.iTipoServicio = 2;
            solicitud.dt_FechaInicio = solicitud.dt_FechaFin = new DateTime(2026, 12, 20);
            solicitud.dt_HoraInicio = new DateTime(2000, 1, 1, 6, 45, 0);
            solicitud.TA_ServiciosDetalle.NewRow();
            servicios.TA_ServiciosIns(ref solicitud);
            Assert.True(solicitud.iPk_Servicio > 0);

            var leido = servicios.TA_ServiciosSelID(solicitud.iPk_Servicio);
            var turno = Assert.Single(leido.TA_ServiciosDetalle);
            Assert.Equal("001", turno.vc_Turno);
            Assert.Equal(new DateTime(2026, 12, 20, 6, 45, 0), turno.dt_FechaHoraSolicitada);
        }

        [Fact]
        public void ChatOfAServiceListsItsMessages()
        {
            int id = servicios.TA_ServiciosInsCliente(Viaje());
            var chats = new Cls_TA_Chats();
            Assert.True(chats.EnviarMensaje(new Obj_TA_Chats { vc_Mensaje = "Voy en camino", iFk_UsuarioOrigen = 10, iFk_UsuarioFinal = 30, iFk_Servicio = id, b_Chofer = true }));
            Assert.True(chats.EnviarMensaje(new Obj_TA_Chats { vc_Mensaje = "Gracias", iFk_UsuarioOrigen = 30, iFk_UsuarioFinal = 10, iFk_Servicio = id, b_Cliente = true }));

            var mensajes = chats.TA_ChatsSel("ID Servicio", id);
            Assert.Equal(new[] { "Voy en camino", "Gracias" }, mensajes.Select(m => m.vc_Mensaje));
            Assert.True(mensajes[0].b_Chofer);
            Assert.Equal("Rosa Campos", mensajes[1].vc_Cliente);
            Assert.Empty(chats.TA_ChatsSel("Otro", id));
        }

        [Fact]
        public void RouteMarkLivesFromStartToDelete()
        {
            int id = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = new DateTime(2026, 12, 14, 6, 0, 0), iFk_Ruta = 1, iFk_Chofer = 10, iFk_Bus = 1 });
            Assert.True(id > 0);
            var activa = Assert.Single(marcas.IT_MarcasSelActiva(10));
            Assert.Equal("P01 - Planta - Entrada - 06:00", activa.vc_ComboRuta);

            Assert.True(marcas.IT_MarcasUpd(new Obj_Marcas { iPk_Marcas = id, dt_FechaInicio = new DateTime(2026, 12, 14, 6, 5, 0), iFk_Ruta = 1, iFk_Chofer = 10, iFk_Bus = 1, dt_FechaFinal = DateTime.Now }));
            Assert.Equal(new DateTime(2026, 12, 14, 6, 5, 0), marcas.IT_MarcasSelID(id).dt_FechaInicio);
            Assert.False(marcas.IT_MarcasSelID(id).b_Cierre);

            Assert.True(marcas.IT_MarcasParadaIns(new Obj_MarcasParadas { dt_FechaParada = DateTime.Now, d_Latitud = 9.9m, d_Longitud = -84.1m, iFk_Marcas = id }) > 0);
            Assert.Single(marcas.IT_MarcasParadaSel("Marcas", id));
            Assert.False(marcas.IT_MarcasDel(id));

            Assert.True(marcas.IT_MarcasFInalizar(id));
            Assert.Empty(marcas.IT_MarcasSelActiva(10));
            Assert.True(marcas.IT_MarcasSelID(id).b_Cierre);

            int vacia = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 1, iFk_Chofer = 10, iFk_Bus = 1 });
            Assert.True(marcas.IT_MarcasDel(vacia));
            Assert.Equal(0, marcas.IT_MarcasSelID(vacia).iPk_Marcas);
        }

        [Fact]
        public void AssociateCheckInIsFoundByCardAndOnlyOnce()
        {
            var asociado = Assert.Single(catalogos.IT_AsociadosSelCarnet("C-2"));
            Assert.Equal("Omar Vindas", asociado.vc_Asociado);
            Assert.Empty(catalogos.IT_AsociadosSelCarnet("C-9"));

            int marca = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 1, iFk_Chofer = 11, iFk_Bus = 1 });
            Assert.Empty(marcas.IT_MarcasAsociadosSelVal(marca, asociado.iPk_Asociado));
            int registro = marcas.IT_MarcasAsociadosIns(new Obj_MarcasAsociados { iFk_Marcas = marca, iFk_Asociados = asociado.iPk_Asociado, dt_FechaRegistro = DateTime.Now, vc_NombreAsociado = "", vc_CarnetAsociado = "C-2" });
            Assert.True(registro > 0);
            Assert.Single(marcas.IT_MarcasAsociadosSelVal(marca, asociado.iPk_Asociado));
            marcas.IT_MarcasAsociadosIns(new Obj_MarcasAsociados { iFk_Marcas = marca, dt_FechaRegistro = DateTime.Now, b_SinRegistro = true, vc_NombreAsociado = "Sin Carnet", vc_CarnetAsociado = "X-7" });

            var pasajeros = marcas.IT_MarcasAsociadosSel("Marcas", marca);
            Assert.Equal(new[] { "Omar Vindas", "Sin Carnet" }, pasajeros.Select(p => p.vc_Pasajero));
            Assert.False(marcas.IT_MarcasDel(marca));
            Assert.True(marcas.IT_MarcasAsociadosDel(pasajeros[1].iPk_MarcaAsociado));
            Assert.Single(marcas.IT_MarcasAsociadosSel("Marcas", marca));
        }

        [Fact]
        public void FailedCallsAnswerZeroFalseOrEmpty()
        {
            var sinPasajero = Viaje();
            sinPasajero.iFk_Pasajero = 999;
            Assert.Equal(0, servicios.TA_ServiciosInsCliente(sinPasajero));
            Assert.Equal(0, marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 99, iFk_Chofer = 10, iFk_Bus = 1 }));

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
                servidor.Usar();
            }
        }
    }
}
