-- @iPk_Usuario int, @vc_PasswordActual varchar, @vc_Password varchar
UPDATE Sys_Usuarios SET vc_Password = @vc_Password WHERE iPk_Usuario = @iPk_Usuario AND vc_Password = @vc_PasswordActual;
