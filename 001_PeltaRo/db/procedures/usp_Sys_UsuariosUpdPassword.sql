-- @iPk_Usuario int, @vc_Password varchar
UPDATE Sys_Usuarios SET vc_Password = @vc_Password WHERE iPk_Usuario = @iPk_Usuario;
