-- @vc_Criterio varchar, @iPk int
-- Criterion 'Marcas': the stops of the mark @iPk.
SELECT iPk_MarcaParada, dt_FechaParada, d_Longitud, d_Latitud, iFk_Marcas
FROM IT_MarcasParadas
WHERE @vc_Criterio = 'Marcas' AND iFk_Marcas = @iPk
ORDER BY dt_FechaParada, iPk_MarcaParada;
