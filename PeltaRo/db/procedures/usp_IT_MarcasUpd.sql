-- @iPk_Marcas int, @dt_FechaInicio datetime, @iFk_Ruta int, @iFk_Chofer int, @iFk_Bus int, @dt_FechaFinal datetime, @b_Cierre bit
-- A mark that is not closed has no end date.
UPDATE IT_Marcas
SET dt_FechaInicio = @dt_FechaInicio, iFk_Ruta = @iFk_Ruta, iFk_Chofer = @iFk_Chofer, iFk_Bus = @iFk_Bus,
    dt_FechaFinal = CASE WHEN @b_Cierre = 1 THEN @dt_FechaFinal END
WHERE iPk_Marcas = @iPk_Marcas;
