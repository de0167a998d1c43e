/*
 * Runs the app's pages end to end through Telefono, which takes text commands such as tap, type,
 * pick, ok, cancel, gps, wait, go, scan and answer and returns the screen as text for the
 * assertions to search. Each test gets a new Telefono on the shared Servidor fixture and disposes
 * it afterwards. Rows are set up through the data classes, the work is done through the screens,
 * and the database is then checked directly. Tests that open trips, marks or locations close or
 * reset them at the end, so later tests in the collection start without them.
 */
using System;
using System.Linq;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using PeltaRo.Taxis;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace PeltaRo.Tests
{
    /// <summary>
    /// Each job of the app driven through its screens as a user does, on the Android stand-in.
    /// </summary>
    [Collection("App")]
    public class PantallasTests : IClassFixture<Servidor>, IDisposable
    {
        readonly Telefono telefono;

        public PantallasTests(Servidor servidor)
        {
            // Each test gets a fresh phone, which Dispose below releases once the test is over.
            telefono = new Telefono(servidor);
        }

        public void Dispose() => telefono.Dispose();

        /// <summary>
        /// A trip assigned to the driver of the vehicle that reports at the trip's start.
        /// </summary>
        static int ViajeAsignado(int iFk_Vehiculo, int iFk_Chofer, decimal latitud, decimal longitud)
        {
            var servicios = new Cls_TA_Servicios();
            // The vehicle reports as available first, so the trip inserted next, which starts at
            // that same point, is assigned to this driver. Each caller uses its own coordinates
            // for its vehicle.
            servicios.TA_VehiculosDisponibles(new Obj_TA_VehiculosDisponibles { iFk_Vehiculo = iFk_Vehiculo, iFk_ChoferActual = iFk_Chofer, d_Latitud = latitud, d_Longitud = longitud, iFk_Estado = 1 });
            return servicios.TA_ServiciosInsCliente(new Obj_TA_Servicios
            {
                vc_DireccionInicio = "Inicio " + iFk_Chofer, vc_DireccionFinal = "Final", d_LatitudInicio = latitud, d_LogitudInicio = longitud, d_LatitudFinal = latitud,
                d_LongitudFinal = longitud, dt_FechaHoraInicio = DateTime.Now, iFk_Pasajero = 30, i_Pasajeros = 1, vc_Solicitante = "Rosa Campos", i_CelularSolicitante = 80001111,
                vc_Observaciones = "", vc_Boleta = ""
            });
        }

        [Fact]
        public void SignInKeepsTheSessionUntilLogout()
        {
            Assert.Contains("==== Ingreso", telefono.Pantalla);
            // A wrong password shows the error alert, and dismissing it with ok leaves the user on
            // the sign-in page.
            Assert.Contains("!! Ingreso: Correo o contraseña incorrectos", telefono.Ingresar("pedro@prueba.test", "mala"));
            telefono.Hacer("ok");
            Assert.Contains("==== Ingreso", telefono.Pantalla);

            string principal = telefono.Ingresar("pedro@prueba.test", "clave1");
            Assert.Contains("==== Principal", principal);
            Assert.Contains("[Habilitar]", principal);

            // Reiniciar restarts the app. A signed-in session survives the restart, while after
            // Logout the restart lands on sign-in again.
            telefono.Reiniciar();
            Assert.Contains("==== Principal", telefono.Pantalla);
            Assert.Contains("==== Ingreso", telefono.Hacer("tap Logout"));
            telefono.Reiniciar();
            Assert.Contains("==== Ingreso", telefono.Pantalla);
        }

        [Fact]
        public void PassengerSeesNoDriverButtons()
        {
            // A passenger account gets the main page with Verificar but with neither Habilitar nor
            // the current-taxi line, and its session also survives a restart.
            string principal = telefono.Ingresar("rosa@prueba.test", "clave2");
            Assert.Contains("==== Principal", principal);
            Assert.Contains("[Verificar]", principal);
            Assert.DoesNotContain("[Habilitar]", principal);
            Assert.DoesNotContain("TAXI ACTUAL", principal);
            telefono.Reiniciar();
            Assert.Contains("==== Principal", telefono.Pantalla);
        }

        [Fact]
        public void MainPageChecksTheServerAndChangesTheTaxiState()
        {
            telefono.Ingresar("pedro@prueba.test", "clave1");
            Assert.Contains("!! Conexión al Servidor: Conectado al Sistema", telefono.Hacer("tap Verificar"));
            // Each alert is closed with ok before the next tap. Habilitar shows the vehicle's
            // plate as active, and Inactivar turns it inactive.
            Assert.Contains("TAXI ACTUAL #PRB-020 ACTIVO", telefono.Hacer("ok", "tap Habilitar"));
            Assert.Contains("TAXI ACTUAL INACTIVO", telefono.Hacer("ok", "tap Inactivar"));
        }

        [Fact]
        public void DisabledAppWithoutAFixGoesBackToSignIn()
        {
            // This account's app is not enabled, so sign-in shows the refusal and ok goes back to
            // sign-in.
            Assert.Contains("APP No esta Habilitada", telefono.Ingresar("noval@prueba.test", "clave4"));
            Assert.Contains("==== Ingreso", telefono.Hacer("ok"));
        }

        [Fact]
        public void ChangedVersionGoesBackToSignIn()
        {
            // A position is set and the reported app version is changed before sign-in. The
            // refusal still stores the new version in user 16's vc_DatosMovil.
            telefono.Hacer("gps 9.9 -84.1");
            VersionTracking.CurrentVersion = "2.1";
            Assert.Contains("APP No esta Habilitada", telefono.Ingresar("version@prueba.test", "clave8"));
            Assert.Contains("==== Ingreso", telefono.Hacer("ok"));
            Assert.Equal("2.1", new Cls_Catalogos().Sys_UsuariosSel(16).vc_DatosMovil);
        }

        [Fact]
        public void PositionReportStoresTheVehicleAndAnnouncesTheAssignedTrip()
        {
            int viaje = ViajeAsignado(20, 10, 6.5m, -80.5m);
            telefono.Ingresar("pedro@prueba.test", "clave1");
            // Habilitar enables the taxi, ok closes its alert, gps moves the phone and wait 11
            // lets time pass. By then vehicle 20's stored latitude is the reported 6.51, and a
            // notification announces the trip assigned above.
            string pantalla = telefono.Hacer("tap Habilitar", "ok", "gps 6.51 -80.5", "wait 11");

            var disponible = new Cls_TA_Servicios().TA_VehiculosDisponiblesSel(20);
            Assert.Equal(6.51m, disponible.d_Latitud);
            Assert.Contains("[notificación] Servicio de Movilidad Ejemplo, para el Taxi #PRB-020", pantalla);
            Assert.Contains("Lugar Inicio: Inicio 10", pantalla);
            // State 6 closes the trip so that later tests do not find it assigned or listed.
            new Cls_TA_Servicios().TA_ServiciosUpdEstadoAPP(viaje, 6);
        }

        [Fact]
        public void AvailableTripsAreAcceptedOrRejected()
        {
            int primero = ViajeAsignado(24, 14, 8.0m, -83.0m);
            int segundo = ViajeAsignado(24, 14, 8.0m, -83.0m);
            telefono.Ingresar("disp@prueba.test", "clave6");
            string lista = telefono.Hacer("go TA_ServicioDisponible");
            // Both trips assigned to driver 14 are listed.
            Assert.Contains("ID Servicio: | " + segundo, lista);
            Assert.Contains("ID Servicio: | " + primero, lista);

            // Aceptar with no row picked only shows the no-selection alert. Picking row 0 accepts
            // the second trip, as the state checks at the end show, and takes it off the list.
            Assert.Contains("!! Listado Servicios Activos: No Hay Servicios Asigandos", telefono.Hacer("tap Aceptar"));
            Assert.Contains("Servicio Aceptado Correctamente", telefono.Hacer("ok", "pick DXcv_ListadoServicios 0", "tap Aceptar"));
            Assert.DoesNotContain("ID Servicio: | " + segundo, telefono.Hacer("ok"));

            // Rechazar follows the same order: without a pick it alerts, and with one it asks for
            // confirmation. Cancel keeps the trip, so Cargar still lists it, and the two oks then
            // confirm the rejection and close the result alert.
            Assert.Contains("No Hay Servicios Asigandos", telefono.Hacer("tap Rechazar"));
            Assert.Contains("Desea Rechazar el Servicio Seleccionado", telefono.Hacer("ok", "pick DXcv_ListadoServicios 0", "tap Rechazar"));
            telefono.Hacer("cancel");
            Assert.Contains("ID Servicio: | " + primero, telefono.Hacer("tap Cargar"));
            telefono.Hacer("pick DXcv_ListadoServicios 0", "tap Rechazar", "ok", "ok");
            // With App.usuarioChofer cleared, reloading the list sends the user back to the main
            // page.
            App.usuarioChofer = null;
            Assert.Contains("==== Principal", telefono.Hacer("tap Cargar"));

            var servicios = new Cls_TA_Servicios();
            // The accepted trip ends in state 7 and the rejected one in state 6.
            Assert.Equal(7, servicios.TA_ServiciosSelID(segundo).iFk_EstadoServicio);
            Assert.Equal(6, servicios.TA_ServiciosSelID(primero).iFk_EstadoServicio);
        }

        [Fact]
        public void ActiveTripCountsTheDistanceAndIsFinishedWithItsAmount()
        {
            int viaje = ViajeAsignado(23, 13, 7.0m, -82.0m);
            // State 7, set before sign-in, makes this the driver's active trip.
            new Cls_TA_Servicios().TA_ServiciosUpdEstadoAPP(viaje, 7);
            telefono.Ingresar("activo@prueba.test", "clave5");
            // Starting with no GPS position is refused, and after a position at the trip's start
            // the trip is in progress.
            Assert.Contains("No se tiene la ubicación GPS", telefono.Hacer("go TA_ServicioActivo", "tap Btn_Iniciar"));
            Assert.Contains("Servicio: " + viaje + " EN CURSO", telefono.Hacer("ok", "gps 7.0 -82.0", "tap Btn_Iniciar"));

            // A move of 0.01 degree of latitude and a wait are followed by a restart, and the trip
            // is still in progress when its page is opened again.
            telefono.Hacer("gps 7.01 -82.0", "wait 11");
            telefono.Reiniciar();
            Assert.Contains("Servicio: " + viaje + " EN CURSO", telefono.Hacer("go TA_ServicioActivo"));
            string finalizado = telefono.Hacer("tap Btn_Finalizar");
            // Finishing shows a distance of 1.11 and an amount of 333. Checking the toll box and
            // typing 500 raises it to 833 (333 + 500), and that amount is stored with state 4 and
            // the same distance.
            Assert.Contains("Dxne_Distancia: Distancia: 1.11", finalizado);
            Assert.Contains("Dxne_Monto: Monto Total: 333", finalizado);
            Assert.Contains("Dxne_Monto: Monto Total: 833", telefono.Hacer("tap dxchk_Peajes", "type Dxne_Peaje 500"));
            Assert.Contains("Viaje Actualizado Correctamente", telefono.Hacer("tap FINALIZAR"));
            Assert.Contains("Sin Servicio Activo", telefono.Hacer("ok"));

            var terminado = new Cls_TA_Servicios().TA_ServiciosSelID(viaje);
            Assert.Equal(4, terminado.iFk_EstadoServicio);
            Assert.Equal(833, terminado.i_MontoTotal);
            Assert.Equal(1.11m, terminado.d_Distancia);
        }

        [Fact]
        public void PassengerRequestsATripForAnEmployee()
        {
            telefono.Ingresar("rosa@prueba.test", "clave2");
            // The arrival point is picked on the map, and ok confirms it into the arrival label.
            string solicitud = telefono.Hacer("go TA_SolicitarServicio", "tap btn_Llegada", "map map 9.95 -84.1");
            Assert.Contains("Punto Llegada: Latitud:9.95 Longitud:-84.1", solicitud);
            Assert.Contains("lb_Llegada: Llegada:9.95, -84.1", telefono.Hacer("ok"));

            string datos = telefono.Hacer("tap Solicitar");
            // The trip data page opens with the departure already filled in.
            Assert.Contains("lb_Partida: Partida: 9.93, -84.08", datos);
            // A non-numeric phone is refused before anything is stored. An unknown employee code
            // is reported, while a known one fills in the requester's name.
            Assert.Contains("Revise la cantidad de pasajeros y el celular", telefono.Hacer("type Txt_Celular abc", "tap Btn_Solicitar"));
            Assert.Contains("No se encontró el empleado X", telefono.Hacer("ok", "tap Btn_Empleado", "type Txt_Empleado X", "tap btn_Obtener"));
            Assert.Contains("Txt_Solicitante: \"Mario Brenes\"", telefono.Hacer("ok", "tap Btn_Empleado", "type Txt_Empleado U31", "tap btn_Obtener"));
            Assert.Contains("Solicitado Correctamente", telefono.Hacer("type Txt_Boleta B-9", "tap Btn_Solicitar"));
            Assert.Contains("==== Solicitud de Viaje", telefono.Hacer("ok"));

            // The stored request belongs to employee 31, with the map point as its final address
            // text and the typed ticket.
            var viaje = Assert.Single(new Cls_TA_Servicios().TA_ServiciosSelClienteHis(31));
            Assert.Equal("9.95, -84.1", viaje.vc_DireccionFinal);
            Assert.Equal("B-9", viaje.vc_Boleta);
            Assert.Equal(80002222, viaje.i_CelularSolicitante);
        }

        [Fact]
        public void DeclinedLocationDisablesTheRequestUntilItIsSaved()
        {
            telefono.Ingresar("mario@prueba.test", "clave3");
            // This account has no stored location, and declining the prompt leaves Solicitar
            // disabled. After a GPS position, Limpiar asks again, and ok saves the location and
            // enables the button.
            Assert.Contains("no cuenta con la ubicacion registrada", telefono.Hacer("go TA_SolicitarServicio"));
            Assert.Contains("[Solicitar] (disabled)", telefono.Hacer("cancel"));
            Assert.Contains("no cuenta con la ubicacion registrada", telefono.Hacer("gps 9.9 -84.1", "tap Limpiar"));
            Assert.DoesNotContain("(disabled)", telefono.Hacer("ok"));
            // Passenger 31's stored position goes back to 0, 0 so the saved location does not
            // carry into other tests.
            new Cls_TA_Servicios().TA_PasajerosUpdGPS(31, 0, 0);
        }

        [Fact]
        public void PunctualityRequestGivesATurn()
        {
            telefono.Ingresar("rosa@prueba.test", "clave2");
            // Tm_Hora takes the time, and Btn_Puntualidad opens the popup.
            string puntualidad = telefono.Hacer("go TA_SolicitarServicio", "tap Solicitar", "type Tm_Hora 06:30", "tap Btn_Puntualidad");
            Assert.Contains("(popup)", puntualidad);
            Assert.Contains("Solicitar Puntualidad", puntualidad);
            // SOLICITAR gives no turn without a GPS position. With one it shows turn 001 for the
            // requested 06:30 AM, and CANCELAR returns to the trip data.
            Assert.DoesNotContain("Número de Turno", telefono.Hacer("tap SOLICITAR"));
            string turno = telefono.Hacer("gps 9.93 -84.08", "tap SOLICITAR");
            Assert.Contains("Número de Turno | 001 | Hora Solicitada: | 06:30 AM", turno);
            Assert.Contains("==== Datos del Servicio", telefono.Hacer("tap CANCELAR"));
        }

        [Fact]
        public void HistoryListsTheUsersTrips()
        {
            int viaje = ViajeAsignado(20, 10, 5.0m, -79.0m);
            telefono.Ingresar("rosa@prueba.test", "clave2");
            // The trip assigned above is for passenger 30, so it appears in this passenger's
            // history, and state 6 then closes it.
            Assert.Contains("ID Servicio: | " + viaje, telefono.Hacer("go TA_Servicios"));
            new Cls_TA_Servicios().TA_ServiciosUpdEstadoAPP(viaje, 6);
        }

        [Fact]
        public void MessagesOfTheActiveTrip()
        {
            telefono.Ingresar("mario@prueba.test", "clave3");
            // With no active trip the chat page only alerts, and this user then logs out.
            Assert.Contains("No hay SERVICIOS ACTIVOS EN ESTE MOMENTO", telefono.Hacer("go TA_ChatSQL"));
            telefono.Hacer("ok", "tap Logout");

            int viaje = ViajeAsignado(23, 13, 7.5m, -82.5m);
            new Cls_TA_Servicios().TA_ServiciosUpdEstadoAPP(viaje, 7);
            telefono.Ingresar("activo@prueba.test", "clave5");
            // Driver 13, whose trip is in state 7, sends a message. It shows in the chat, exactly
            // one chat row is stored for the trip, and state 4 then finishes the trip.
            string chat = telefono.Hacer("go TA_ChatSQL", "type txt_Mensaje Llego en 5 minutos", "tap btn_Enviar");
            Assert.Contains("Llego en 5 minutos", chat);
            Assert.Single(new Cls_TA_Chats().TA_ChatsSel("ID Servicio", viaje));
            new Cls_TA_Servicios().TA_ServiciosUpdEstadoAPP(viaje, 4);
        }

        [Fact]
        public void UserDataChangesThePasswordAfterItsChecks()
        {
            telefono.Ingresar("mario@prueba.test", "clave3");
            telefono.Hacer("go DatosUsuario");
            // Three checks run in order: a wrong current password, a new password whose repeat
            // differs, and then a valid change that the database stores.
            Assert.Contains("La clave actual es incorrecta", telefono.Hacer("type dxtxt_ClaveActual otra", "tap dxbtn_CambiarClave"));
            Assert.Contains("La clave nueva diferente", telefono.Hacer("ok", "type dxtxt_ClaveActual clave3", "type dxtxt_ClaveNueva nueva", "type dxtxt_ClaveNUevaRep nuevo", "tap dxbtn_CambiarClave"));
            Assert.Contains("Clave cambiada correctamente", telefono.Hacer("ok", "type dxtxt_ClaveNUevaRep nueva", "tap dxbtn_CambiarClave"));
            telefono.Hacer("ok");
            Assert.Equal("nueva", new Cls_Catalogos().TA_PasajerosSel(31).vc_Password);

            // Changed meanwhile on another phone: the server refuses a current password that is no longer its own.
            new Cls_Catalogos().TA_PasajerosUpdPassword(31, "nueva", "clave3");
            // The phone offers the password it set as current, so the server's refusal is what
            // surfaces as the error, and the stored password stays the one set meanwhile.
            Assert.Contains("ERROR AL CAMBIAR LA CLAVE", telefono.Hacer("go DatosUsuario", "type dxtxt_ClaveActual nueva", "type dxtxt_ClaveNueva otra", "type dxtxt_ClaveNUevaRep otra", "tap dxbtn_CambiarClave"));
            Assert.Equal("clave3", new Cls_Catalogos().TA_PasajerosSel(31).vc_Password);
        }

        [Fact]
        public void RouteMarkIsStartedModifiedFinishedAndDeleted()
        {
            telefono.Ingresar("rutas@prueba.test", "clave7");
            // Picking the first entry of each combo fills in the new mark, and Inicializar inserts
            // it, shown as unfinished (False) in the list.
            string marca = telefono.Hacer("go M_ListaMarcas", "tap Dxbtn_Iniciar", "pick Dxcmb_GrupoRuta 0", "pick Dxcmb_LugarServicio 0", "pick Dxcmb_Ruta 0", "pick Dxcmb_Buses 0");
            Assert.Contains("*0. P01 - Planta - Entrada - 06:00", marca);
            Assert.Contains("Registro Ingresado Correctamente", telefono.Hacer("tap Inicializar"));
            Assert.Contains("| False | P01 - Planta - Entrada - 06:00", telefono.Hacer("ok"));

            // Modificar opens the picked mark with Actualizar. After the update, Finalizar asks
            // for confirmation, and the list then shows the mark finished (True).
            Assert.Contains("[Actualizar]", telefono.Hacer("pick Dxgv_MarcasLista 0", "tap Modificar"));
            Assert.Contains("Registro Actualizado Correctamente", telefono.Hacer("tap Actualizar"));
            Assert.Contains("Finalizar la Ruta Seleccionada? P01", telefono.Hacer("ok", "pick Dxgv_MarcasLista 0", "tap Finalizar"));
            Assert.Contains("Ruta Finalizada Correctamente", telefono.Hacer("ok"));
            Assert.Contains("| True | P01", telefono.Hacer("ok"));

            var marcas = new Cls_Marcas();
            // A stop added to driver 15's first mark makes the screen refuse to delete that mark.
            int iPk_Marcas = marcas.IT_MarcasSel(15)[0].iPk_Marcas;
            marcas.IT_MarcasParadaIns(new Obj_MarcasParadas { dt_FechaParada = DateTime.Now, d_Latitud = 9.9m, d_Longitud = -84.1m, iFk_Marcas = iPk_Marcas });
            Assert.Contains("NO se puede eliminar, tiene Paradas Registradas", telefono.Hacer("pick Dxgv_MarcasLista 0", "tap Eliminar", "ok"));
            // A second mark with no stops is inserted, and Cargar plus leaving and reopening the
            // list reload the list. Row 0 is then this new mark, and once it is deleted, reading
            // it back gives an object with key 0.
            int vacia = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 1, iFk_Chofer = 15, iFk_Bus = 1 });
            Assert.Contains("Ruta Eliminada Correctamente", telefono.Hacer("ok", "tap Cargar", "go M_HistorialMarcas", "go M_ListaMarcas", "pick Dxgv_MarcasLista 0", "tap Eliminar", "ok"));
            Assert.Equal(0, marcas.IT_MarcasSelID(vacia).iPk_Marcas);
        }

        [Fact]
        public void FinishedRouteMarkIsSavedFinishedOrReopened()
        {
            var marcas = new Cls_Marcas();
            var inicio = new DateTime(2026, 3, 2, 6, 5, 0);
            // The mark is inserted and finished before sign-in, so the driver's list holds a
            // finished mark.
            int marca = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = inicio, iFk_Ruta = 1, iFk_Chofer = 13, iFk_Bus = 1 });
            marcas.IT_MarcasFInalizar(marca);
            telefono.Ingresar("activo@prueba.test", "clave5");
            string modificar = telefono.Hacer("go M_ListaMarcas", "pick Dxgv_MarcasLista 0", "tap Modificar");
            // The edit page shows the driver and a checked Finalizada box. Updating keeps the mark
            // finished and leaves its start time as it was inserted.
            Assert.Contains("CHOFER=  Abel Mena", modificar);
            Assert.Contains("[x] Finalizada", modificar);
            Assert.Contains("Registro Actualizado Correctamente", telefono.Hacer("tap Actualizar"));
            Assert.Contains(marca + " | True | P01", telefono.Hacer("ok", "tap Cargar"));
            Assert.Equal(inicio, marcas.IT_MarcasSelID(marca).dt_FechaInicio);

            // Unchecking Finalizada and updating reopens the mark, and it is finished again at the
            // end so no open mark for driver 13 remains.
            Assert.Contains("Registro Actualizado Correctamente", telefono.Hacer("pick Dxgv_MarcasLista 0", "tap Modificar", "tap Dxchk_Finalizada", "tap Actualizar"));
            Assert.Contains(marca + " | False | P01", telefono.Hacer("ok", "tap Cargar"));
            marcas.IT_MarcasFInalizar(marca);
        }

        /// <summary>
        /// The signed-in driver on the page of the route in progress, which is open only with
        /// exactly one active mark.
        /// </summary>
        int RutaEnCurso()
        {
            telefono.Ingresar("pedro@prueba.test", "clave1");
            // With no active mark, M_Iniciar only alerts, and one mark inserted for driver 10 lets
            // the page open. The GPS position set here is the point where later stops are pinned.
            Assert.Contains("No Hay Rutas Activas", telefono.Hacer("gps 9.9 -84.1", "go M_Iniciar"));
            telefono.Hacer("ok");
            int marca = new Cls_Marcas().IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 1, iFk_Chofer = 10, iFk_Bus = 1 });
            Assert.Contains("==== Ruta en Curso", telefono.Hacer("go M_Iniciar"));
            return marca;
        }

        [Fact]
        public void RouteInProgressChecksPassengersInByTheirCard()
        {
            int marca = RutaEnCurso();
            // Indicar Parada and ok pin a stop at the current GPS position and store one stop for
            // the mark.
            Assert.Contains("pin Parada at 9.9, -84.1", telefono.Hacer("tap Indicar Parada", "ok"));
            Assert.Single(new Cls_Marcas().IT_MarcasParadaSel("Marcas", marca));

            // Opening the scanner leaves the torch off.
            Assert.DoesNotContain("torch on", telefono.Hacer("tap Btn_Pasajero"));
            // Scanning a known card plays a sound, shows the passenger and registers them, and a
            // repeat scan is refused as already registered.
            string registrado = telefono.Hacer("scan C-1");
            Assert.Contains("[sonido reproducido]", registrado);
            Assert.Contains("Nombre: Ester Ulate", registrado);
            Assert.Contains("Pasajero Registrado Correctamente", registrado);
            Assert.Contains("PASAJERO YA SE ENCUENTRA REGISTRADO", telefono.Hacer("ok", "scan C-1"));
            // An unknown card is reported, and answering the prompt with a name registers a
            // passenger under that card.
            Assert.Contains("No se encuentra ningun pasajero con el código: ZZ-9", telefono.Hacer("ok", "scan ZZ-9"));
            Assert.Contains("Pasajero Registrado Correctamente", telefono.Hacer("answer Lia Mora"));
            // A code typed into Txt_Barcode and read with Leer goes through the same lookup.
            // switchLampara turns the torch on while the camera keeps scanning.
            Assert.Contains("No se encuentra ningun pasajero con el codigoQQ", telefono.Hacer("ok", "type Txt_Barcode QQ", "tap Leer"));
            Assert.Contains("camera scanning, torch on", telefono.Hacer("ok", "tap switchLampara"));

            // back returns to the passenger list in registration order. Deleting row 1 after
            // confirming leaves one passenger stored for the mark.
            string pasajeros = telefono.Hacer("back");
            Assert.Contains("0. Ester Ulate | C-1", pasajeros);
            Assert.Contains("1. Lia Mora | ZZ-9", pasajeros);
            Assert.Contains("Desea Eliminar el Pasajero Seleccionado? Lia Mora", telefono.Hacer("pick Dxgv_Pasajeros 1", "tap Btn_Eliminar"));
            Assert.Contains("Pasajero Eliminado Correctamente", telefono.Hacer("ok"));
            Assert.Single(new Cls_Marcas().IT_MarcasAsociadosSel("Marcas", marca));
            new Cls_Marcas().IT_MarcasFInalizar(marca);
        }

        [Fact]
        public void ManualRegistrationNeedsNameAndCard()
        {
            int marca = RutaEnCurso();
            telefono.Hacer("tap Btn_PasajeroManual");
            // Registrar checks the name first and then the card, and the stored name is uppercased
            // and flagged b_SinRegistro.
            Assert.Contains("Digitar el Nombre Completo", telefono.Hacer("tap Dxbtn_Registrar"));
            Assert.Contains("Digitar el Carnet", telefono.Hacer("ok", "type Dxtxt_Nombre Ana Vargas", "tap Dxbtn_Registrar"));
            Assert.Contains("Pasajero Registrado Correctamente", telefono.Hacer("ok", "type Dxtxt_Carnet K-7", "tap Dxbtn_Registrar"));
            telefono.Hacer("ok");
            var pasajero = Assert.Single(new Cls_Marcas().IT_MarcasAsociadosSel("Marcas", marca));
            Assert.Equal("ANA VARGAS", pasajero.vc_NombreAsociado);
            Assert.True(pasajero.b_SinRegistro);
            new Cls_Marcas().IT_MarcasFInalizar(marca);
        }

        [Fact]
        public void HistoryShowsTheRoutesAndTheirPassengers()
        {
            var marcas = new Cls_Marcas();
            // A mark with one passenger for driver 14 is set up in the database before sign-in.
            int marca = marcas.IT_MarcasIns(new Obj_Marcas { dt_FechaInicio = DateTime.Now, iFk_Ruta = 1, iFk_Chofer = 14, iFk_Bus = 1 });
            marcas.IT_MarcasAsociadosIns(new Obj_MarcasAsociados { iFk_Marcas = marca, iFk_Asociados = 2, dt_FechaRegistro = DateTime.Now, vc_NombreAsociado = "Omar Vindas", vc_CarnetAsociado = "C-2" });
            telefono.Ingresar("disp@prueba.test", "clave6");
            // The history lists the mark as unfinished, and Pasajeros shows its passenger and
            // card.
            Assert.Contains("0. " + marca + " | False | P01", telefono.Hacer("go M_HistorialMarcas"));
            Assert.Contains("Omar Vindas | C-2", telefono.Hacer("pick Dxgv_MarcasLista 0", "tap Pasajeros"));
            marcas.IT_MarcasFInalizar(marca);
        }

        [Fact]
        public void BackgroundServiceStartsAndStopsTheAccelerometer()
        {
            telefono.Ingresar("rosa@prueba.test", "clave2");
            telefono.Hacer("go TA_Servicios");
            // The page's buttons are found by name and clicked through
            // IButtonController.SendClicked. Start begins accelerometer monitoring, and Stop ends
            // it.
            var pagina = Assert.IsType<TA_Servicios>(Shell.Current.CurrentPage);
            ((IButtonController)pagina.FindByName<Button>("btn_StartServicio")).SendClicked();
            Assert.True(Accelerometer.IsMonitoring);
            ((IButtonController)pagina.FindByName<Button>("btn_StopServicio")).SendClicked();
            Assert.False(Accelerometer.IsMonitoring);
        }

        [Fact]
        public void HubChatConnectsAndRelaysMessages()
        {
            telefono.Ingresar("rosa@prueba.test", "clave2");
            // Before any ServidorChat exists, Connect shows the no-address alert.
            Assert.Contains("No hay dirección del chat", telefono.Hacer("go TA_ChatCliente", "type Name Rosa", "tap Connect"));
            using (new ServidorChat())
            {
                // While the ServidorChat of the using block runs, connecting reports the id kept
                // in App.UserConectID. A sent message comes back to the list, and Close reports
                // the disconnect, with each step waiting 1 for the hub's answer.
                string conectado = telefono.Hacer("tap Connect", "wait 1");
                Assert.Contains("Rosa conectado, ID: " + App.UserConectID, conectado);
                Assert.Contains("Rosa | Hola a todos", telefono.Hacer("type Message Hola a todos", "tap Send", "wait 1"));
                Assert.Contains("Rosa desconectado", telefono.Hacer("tap Close", "wait 1"));
            }
        }
    }
}
