-- @iFk_Marcas int, @iFk_Asociados int
-- The boardings of one associate on one mark: a second check-in finds the first.
SELECT ma.iPk_MarcaAsociado, ma.iFk_Marcas, ma.iFk_Asociados, ma.dt_FechaRegistro, ma.b_SinRegistro, ma.vc_NombreAsociado,
       ma.vc_CarnetAsociado, ma.d_Latitud, ma.d_Longitud, COALESCE(a.vc_Asociado, ma.vc_NombreAsociado) AS vc_Pasajero,
       COALESCE(a.vc_Carnet, ma.vc_CarnetAsociado) AS vc_Carnet
FROM IT_MarcasAsociados ma LEFT JOIN IT_Asociados a ON a.iPk_Asociado = ma.iFk_Asociados
WHERE ma.iFk_Marcas = @iFk_Marcas AND ma.iFk_Asociados = @iFk_Asociados;
