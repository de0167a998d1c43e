-- @iFk_Servicio int, @iFk_Chofer int, @iFk_Vehiculo int
-- A turn of the request at its requested date and time; its number follows the turns already
-- given for that day.
INSERT INTO TA_ServiciosDetalle (iFk_Servicio, iFk_Chofer, iFk_Vehiculo, vc_Turno, dt_FechaHoraSolicitada)
SELECT s.iPk_Servicio, @iFk_Chofer, @iFk_Vehiculo,
       printf('%03d', 1 + (SELECT COUNT(*) FROM TA_ServiciosDetalle d WHERE date(d.dt_FechaHoraSolicitada) = date(s.dt_FechaHoraInicio))),
       s.dt_FechaHoraInicio
FROM TA_Servicios s WHERE s.iPk_Servicio = @iFk_Servicio;
