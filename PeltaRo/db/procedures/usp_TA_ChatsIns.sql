-- @vc_Mensaje varchar, @iFk_UsuarioOrigen int, @iFk_UsuarioFinal int, @iFk_Servicio int, @b_Cliente int, @b_Chofer int
INSERT INTO TA_Chats (vc_Mensaje, dt_FechaHoraChat, iFk_UsuarioOrigen, iFk_UsuarioFinal, iFk_Servicio, b_Cliente, b_Chofer)
VALUES (@vc_Mensaje, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), @iFk_UsuarioOrigen, @iFk_UsuarioFinal, @iFk_Servicio, @b_Cliente, @b_Chofer);
