-- @iPk_Servicio int, @iFk_EstadoServicio int
UPDATE TA_Servicios SET iFk_EstadoServicio = @iFk_EstadoServicio WHERE iPk_Servicio = @iPk_Servicio;
