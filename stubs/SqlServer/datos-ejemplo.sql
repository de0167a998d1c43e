-- Sample data for the SQL Server stand-in (run at start with --data; rows that exist are kept).
-- Sign in as the driver chofer@peltaro.test / chofer123 or the passenger pasajera@peltaro.test / pasajera123.
INSERT OR IGNORE INTO Cat_EstadoServicios VALUES
    (1, 'Asignado'), (2, 'Solicitado'), (3, 'Cancelado'), (4, 'Finalizado'), (5, 'En Curso'), (6, 'Rechazado'), (7, 'Aceptado');

-- vc_DatosMovil is the app version the driver's device must run (the start's version).
INSERT OR IGNORE INTO Sys_Usuarios (iPk_Usuario, iFk_TipoUsuario, vc_Usuario, vc_Password, vc_Nombre, vc_Apellidos, vc_Telefono, vc_Email, b_Activo, b_HabilitarApp, vc_DatosMovil) VALUES
    (1, 2, 'jperez', 'chofer123', 'Juan', 'Pérez Soto', '88001122', 'chofer@peltaro.test', 1, 1, '1.0.0.0');
INSERT OR IGNORE INTO Cat_Choferes VALUES (1, 'Juan', 'Pérez Soto', '1-1111-1111', 'chofer@peltaro.test', '88001122', 1, 1);

INSERT OR IGNORE INTO TA_Empresas VALUES (1, 'Particular', 9.9325, -84.0796), (2, 'Movilidad Central', 9.9981, -84.1165);
INSERT OR IGNORE INTO TA_Tarifas VALUES (1, 'Tarifa Particular', 700, 1, 400, 1, 100, 1, 1), (2, 'Tarifa Empresa', 650, 1, 350, 1, 90, 1, 2);
INSERT OR IGNORE INTO TA_Vehiculos VALUES (1, 'Toyota', 'Corolla', 2018, 'Rojo', 4, 2, 'TSJ-1234', 1, 1);

INSERT OR IGNORE INTO TA_Pasajeros (iPK_Pasajeros, vc_Nombre, vc_Apellidos, vc_Telefono, vc_Email, vc_Password, vc_NumEmpleado, iFk_Empresa, d_Latitud, d_Longitud, b_AutorizadoViaje) VALUES
    (1, 'Ana', 'Mora Díaz', '88881234', 'pasajera@peltaro.test', 'pasajera123', 'E100', 2, 9.9281, -84.0907, 1),
    (2, 'Luis', 'Rojas Vargas', '87776655', 'luis@peltaro.test', 'luis123', 'E200', 2, 0, 0, 1);

-- One trip waiting for the driver's answer (state 1) and one finished (state 4).
INSERT OR IGNORE INTO TA_Servicios (iPk_Servicio, vc_DireccionInicio, vc_DireccionFinal, d_LatitudInicio, d_LogitudInicio, d_LatitudFinal, d_LongitudFinal,
    dt_FechaHoraInicio, dt_FechaHoraFinal, d_Asigando, iFk_Pasajero, iFk_Vehiculo, iFk_Chofer, iFk_Tarifa, i_Pasajeros, iFk_EstadoServicio,
    vc_Solicitante, i_CelularSolicitante, vc_Observaciones, vc_Boleta, i_MontoTotal, d_Distancia) VALUES
    (1, 'Avenida Central, San José', 'Parque Industrial, Heredia', 9.9281, -84.0907, 9.9981, -84.1165, '2026-12-14 07:30:00', NULL, 1, 1, 1, 1, 2, 1, 1,
     'Ana Mora Díaz', 88881234, 'Entrada principal', 'B-001', NULL, NULL),
    (2, 'Parque Industrial, Heredia', 'Avenida Central, San José', 9.9981, -84.1165, 9.9281, -84.0907, '2026-12-13 17:00:00', '2026-12-13 17:40:00', 1, 1, 1, 1, 2, 1, 4,
     'Ana Mora Díaz', 88881234, '', 'B-000', 4025, 11.5);

INSERT OR IGNORE INTO Cat_Empresas VALUES (1, 'Empresa de Buses Central', 1);
INSERT OR IGNORE INTO Cat_GrupoRutas VALUES (1, 'Grupo Norte', 1), (2, 'Grupo Sur', 1);
INSERT OR IGNORE INTO Cat_LugarServico VALUES (1, 'Planta Heredia', 1, 1), (2, 'Oficinas Centrales', 1, 1), (3, 'Planta Cartago', 1, 2);
INSERT OR IGNORE INTO Cat_Rutas VALUES
    (1, 1, 1, 'R01', 'Entrada', '2026-01-01 06:00:00', 40), (2, 1, 1, 'R02', 'Salida', '2026-01-01 17:00:00', 40),
    (3, 2, 1, 'R03', 'Entrada', '2026-01-01 07:30:00', 30), (4, 3, 1, 'R04', 'Entrada', '2026-01-01 06:30:00', 45);
INSERT OR IGNORE INTO Cat_Buses VALUES (1, 'Marcopolo', 'AB-1001', 45), (2, 'Hino', 'AB-1002', 30);
INSERT OR IGNORE INTO IT_Asociados VALUES
    (1, '2-2222-2222', 'Carlos Vega Mora', '1000001', 'carlos@peltaro.test', '88112233', 1, 1, 1),
    (2, '3-3333-3333', 'María Solís Ruiz', '1000002', 'maria@peltaro.test', '88223344', 1, 1, 1);
