-- @dt_FechaInicio datetime, @iFk_Ruta int, @iFk_Chofer int, @iFk_Bus int
INSERT INTO IT_Marcas (dt_FechaInicio, iFk_Ruta, iFk_Chofer, iFk_Bus) VALUES (@dt_FechaInicio, @iFk_Ruta, @iFk_Chofer, @iFk_Bus);
SELECT last_insert_rowid() AS iPk_Marcas;
