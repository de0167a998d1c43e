-- @iPk_Pasajero int, @vc_DispositvoID varchar
UPDATE TA_Pasajeros SET vc_DispositvoID = @vc_DispositvoID WHERE iPK_Pasajeros = @iPk_Pasajero;
