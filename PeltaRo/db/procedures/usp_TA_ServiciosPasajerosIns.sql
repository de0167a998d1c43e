-- @iFk_Servicio int, @iFk_Pasajeros int, @d_Longitud decimal, @d_Latitud decimal, @vc_Paradas varchar
INSERT INTO TA_ServiciosPasajeros (iFk_Servicio, iFk_Pasajeros, d_Longitud, d_Latitud, vc_Paradas)
VALUES (@iFk_Servicio, @iFk_Pasajeros, @d_Longitud, @d_Latitud, @vc_Paradas);
