-- @iPk_Usuario int, @d_Latitud decimal, @d_Longitud decimal, @vc_imei varchar, @vc_DatosMovil varchar, @b_HabilitarApp bit
-- The device reports where it is and which app version it runs, and whether the app is enabled.
UPDATE Sys_Usuarios
SET d_Latitud = @d_Latitud, d_Longitud = @d_Longitud, vc_imei = @vc_imei, vc_DatosMovil = @vc_DatosMovil, b_HabilitarApp = @b_HabilitarApp
WHERE iPk_Usuario = @iPk_Usuario;
