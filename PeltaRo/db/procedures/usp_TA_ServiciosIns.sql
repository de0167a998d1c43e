-- @iTipoServicio int, @iFk_Pasajero int, @vc_DireccionInicio varchar, @vc_DireccionFinal varchar, @d_LatitudInicio decimal, @d_LogitudInicio decimal, @d_LatitudFinal decimal, @d_LongitudFinal decimal, @dt_FechaInicio datetime, @dt_FechaFin datetime, @dt_HoraInicio datetime, @b_SolicitudPuntualidad bit
-- A scheduled request: it starts on @dt_FechaInicio at the time of @dt_HoraInicio and waits as
-- requested (state 2). Answers the new key.
INSERT INTO TA_Servicios (iTipoServicio, iFk_Pasajero, vc_DireccionInicio, vc_DireccionFinal, d_LatitudInicio, d_LogitudInicio, d_LatitudFinal,
                          d_LongitudFinal, dt_FechaInicio, dt_FechaFin, dt_HoraInicio, b_SolicitudPuntualidad, dt_FechaHoraInicio, iFk_EstadoServicio)
VALUES (@iTipoServicio, @iFk_Pasajero, @vc_DireccionInicio, @vc_DireccionFinal, @d_LatitudInicio, @d_LogitudInicio, @d_LatitudFinal,
        @d_LongitudFinal, @dt_FechaInicio, @dt_FechaFin, @dt_HoraInicio, @b_SolicitudPuntualidad, date(@dt_FechaInicio) || ' ' || time(@dt_HoraInicio), 2);
SELECT last_insert_rowid() AS iPk_Servicio;
