-- @vc_Criterio varchar, @iPk_Dato int
-- Criterion 'ID Servicio': the messages of the service @iPk_Dato, oldest first, with the names of
-- its passenger and driver.
SELECT c.iPk_Chat, c.vc_Mensaje, c.dt_FechaHoraChat, c.iFk_UsuarioOrigen, c.iFk_UsuarioFinal, c.iFk_Servicio, c.b_Cliente, c.b_Chofer,
       p.vc_Nombre || ' ' || p.vc_Apellidos AS vc_Cliente, u.vc_Nombre || ' ' || u.vc_Apellidos AS vc_Chofer
FROM TA_Chats c
JOIN TA_Servicios s ON s.iPk_Servicio = c.iFk_Servicio
LEFT JOIN TA_Pasajeros p ON p.iPK_Pasajeros = s.iFk_Pasajero
LEFT JOIN Sys_Usuarios u ON u.iPk_Usuario = s.iFk_Chofer
WHERE @vc_Criterio = 'ID Servicio' AND c.iFk_Servicio = @iPk_Dato
ORDER BY c.dt_FechaHoraChat, c.iPk_Chat;
