-- @iPk_Pasajero int, @vc_PasswordActual varchar, @vc_Password varchar
UPDATE TA_Pasajeros SET vc_Password = @vc_Password WHERE iPK_Pasajeros = @iPk_Pasajero AND vc_Password = @vc_PasswordActual;
