-- @iPk_Servicio int, @i_MontoTotal int, @d_Distancia decimal, @dt_FechaFinal datetime
-- The amounts close the trip: it is finished (state 4).
UPDATE TA_Servicios
SET i_MontoTotal = @i_MontoTotal, d_Distancia = @d_Distancia, dt_FechaHoraFinal = @dt_FechaFinal, iFk_EstadoServicio = 4
WHERE iPk_Servicio = @iPk_Servicio;
