-- @iPk_Pasajero int, @d_Latitud decimal, @d_Longitud decimal
UPDATE TA_Pasajeros SET d_Latitud = @d_Latitud, d_Longitud = @d_Longitud WHERE iPK_Pasajeros = @iPk_Pasajero;
