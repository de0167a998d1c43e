-- @iFk_Marcas int, @iFk_Asociados int, @dt_FechaRegistro datetime, @b_SinRegistro bit, @vc_NombreAsociado varchar, @vc_CarnetAsociado varchar, @d_Longitud decimal, @d_Latitud decimal
INSERT INTO IT_MarcasAsociados (iFk_Marcas, iFk_Asociados, dt_FechaRegistro, b_SinRegistro, vc_NombreAsociado, vc_CarnetAsociado, d_Longitud, d_Latitud)
VALUES (@iFk_Marcas, @iFk_Asociados, @dt_FechaRegistro, @b_SinRegistro, @vc_NombreAsociado, @vc_CarnetAsociado, @d_Longitud, @d_Latitud);
SELECT last_insert_rowid() AS iPk_MarcaAsociado;
