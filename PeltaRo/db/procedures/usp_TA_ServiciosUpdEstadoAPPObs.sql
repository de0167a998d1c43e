-- @iPk_Servicio int, @iFk_EstadoServicio int, @vc_ObservacionTaxista varchar
UPDATE TA_Servicios SET iFk_EstadoServicio = @iFk_EstadoServicio, vc_ObservacionTaxista = @vc_ObservacionTaxista WHERE iPk_Servicio = @iPk_Servicio;
