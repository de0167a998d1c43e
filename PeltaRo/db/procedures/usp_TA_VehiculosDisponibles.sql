-- @iFk_Vehiculo int, @iFk_ChoferActual int, @d_Latitud decimal, @d_Longitud decimal, @iFk_Estado int
-- States 1 (free) and 2 (on a service) keep the vehicle's row with its driver and position;
-- state 3 (disabled) takes the vehicle out of the available ones. Answers the row's key, 0 for none.
DELETE FROM TA_VehiculosDisponibles WHERE iFk_Vehiculo = @iFk_Vehiculo AND @iFk_Estado = 3;
INSERT INTO TA_VehiculosDisponibles (iFk_Vehiculo, iFk_ChoferActual, d_Latitud, d_Longitud, dt_Fecha, iFk_Estado)
SELECT @iFk_Vehiculo, @iFk_ChoferActual, @d_Latitud, @d_Longitud, datetime('now', 'localtime'), @iFk_Estado WHERE @iFk_Estado <> 3
ON CONFLICT (iFk_Vehiculo) DO UPDATE SET iFk_ChoferActual = excluded.iFk_ChoferActual, d_Latitud = excluded.d_Latitud,
    d_Longitud = excluded.d_Longitud, dt_Fecha = excluded.dt_Fecha, iFk_Estado = excluded.iFk_Estado;
SELECT COALESCE((SELECT iPk_Disponibles FROM TA_VehiculosDisponibles WHERE iFk_Vehiculo = @iFk_Vehiculo), 0) AS iPk_Disponibles;
