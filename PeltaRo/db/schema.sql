-- Schema of the central database, in SQLite SQL as the SQL Server stand-in runs it.
-- Declared types give the column types the app reads: INT, BIT, DECIMAL, DATETIME, FLOAT, NVARCHAR.
-- Stored procedures are in procedures/, one a file.

-- Service states: 1 assigned and announced to the driver, 2 requested (no taxi free), 3 cancelled,
-- 4 finished, 5 in progress, 6 rejected, 7 accepted.
CREATE TABLE IF NOT EXISTS Cat_EstadoServicios (
    iPk_EstadoServicios INTEGER PRIMARY KEY,
    vc_EstadoServicios NVARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS Sys_Usuarios (
    iPk_Usuario INTEGER PRIMARY KEY,
    iFk_TipoUsuario INT NOT NULL,
    vc_Usuario NVARCHAR(50) NOT NULL,
    vc_Password NVARCHAR(50) NOT NULL,
    vc_Nombre NVARCHAR(100) NOT NULL,
    vc_Apellidos NVARCHAR(100) NOT NULL,
    vc_Telefono NVARCHAR(20),
    vc_Email NVARCHAR(100) NOT NULL,
    b_Activo BIT NOT NULL DEFAULT 1,
    b_HabilitarApp BIT NOT NULL DEFAULT 0,
    vc_imei NVARCHAR(50),
    vc_DatosMovil NVARCHAR(50),
    vc_DispositvoID NVARCHAR(100),
    d_Latitud DECIMAL(18,6),
    d_Longitud DECIMAL(18,6)
);

CREATE VIEW IF NOT EXISTS Vw_Sys_Usuarios AS
SELECT iPk_Usuario, iFk_TipoUsuario, vc_Usuario, vc_Password, vc_Nombre, vc_Apellidos, vc_Telefono, vc_Email,
       b_Activo, b_HabilitarApp, vc_imei, vc_DatosMovil, vc_DispositvoID
FROM Sys_Usuarios;

-- Bus drivers of the route marks; each signs in with a user.
CREATE TABLE IF NOT EXISTS Cat_Choferes (
    iPk_Chofer INTEGER PRIMARY KEY,
    vc_Chofer NVARCHAR(100) NOT NULL,
    vc_Apellidos NVARCHAR(100) NOT NULL,
    vc_Identificacion NVARCHAR(30),
    vc_Email NVARCHAR(100),
    vc_Telefono NVARCHAR(20),
    b_Activo BIT NOT NULL DEFAULT 1,
    iFk_Usuario INT NOT NULL REFERENCES Sys_Usuarios (iPk_Usuario)
);

CREATE VIEW IF NOT EXISTS Vw_Cat_ChoferesUsuarios AS
SELECT c.iPk_Chofer, c.vc_Chofer, c.vc_Apellidos, c.vc_Identificacion, c.vc_Email, c.vc_Telefono, c.b_Activo,
       u.iPk_Usuario AS iPK_Usuarios, u.vc_Email AS vc_EmailUsuario, u.vc_Password, u.vc_Nombre AS vc_NombreUsuario,
       u.vc_Apellidos AS vc_ApellidosUsuario, u.b_Activo AS b_ActivoUsuario, u.iFk_TipoUsuario AS iFk_Roles
FROM Cat_Choferes c JOIN Sys_Usuarios u ON u.iPk_Usuario = c.iFk_Usuario;

CREATE TABLE IF NOT EXISTS TA_Empresas (
    iPk_Empresa INTEGER PRIMARY KEY,
    vc_NombreEmpresa NVARCHAR(100) NOT NULL,
    d_LatitudEmpresa DECIMAL(18,6),
    d_LongitudEmpresa DECIMAL(18,6)
);

CREATE TABLE IF NOT EXISTS TA_Tarifas (
    iPk_Tarifas INTEGER PRIMARY KEY,
    vc_NombreTarifa NVARCHAR(100) NOT NULL,
    d_PrecioInicial DECIMAL(18,2) NOT NULL,
    i_Inicial INT NOT NULL,
    d_TarifaRecorrido DECIMAL(18,2) NOT NULL,
    i_Recorrido INT NOT NULL,
    d_TarifaTiempo DECIMAL(18,2) NOT NULL,
    i_Tiempo INT NOT NULL,
    iFk_Empresa INT REFERENCES TA_Empresas (iPk_Empresa)
);

-- The app reads a vehicle by column position: 0 key, 7 plate, 8 driver (a user), 9 active.
CREATE TABLE IF NOT EXISTS TA_Vehiculos (
    iPk_Vehiculo INTEGER PRIMARY KEY,
    vc_Marca NVARCHAR(50),
    vc_Modelo NVARCHAR(50),
    i_Anio INT,
    vc_Color NVARCHAR(30),
    i_Capacidad INT,
    iFk_Empresa INT REFERENCES TA_Empresas (iPk_Empresa),
    vc_Placa NVARCHAR(20) NOT NULL,
    iFk_Chofer INT NOT NULL REFERENCES Sys_Usuarios (iPk_Usuario),
    b_Activo BIT NOT NULL DEFAULT 1
);

-- A vehicle is available while it has a row here; iFk_Estado 1 free, 2 on a service.
CREATE TABLE IF NOT EXISTS TA_VehiculosDisponibles (
    iPk_Disponibles INTEGER PRIMARY KEY,
    iFk_Vehiculo INT NOT NULL UNIQUE REFERENCES TA_Vehiculos (iPk_Vehiculo),
    iFk_ChoferActual INT NOT NULL,
    d_Latitud DECIMAL(18,6) NOT NULL,
    d_Longitud DECIMAL(18,6) NOT NULL,
    dt_Fecha DATETIME NOT NULL,
    iFk_Estado INT NOT NULL
);

CREATE VIEW IF NOT EXISTS Vw_Ta_VehiculosDisponibles AS
SELECT d.iPk_Disponibles, d.iFk_Vehiculo, d.iFk_ChoferActual, d.d_Latitud, d.d_Longitud, d.dt_Fecha, d.iFk_Estado, v.vc_Placa
FROM TA_VehiculosDisponibles d JOIN TA_Vehiculos v ON v.iPk_Vehiculo = d.iFk_Vehiculo;

CREATE TABLE IF NOT EXISTS TA_Pasajeros (
    iPK_Pasajeros INTEGER PRIMARY KEY,
    vc_Nombre NVARCHAR(100) NOT NULL,
    vc_Apellidos NVARCHAR(100) NOT NULL,
    vc_Telefono NVARCHAR(20),
    vc_Email NVARCHAR(100) NOT NULL,
    vc_Password NVARCHAR(50) NOT NULL,
    vc_NumEmpleado NVARCHAR(20),
    iFk_Empresa INT REFERENCES TA_Empresas (iPk_Empresa),
    d_Latitud DECIMAL(18,6) NOT NULL DEFAULT 0,
    d_Longitud DECIMAL(18,6) NOT NULL DEFAULT 0,
    b_AutorizadoViaje BIT NOT NULL DEFAULT 1,
    vc_DispositvoID NVARCHAR(100)
);

CREATE TABLE IF NOT EXISTS TA_Servicios (
    iPk_Servicio INTEGER PRIMARY KEY,
    vc_DireccionInicio NVARCHAR(300),
    vc_DireccionFinal NVARCHAR(300),
    d_LatitudInicio DECIMAL(18,6) NOT NULL DEFAULT 0,
    d_LogitudInicio DECIMAL(18,6) NOT NULL DEFAULT 0,
    d_LatitudFinal DECIMAL(18,6) NOT NULL DEFAULT 0,
    d_LongitudFinal DECIMAL(18,6) NOT NULL DEFAULT 0,
    dt_FechaHoraInicio DATETIME NOT NULL,
    dt_FechaHoraFinal DATETIME,
    d_Asigando BIT,
    iFk_Pasajero INT REFERENCES TA_Pasajeros (iPK_Pasajeros),
    iFk_Vehiculo INT REFERENCES TA_Vehiculos (iPk_Vehiculo),
    iFk_Chofer INT REFERENCES Sys_Usuarios (iPk_Usuario),
    iFk_Tarifa INT REFERENCES TA_Tarifas (iPk_Tarifas),
    i_Pasajeros INT NOT NULL DEFAULT 1,
    i_Discapacitado INT,
    i_Equipaje INT,
    iFk_EstadoServicio INT NOT NULL REFERENCES Cat_EstadoServicios (iPk_EstadoServicios),
    vc_Solicitante NVARCHAR(100),
    i_CelularSolicitante INT NOT NULL DEFAULT 0,
    vc_Observaciones NVARCHAR(500),
    vc_ObservacionTaxista NVARCHAR(500),
    vc_Boleta NVARCHAR(50),
    i_MontoTotal INT,
    d_Distancia DECIMAL(18,2),
    iTipoServicio INT NOT NULL DEFAULT 1,
    b_SolicitudPuntualidad BIT NOT NULL DEFAULT 0,
    dt_FechaInicio DATETIME,
    dt_FechaFin DATETIME,
    dt_HoraInicio DATETIME
);

CREATE VIEW IF NOT EXISTS Vw_Servicios AS
SELECT s.iPk_Servicio, s.iFk_Chofer AS iPk_Usuario, s.iFk_Chofer, s.vc_DireccionInicio, s.vc_DireccionFinal,
       s.d_LatitudInicio, s.d_LogitudInicio, s.d_LatitudFinal, s.d_LongitudFinal, s.dt_FechaHoraInicio, s.dt_FechaHoraFinal,
       s.d_Asigando, s.iFk_Pasajero, s.iFk_Vehiculo, s.iFk_Tarifa, s.i_Pasajeros, s.i_Discapacitado, s.i_Equipaje,
       s.iFk_EstadoServicio, s.vc_Solicitante, s.i_CelularSolicitante, s.vc_Observaciones, s.vc_Boleta, s.i_MontoTotal,
       s.d_Distancia, v.vc_Placa, p.vc_Nombre, p.vc_Apellidos, e.vc_EstadoServicios
FROM TA_Servicios s
LEFT JOIN TA_Vehiculos v ON v.iPk_Vehiculo = s.iFk_Vehiculo
LEFT JOIN TA_Pasajeros p ON p.iPK_Pasajeros = s.iFk_Pasajero
LEFT JOIN Cat_EstadoServicios e ON e.iPk_EstadoServicios = s.iFk_EstadoServicio;

-- The turns of a scheduled request; the turn number is given by usp_TA_ServiciosDetalleIns.
CREATE TABLE IF NOT EXISTS TA_ServiciosDetalle (
    iPk_ServicioDetalle INTEGER PRIMARY KEY,
    iFk_Servicio INT NOT NULL REFERENCES TA_Servicios (iPk_Servicio),
    iFk_Chofer INT NOT NULL DEFAULT 0,
    iFk_Vehiculo INT NOT NULL DEFAULT 0,
    vc_Turno NVARCHAR(20) NOT NULL,
    dt_FechaHoraSolicitada DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS TA_ServiciosPasajeros (
    iPk_ServicioPasajero INTEGER PRIMARY KEY,
    iFk_Servicio INT NOT NULL REFERENCES TA_Servicios (iPk_Servicio),
    iFk_Pasajeros INT NOT NULL REFERENCES TA_Pasajeros (iPK_Pasajeros),
    d_Latitud DECIMAL(18,6),
    d_Longitud DECIMAL(18,6),
    vc_Paradas NVARCHAR(300)
);

CREATE TABLE IF NOT EXISTS TA_Chats (
    iPk_Chat INTEGER PRIMARY KEY,
    vc_Mensaje NVARCHAR(1000) NOT NULL,
    dt_FechaHoraChat DATETIME NOT NULL,
    iFk_UsuarioOrigen INT NOT NULL,
    iFk_UsuarioFinal INT NOT NULL,
    iFk_Servicio INT NOT NULL REFERENCES TA_Servicios (iPk_Servicio),
    b_Cliente BIT NOT NULL,
    b_Chofer BIT NOT NULL
);

-- Bus routes: group, place of service, route, bus; associates carry a card with a code.
CREATE TABLE IF NOT EXISTS Cat_Empresas (
    iPk_Empresa INTEGER PRIMARY KEY,
    vc_Empresa NVARCHAR(100) NOT NULL,
    b_Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Cat_GrupoRutas (
    iPk_GrupoRutas INTEGER PRIMARY KEY,
    vc_GrupoRutas NVARCHAR(100) NOT NULL,
    b_Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Cat_LugarServico (
    iPk_LugarServicio INTEGER PRIMARY KEY,
    vc_LugarServicio NVARCHAR(100) NOT NULL,
    b_Activo BIT NOT NULL DEFAULT 1,
    iFk_GrupoRutas INT NOT NULL REFERENCES Cat_GrupoRutas (iPk_GrupoRutas)
);

CREATE TABLE IF NOT EXISTS Cat_Rutas (
    iPk_Ruta INTEGER PRIMARY KEY,
    iFk_LugarServicio INT NOT NULL REFERENCES Cat_LugarServico (iPk_LugarServicio),
    b_Activa BIT NOT NULL DEFAULT 1,
    vc_CodRuta NVARCHAR(20) NOT NULL,
    vc_Formato NVARCHAR(50) NOT NULL,
    dt_Hora DATETIME NOT NULL,
    i_Capacidad INT NOT NULL
);

CREATE VIEW IF NOT EXISTS Vw_Cat_Rutas AS
SELECT r.iPk_Ruta, r.iFk_LugarServicio, r.b_Activa, r.vc_CodRuta, r.vc_Formato, r.dt_Hora, r.i_Capacidad, l.vc_LugarServicio
FROM Cat_Rutas r JOIN Cat_LugarServico l ON l.iPk_LugarServicio = r.iFk_LugarServicio;

CREATE TABLE IF NOT EXISTS Cat_Buses (
    iPk_Buses INTEGER PRIMARY KEY,
    vc_Modelo NVARCHAR(50) NOT NULL,
    vc_Placa NVARCHAR(20) NOT NULL,
    i_Capacidad INT NOT NULL
);

CREATE TABLE IF NOT EXISTS IT_Asociados (
    iPk_Asociado INTEGER PRIMARY KEY,
    vc_Identificacion NVARCHAR(30),
    vc_Asociado NVARCHAR(150) NOT NULL,
    vc_Carnet NVARCHAR(30) NOT NULL UNIQUE,
    vc_Email NVARCHAR(100),
    vc_Telefono NVARCHAR(20),
    iFk_Empresa INT NOT NULL REFERENCES Cat_Empresas (iPk_Empresa),
    iFk_GrupoRutas INT REFERENCES Cat_GrupoRutas (iPk_GrupoRutas),
    b_Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS IT_Marcas (
    iPk_Marcas INTEGER PRIMARY KEY,
    dt_FechaInicio DATETIME NOT NULL,
    iFk_Ruta INT NOT NULL REFERENCES Cat_Rutas (iPk_Ruta),
    iFk_Chofer INT NOT NULL,
    iFk_Bus INT NOT NULL REFERENCES Cat_Buses (iPk_Buses),
    dt_FechaFinal DATETIME
);

CREATE VIEW IF NOT EXISTS vw_IT_Marcas AS
SELECT m.iPk_Marcas, m.dt_FechaInicio, m.iFk_Ruta, m.iFk_Chofer, m.iFk_Bus, m.dt_FechaFinal,
       r.vc_CodRuta, r.vc_Formato, r.dt_Hora, l.vc_LugarServicio, l.iPk_LugarServicio, g.vc_GrupoRutas, g.iPk_GrupoRutas
FROM IT_Marcas m
JOIN Cat_Rutas r ON r.iPk_Ruta = m.iFk_Ruta
JOIN Cat_LugarServico l ON l.iPk_LugarServicio = r.iFk_LugarServicio
JOIN Cat_GrupoRutas g ON g.iPk_GrupoRutas = l.iFk_GrupoRutas;

-- A mark keeps its stops and passengers: it can't be deleted while it has any.
CREATE TABLE IF NOT EXISTS IT_MarcasParadas (
    iPk_MarcaParada INTEGER PRIMARY KEY,
    dt_FechaParada DATETIME NOT NULL,
    d_Longitud DECIMAL(18,6) NOT NULL,
    d_Latitud DECIMAL(18,6) NOT NULL,
    iFk_Marcas INT NOT NULL REFERENCES IT_Marcas (iPk_Marcas)
);

CREATE TABLE IF NOT EXISTS IT_MarcasAsociados (
    iPk_MarcaAsociado INTEGER PRIMARY KEY,
    iFk_Marcas INT NOT NULL REFERENCES IT_Marcas (iPk_Marcas),
    iFk_Asociados INT,
    dt_FechaRegistro DATETIME NOT NULL,
    b_SinRegistro BIT NOT NULL,
    vc_NombreAsociado NVARCHAR(150),
    vc_CarnetAsociado NVARCHAR(30),
    d_Latitud DECIMAL(18,6),
    d_Longitud DECIMAL(18,6)
);
