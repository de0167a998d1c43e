-- @vc_DireccionInicio varchar, @vc_DireccionFinal varchar, @d_LatitudInicio decimal, @d_LogitudInicio decimal, @d_LatitudFinal decimal, @d_LongitudFinal decimal, @dt_FechaHoraInicio datetime, @iFk_Pasajero int, @i_Pasajeros int, @vc_Solicitante varchar, @i_CelularSolicitante int, @vc_Observaciones varchar, @vc_Boleta varchar
-- The free vehicle (state 1) that last reported nearest to the start takes the trip, which is then
-- assigned (state 1) to its driver; with none free the trip waits as requested (state 2). The
-- tariff is that of the passenger's company. Answers the new key.
INSERT INTO TA_Servicios (vc_DireccionInicio, vc_DireccionFinal, d_LatitudInicio, d_LogitudInicio, d_LatitudFinal, d_LongitudFinal,
                          dt_FechaHoraInicio, iFk_Pasajero, i_Pasajeros, vc_Solicitante, i_CelularSolicitante, vc_Observaciones, vc_Boleta,
                          iFk_Vehiculo, iFk_Chofer, d_Asigando, iFk_EstadoServicio, iFk_Tarifa)
SELECT @vc_DireccionInicio, @vc_DireccionFinal, @d_LatitudInicio, @d_LogitudInicio, @d_LatitudFinal, @d_LongitudFinal,
       @dt_FechaHoraInicio, @iFk_Pasajero, @i_Pasajeros, @vc_Solicitante, @i_CelularSolicitante, @vc_Observaciones, @vc_Boleta,
       d.iFk_Vehiculo, d.iFk_ChoferActual, d.iFk_Vehiculo IS NOT NULL, CASE WHEN d.iFk_Vehiculo IS NULL THEN 2 ELSE 1 END,
       (SELECT t.iPk_Tarifas FROM TA_Tarifas t JOIN TA_Pasajeros p ON p.iFk_Empresa = t.iFk_Empresa WHERE p.iPK_Pasajeros = @iFk_Pasajero)
FROM (SELECT 1) LEFT JOIN (
    SELECT iFk_Vehiculo, iFk_ChoferActual FROM TA_VehiculosDisponibles WHERE iFk_Estado = 1
    ORDER BY (d_Latitud - @d_LatitudInicio) * (d_Latitud - @d_LatitudInicio) + (d_Longitud - @d_LogitudInicio) * (d_Longitud - @d_LogitudInicio)
    LIMIT 1) d ON 1;
SELECT last_insert_rowid() AS iPk_Servicio;
