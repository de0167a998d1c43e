-- @iPk_Usuario int, @vc_DispositvoID varchar
UPDATE Sys_Usuarios SET vc_DispositvoID = @vc_DispositvoID WHERE iPk_Usuario = @iPk_Usuario;
