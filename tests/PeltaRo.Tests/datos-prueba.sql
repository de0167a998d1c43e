-- The tests' own data: one driver with a vehicle and tariff, two passengers, one route with a bus
-- and two associates.
INSERT INTO Cat_EstadoServicios VALUES (1, 'Asignado'), (2, 'Solicitado'), (4, 'Finalizado'), (5, 'En Curso'), (6, 'Rechazado'), (7, 'Aceptado');
INSERT INTO Sys_Usuarios (iPk_Usuario, iFk_TipoUsuario, vc_Usuario, vc_Password, vc_Nombre, vc_Apellidos, vc_Email, b_HabilitarApp, vc_DatosMovil) VALUES
    (10, 2, 'chofer', 'clave1', 'Pedro', 'Arias', 'Pedro@Prueba.test', 1, '2.0');
INSERT INTO TA_Empresas VALUES (2, 'Empresa Prueba', 10.0, -84.0);
INSERT INTO TA_Tarifas VALUES (5, 'Tarifa', 500, 1, 300, 1, 50, 1, 2);
INSERT INTO TA_Vehiculos VALUES (20, 'Nissan', 'Sentra', 2020, 'Gris', 4, 2, 'PRB-020', 10, 1);
INSERT INTO TA_Pasajeros (iPK_Pasajeros, vc_Nombre, vc_Apellidos, vc_Telefono, vc_Email, vc_Password, vc_NumEmpleado, iFk_Empresa, d_Latitud, d_Longitud) VALUES
    (30, 'Rosa', 'Campos', '80001111', 'rosa@prueba.test', 'clave2', 'U30', 2, 9.93, -84.08),
    (31, 'Mario', 'Brenes', '80002222', 'mario@prueba.test', 'clave3', 'U31', 2, 0, 0);
INSERT INTO Cat_Empresas VALUES (1, 'Buses Prueba', 1);
INSERT INTO Cat_GrupoRutas VALUES (1, 'Grupo', 1);
INSERT INTO Cat_LugarServico VALUES (1, 'Planta', 1, 1);
INSERT INTO Cat_Rutas VALUES (1, 1, 1, 'P01', 'Entrada', '2026-01-01 06:00:00', 40);
INSERT INTO Cat_Buses VALUES (1, 'Bus', 'BUS-1', 40);
INSERT INTO IT_Asociados VALUES (1, '1', 'Ester Ulate', 'C-1', NULL, NULL, 1, 1, 1), (2, '2', 'Omar Vindas', 'C-2', NULL, NULL, 1, 1, 1);
-- Drivers of the screen tests: one whose app is not enabled, one for the active trip, one for the
-- available trips, one for the route marks, one whose device runs another version; each with a vehicle.
INSERT INTO Sys_Usuarios (iPk_Usuario, iFk_TipoUsuario, vc_Usuario, vc_Password, vc_Nombre, vc_Apellidos, vc_Email, b_HabilitarApp, vc_DatosMovil) VALUES
    (12, 2, 'noval', 'clave4', 'Nora', 'Leal', 'noval@prueba.test', 0, '2.0'),
    (13, 2, 'activo', 'clave5', 'Abel', 'Mena', 'activo@prueba.test', 1, '2.0'),
    (14, 2, 'disp', 'clave6', 'Dina', 'Soto', 'disp@prueba.test', 1, '2.0'),
    (15, 2, 'rutas', 'clave7', 'Raul', 'Vega', 'rutas@prueba.test', 1, '2.0'),
    (16, 2, 'version', 'clave8', 'Vera', 'Rojas', 'version@prueba.test', 1, '1.9');
INSERT INTO TA_Vehiculos VALUES (22, 'Kia', 'Rio', 2019, 'Azul', 4, 2, 'PRB-022', 12, 1), (23, 'Kia', 'Rio', 2019, 'Azul', 4, 2, 'PRB-023', 13, 1),
    (24, 'Kia', 'Rio', 2019, 'Azul', 4, 2, 'PRB-024', 14, 1), (25, 'Kia', 'Rio', 2019, 'Azul', 4, 2, 'PRB-025', 15, 1),
    (26, 'Kia', 'Rio', 2019, 'Azul', 4, 2, 'PRB-026', 16, 1);
