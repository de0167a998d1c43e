/*
 * Runs SQL Server queries and stored procedures for service rows, their detail rows, passenger
 * coordinates and vehicle availability. Each method opens its own connection from
 * clsDB.str_Cadena. The list readers select from Vw_Servicios with a typed parameter filter and
 * load the rows into a DataTable. They close the connection and then map each row through the
 * Obj_TA_Servicios(DataRow) constructor, highest iPk_Servicio first. Writers pass entity fields as
 * stored procedure parameters. Every method except TA_ServiciosIns returns 0, false, an empty list
 * or a blank object on any exception, so callers cannot tell an error from an empty result. Apart
 * from clsDB no state is kept between calls, so methods can be called in any order.
 */
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PeltaRo.CapaDatos
{
    public class Cls_TA_Servicios
    {
        /// <summary>
        /// Holds the connection string that every method reads afresh as clsDB.str_Cadena, so
        /// replacing this field redirects all later calls.
        /// </summary>
        public Cls_Conexion clsDB;
        public Cls_TA_Servicios()
        {
            clsDB = new Cls_Conexion();
        }
        /// <summary>
        /// Lists every Vw_Servicios row whose iFk_Chofer matches, highest iPk_Servicio first; an
        /// unknown id and any exception both give an empty list.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSel(int iFk_Chofer)
        {
            try
            {
                // using var disposes the connection at method exit, including when an exception
                // jumps to the catch; the explicit Close below releases it earlier, before mapping
                // starts.
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Chofer = @iFk_Chofer order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Chofer", SqlDbType.Int);
                cmd.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                // Load pulls the whole result into memory, which is why the connection can be
                // closed before the objects are built.
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                // Rows keep the query's ORDER BY, so the list stays in descending iPk_Servicio
                // order; an exception thrown by the row constructor also ends in the empty list.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }
                return objlist;
            }
            catch (Exception e)
            {
                // Failures in opening, querying or mapping all land here, and any objects already
                // built are dropped.
                return new List<Obj_TA_Servicios>();
            }
        }

        /// <summary>
        /// Same flow as TA_ServiciosSel with a second filter, and both must match: for example (12,
        /// 3) yields only rows with iFk_Chofer 12 and iFk_EstadoServicio 3.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelEstado(int iFk_Chofer, int iFk_EstadoServicio)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Chofer = @iFk_Chofer and iFk_EstadoServicio = @iFk_EstadoServicio order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Chofer", SqlDbType.Int);
                cmd.Parameters.Add("@iFk_EstadoServicio", SqlDbType.Int);
                cmd.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                cmd.Parameters["@iFk_EstadoServicio"].Value = iFk_EstadoServicio;

                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }

        /// <summary>
        /// Counterpart of TA_ServiciosSelEstado filtered on iFk_Pasajero instead of iFk_Chofer; no
        /// match or any error gives an empty list.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelEstadoCliente(int iFk_Pasajero, int iFk_EstadoServicio)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Pasajero = @iFk_Pasajero and iFk_EstadoServicio = @iFk_EstadoServicio order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Pasajero", SqlDbType.Int);
                cmd.Parameters.Add("@iFk_EstadoServicio", SqlDbType.Int);
                cmd.Parameters["@iFk_Pasajero"].Value = iFk_Pasajero;
                cmd.Parameters["@iFk_EstadoServicio"].Value = iFk_EstadoServicio;

                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }
        /// <summary>
        /// The state filter is fixed in the SQL text, so only rows with iFk_EstadoServicio 5 or 7
        /// come back for this iFk_Pasajero; changing that set means editing the literal, since it
        /// is not a parameter.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelChatCliente(int iFk_Pasajero)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Pasajero = @iFk_Pasajero and iFk_EstadoServicio in (5, 7) order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Pasajero", SqlDbType.Int);
                cmd.Parameters["@iFk_Pasajero"].Value = iFk_Pasajero;

                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }
        /// <summary>
        /// Same fixed 5-or-7 state filter as TA_ServiciosSelChatCliente, but keyed on iFk_Chofer.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelChatChofer(int iFk_Chofer)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Chofer = @iFk_Chofer and iFk_EstadoServicio in (5, 7) order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Chofer", SqlDbType.Int);
                cmd.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                
                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }
        /// <summary>
        /// Filter and ordering match TA_ServiciosSel, so both return the same rows for the same id,
        /// whatever their state.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelChoferHis(int iFk_Chofer)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Chofer = @iFk_Chofer  order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Chofer", SqlDbType.Int);
                cmd.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
               
                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }

        /// <summary>
        /// Every row for one iFk_Pasajero regardless of state, highest iPk_Servicio first; empty on
        /// no match or error.
        /// </summary>
        public List<Obj_TA_Servicios> TA_ServiciosSelClienteHis(int iFk_Pasajero)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iFk_Pasajero = @iFk_Pasajero  order by iPk_Servicio desc", conn);
                cmd.Parameters.Add("@iFk_Pasajero", SqlDbType.Int);
                cmd.Parameters["@iFk_Pasajero"].Value = iFk_Pasajero;
                    
                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                List<Obj_TA_Servicios> objlist = new List<Obj_TA_Servicios>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Obj_TA_Servicios dr = new Obj_TA_Servicios(dt.Rows[i]);
                    objlist.Add(dr);
                }

                return objlist;
            }
            catch (Exception e)
            {
                return new List<Obj_TA_Servicios>();
            }
        }

        /// <summary>
        /// Calls usp_TA_ServiciosInsCliente with thirteen fields of obj_Ser and returns the integer
        /// in the first column of the first result row. It returns 0 when the procedure produces no
        /// row or when anything throws.
        /// </summary>
        public int TA_ServiciosInsCliente(Obj_TA_Servicios obj_Ser)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosInsCliente", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        
                        cmd.Parameters.Add("@vc_DireccionInicio", SqlDbType.VarChar).Value = obj_Ser.vc_DireccionInicio;
                        cmd.Parameters.Add("@vc_DireccionFinal", SqlDbType.VarChar).Value = obj_Ser.vc_DireccionFinal;
                        cmd.Parameters.Add("@d_LatitudInicio", SqlDbType.Decimal).Value = obj_Ser.d_LatitudInicio;
                        cmd.Parameters.Add("@d_LogitudInicio", SqlDbType.Decimal).Value = obj_Ser.d_LogitudInicio;
                        cmd.Parameters.Add("@d_LatitudFinal", SqlDbType.Decimal).Value = obj_Ser.d_LatitudFinal;
                        cmd.Parameters.Add("@d_LongitudFinal", SqlDbType.Decimal).Value = obj_Ser.d_LongitudFinal;
                        cmd.Parameters.Add("@dt_FechaHoraInicio", SqlDbType.DateTime).Value = obj_Ser.dt_FechaHoraInicio;
                        cmd.Parameters.Add("@iFk_Pasajero", SqlDbType.Int).Value = obj_Ser.iFk_Pasajero;
                        cmd.Parameters.Add("@i_Pasajeros", SqlDbType.Int).Value = obj_Ser.i_Pasajeros;
                        cmd.Parameters.Add("@vc_Solicitante", SqlDbType.VarChar).Value = obj_Ser.vc_Solicitante;
                        cmd.Parameters.Add("@i_CelularSolicitante", SqlDbType.Int).Value = obj_Ser.i_CelularSolicitante;
                        cmd.Parameters.Add("@vc_Observaciones", SqlDbType.VarChar).Value = obj_Ser.vc_Observaciones;
                        cmd.Parameters.Add("@vc_Boleta", SqlDbType.VarChar).Value = obj_Ser.vc_Boleta;
                        // The connection opens only after every parameter is set; the using blocks
                        // dispose the command and connection even if ExecuteReader throws.
                        conn.Open();
                        SqlDataReader r = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(r);
                        conn.Close();
                        if (dt.Rows.Count > 0)
                        {
                            // Example: a first cell holding 57 becomes "57" and returns 57; a cell
                            // that does not parse as an int makes int.Parse throw, and the catch
                            // turns that into 0.
                            return int.Parse(dt.Rows[0][0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Sends vehicle, current iFk_ChoferActual, coordinates and iFk_Estado to
        /// usp_TA_VehiculosDisponibles. It returns the first cell of the first result row as an
        /// int, or 0 on no row or any exception.
        /// </summary>
        public int TA_VehiculosDisponibles(Obj_TA_VehiculosDisponibles obj_Ser)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_VehiculosDisponibles", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iFk_Vehiculo", SqlDbType.Int).Value = obj_Ser.iFk_Vehiculo;
                        cmd.Parameters.Add("@iFk_ChoferActual", SqlDbType.Int).Value = obj_Ser.iFk_ChoferActual;
                        cmd.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = obj_Ser.d_Latitud;
                        cmd.Parameters.Add("@d_Longitud", SqlDbType.Decimal).Value = obj_Ser.d_Longitud;
                        cmd.Parameters.Add("@iFk_Estado", SqlDbType.Int).Value = obj_Ser.iFk_Estado;

                        conn.Open();
                        SqlDataReader r = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(r);
                        conn.Close();
                        if (dt.Rows.Count > 0)
                        {
                            // Same parsing rule as TA_ServiciosInsCliente: a non-numeric first
                            // cell throws inside the try and the method returns 0.
                            return int.Parse(dt.Rows[0][0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Sets iFk_EstadoServicio on one service through usp_TA_ServiciosUpdEstadoAPP. true means
        /// only that no exception occurred, because the affected-row count from ExecuteNonQuery is
        /// not read.
        /// </summary>
        public Boolean TA_ServiciosUpdEstadoAPP(int iPk_Servicio, int iFk_EstadoServicio)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosUpdEstadoAPP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iPk_Servicio", SqlDbType.Int).Value = iPk_Servicio;
                        cmd.Parameters.Add("@iFk_EstadoServicio", SqlDbType.Int).Value = iFk_EstadoServicio;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Same as TA_ServiciosUpdEstadoAPP plus vc_ObservacionTaxista. A null string leaves the
        /// parameter value null, which SqlClient treats as not supplied rather than as SQL NULL, so
        /// the procedure's default, or an error turned into false, decides the outcome.
        /// </summary>
        public Boolean TA_ServiciosUpdEstadoAPPObservacion(int iPk_Servicio, int iFk_EstadoServicio, string vc_ObservacionTaxista)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosUpdEstadoAPPObs", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iPk_Servicio", SqlDbType.Int).Value = iPk_Servicio;
                        cmd.Parameters.Add("@iFk_EstadoServicio", SqlDbType.Int).Value = iFk_EstadoServicio;
                        cmd.Parameters.Add("@vc_ObservacionTaxista", SqlDbType.VarChar).Value = vc_ObservacionTaxista;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes amount, distance and end time for one service through
        /// usp_TA_ServiciosUpdMontosAPP. i_MontoTotal travels as a whole-number Int while
        /// d_Distancia keeps its fraction. The result is true when nothing throws and false
        /// otherwise.
        /// </summary>
        public Boolean TA_ServiciosUpdMontosAPP(int iPk_Servicio, int i_MontoTotal, decimal d_Distancia, DateTime dt_FechaFinal)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosUpdMontosAPP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iPk_Servicio", SqlDbType.Int).Value = iPk_Servicio;
                        cmd.Parameters.Add("@i_MontoTotal", SqlDbType.Int).Value = i_MontoTotal;
                        cmd.Parameters.Add("@d_Distancia", SqlDbType.Decimal).Value = d_Distancia;
                        cmd.Parameters.Add("@dt_FechaFinal", SqlDbType.DateTime).Value = dt_FechaFinal;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Stores a coordinate pair for one iPk_Pasajero via usp_TA_PasajerosUpdGPS; as with the
        /// other updaters, false signals an exception and true only that none occurred.
        /// </summary>
        public Boolean TA_PasajerosUpdGPS(int iPk_Pasajero, decimal d_Latitud,decimal d_Longitud)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_PasajerosUpdGPS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iPk_Pasajero", SqlDbType.Int).Value = iPk_Pasajero;
                        cmd.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = d_Latitud;
                        cmd.Parameters.Add("@d_Longitud", SqlDbType.Decimal).Value = d_Longitud;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Adds one row through usp_TA_ServiciosPasajerosIns. The row links iFk_Servicio and
        /// iFk_Pasajeros with a coordinate pair and the vc_Paradas text; it returns true or false
        /// as the updaters do.
        /// </summary>
        public Boolean TA_ServiciosPasajerosIns(int iFk_Servicio, int iFk_Pasajeros, decimal d_Latitud, decimal d_Longitud, string vc_Paradas)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosPasajerosIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add("@iFk_Servicio", SqlDbType.Int).Value = iFk_Servicio;
                        cmd.Parameters.Add("@iFk_Pasajeros", SqlDbType.Int).Value = iFk_Pasajeros;
                        // Longitude is added before latitude here; that does not matter, because
                        // stored procedure parameters are matched by name, not by position.
                        cmd.Parameters.Add("@d_Longitud", SqlDbType.Decimal).Value = d_Longitud;
                        cmd.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = d_Latitud;
                        cmd.Parameters.Add("@vc_Paradas", SqlDbType.VarChar).Value = vc_Paradas;
                        
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the Vw_Ta_VehiculosDisponibles row for one iFk_Vehiculo and maps only the first
        /// row if several match. No match and any exception both return an object from the
        /// parameterless constructor, so callers must inspect its fields to tell a hit from a miss.
        /// </summary>
        public Obj_TA_VehiculosDisponibles TA_VehiculosDisponiblesSel(int iFk_Vehiculo)
        {
            try
            {
                using var conn = new SqlConnection(clsDB.str_Cadena);
                conn.Open();
                SqlCommand cmd = new SqlCommand("Select * from Vw_Ta_VehiculosDisponibles where iFk_Vehiculo = @iFk_Vehiculo", conn);
                cmd.Parameters.Add("@iFk_Vehiculo", SqlDbType.Int);
                cmd.Parameters["@iFk_Vehiculo"].Value = iFk_Vehiculo;
                
                SqlDataReader r = cmd.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                conn.Close();
                if (dt.Rows.Count > 0)
                {
                    Obj_TA_VehiculosDisponibles objlist = new Obj_TA_VehiculosDisponibles(dt.Rows[0]);
                    return objlist;
                }
                else
                {
                    return new Obj_TA_VehiculosDisponibles();
                }
            }
            catch (Exception e)
            {
                return new Obj_TA_VehiculosDisponibles();
            }
        }
        /// <summary>
        /// Records a scheduled request through usp_TA_ServiciosIns and each of its turns through
        /// usp_TA_ServiciosDetalleIns, and writes the new key into obj_Ser. Unlike the other
        /// methods, a failure is not swallowed: the caller shows it.
        /// </summary>
        public void TA_ServiciosIns(ref Obj_TA_Servicios obj_Ser)
        {
            using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
            {
                // One connection stays open for the header insert and every detail insert, and it
                // closes when this using block ends.
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosIns", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@iTipoServicio", SqlDbType.Int).Value = obj_Ser.iTipoServicio;
                    cmd.Parameters.Add("@iFk_Pasajero", SqlDbType.Int).Value = obj_Ser.iFk_Pasajero;
                    cmd.Parameters.Add("@vc_DireccionInicio", SqlDbType.VarChar).Value = obj_Ser.vc_DireccionInicio;
                    cmd.Parameters.Add("@vc_DireccionFinal", SqlDbType.VarChar).Value = obj_Ser.vc_DireccionFinal;
                    cmd.Parameters.Add("@d_LatitudInicio", SqlDbType.Decimal).Value = obj_Ser.d_LatitudInicio;
                    cmd.Parameters.Add("@d_LogitudInicio", SqlDbType.Decimal).Value = obj_Ser.d_LogitudInicio;
                    cmd.Parameters.Add("@d_LatitudFinal", SqlDbType.Decimal).Value = obj_Ser.d_LatitudFinal;
                    cmd.Parameters.Add("@d_LongitudFinal", SqlDbType.Decimal).Value = obj_Ser.d_LongitudFinal;
                    cmd.Parameters.Add("@dt_FechaInicio", SqlDbType.DateTime).Value = obj_Ser.dt_FechaInicio;
                    cmd.Parameters.Add("@dt_FechaFin", SqlDbType.DateTime).Value = obj_Ser.dt_FechaFin;
                    cmd.Parameters.Add("@dt_HoraInicio", SqlDbType.DateTime).Value = obj_Ser.dt_HoraInicio;
                    cmd.Parameters.Add("@b_SolicitudPuntualidad", SqlDbType.Bit).Value = obj_Ser.bSolicitudPuntualidad;
                    // ExecuteScalar takes the first column of the first row as the new key. It is
                    // stored on obj_Ser before the loop because every detail row below sends it as
                    // @iFk_Servicio.
                    obj_Ser.iPk_Servicio = Convert.ToInt32(cmd.ExecuteScalar());
                }
                // Makes one usp_TA_ServiciosDetalleIns call per entry, in collection order; an
                // empty collection writes only the header, and an exception from any call
                // propagates after the earlier rows were sent.
                foreach (Obj_TA_ServiciosDetalle detalle in obj_Ser.TA_ServiciosDetalle)
                {
                    using (SqlCommand cmd = new SqlCommand("usp_TA_ServiciosDetalleIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@iFk_Servicio", SqlDbType.Int).Value = obj_Ser.iPk_Servicio;
                        cmd.Parameters.Add("@iFk_Chofer", SqlDbType.Int).Value = detalle.iFk_Chofer;
                        cmd.Parameters.Add("@iFk_Vehiculo", SqlDbType.Int).Value = detalle.iFk_Vehiculo;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Reads one trip with its turns. A trip that is not found, or a failed query, gives a
        /// blank object with no turns.
        /// </summary>
        public Obj_TA_Servicios TA_ServiciosSelID(int iPk_Servicio)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    conn.Open();
                    // The header comes from Vw_Servicios; an id with no row returns early, before
                    // the detail query runs.
                    SqlCommand cmd = new SqlCommand("Select * from Vw_Servicios where iPk_Servicio = @iPk_Servicio", conn);
                    cmd.Parameters.Add("@iPk_Servicio", SqlDbType.Int).Value = iPk_Servicio;
                    DataTable dt = new DataTable();
                    dt.Load(cmd.ExecuteReader());
                    if (dt.Rows.Count == 0)
                        return new Obj_TA_Servicios();
                    Obj_TA_Servicios obj_Ser = new Obj_TA_Servicios(dt.Rows[0]);

                    // Reuses the still-open connection for the detail rows, read directly from
                    // TA_ServiciosDetalle and ordered by vc_Turno.
                    cmd = new SqlCommand("Select * from TA_ServiciosDetalle where iFk_Servicio = @iFk_Servicio order by vc_Turno", conn);
                    cmd.Parameters.Add("@iFk_Servicio", SqlDbType.Int).Value = iPk_Servicio;
                    dt = new DataTable();
                    dt.Load(cmd.ExecuteReader());
                    // Each detail row goes through the Obj_TA_ServiciosDetalle(DataRow)
                    // constructor into obj_Ser.TA_ServiciosDetalle; a mapping error discards
                    // everything and yields the blank object from the catch.
                    foreach (DataRow dr in dt.Rows)
                        obj_Ser.TA_ServiciosDetalle.Add(new Obj_TA_ServiciosDetalle(dr));
                    return obj_Ser;
                }
            }
            catch (Exception)
            {
                return new Obj_TA_Servicios();
            }
        }
    }
}
