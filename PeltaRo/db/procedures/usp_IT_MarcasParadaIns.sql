-- @dt_FechaParada datetime, @d_Longitud decimal, @d_Latitud decimal, @iFk_Marcas int
INSERT INTO IT_MarcasParadas (dt_FechaParada, d_Longitud, d_Latitud, iFk_Marcas) VALUES (@dt_FechaParada, @d_Longitud, @d_Latitud, @iFk_Marcas);
SELECT last_insert_rowid() AS iPk_MarcaParada;
