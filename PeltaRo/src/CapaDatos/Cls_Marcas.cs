/*
 * Reads and writes Marcas records, their stops (paradas) and their associated people (asociados)
 * in SQL Server, and maps each result row into a CapaEntidad object. Every method opens its own
 * connection from the string held by clsDB and runs either parameterized SQL text or a stored
 * procedure. It then buffers the result in a DataTable and closes the connection before mapping
 * any rows. Most failures are absorbed: list readers return an empty list, the single read returns
 * a parameterless object, inserts return 0, and updates and deletes return false, so a caller
 * cannot tell a failure from an empty result. IT_MarcasAsociadosSel is the one method that
 * rethrows instead.
 */
using System;
using System.Collections.Generic;

namespace PeltaRo.CapaDatos
{
   public class Cls_Marcas
    {
        /// <summary>
        /// Definicion de la Clase de la Conexion del Proyecto
        /// </summary>
        public Cls_Conexion clsDB;
        /// <summary>
        /// Contructor de la clase
        /// </summary>
        public Cls_Marcas()
        {
            // Each Cls_Marcas builds its own Cls_Conexion, so the connection string, including any
            // server override read from the environment, is fixed when this constructor runs.
            // Because clsDB is public, replacing it or its str_Cadena later changes the target of
            // every later call.
            clsDB = new Cls_Conexion();
        }
        /// <summary>
        /// Seleccionar las marcas del Chofer
        /// </summary>
        /// <param name="iFk_Chofer"></param>
        /// <returns></returns>
        public List<CapaEntidad.Obj_Marcas> IT_MarcasSel(int iFk_Chofer)
        {
            // Any exception here lands in the catch and yields an empty list, from a failed open
            // through to a throw inside the Obj_Marcas row constructor.
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();
                // The chofer key is sent as a typed Int parameter rather than being joined into
                // the SQL text. Rows come back highest iPk_Marcas first, for example keys 12, 9,
                // 4.
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("Select * from vw_IT_Marcas where iFk_Chofer = @iFk_Chofer order by iPk_Marcas desc", Conexion);
                Comando.Parameters.Add("@iFk_Chofer",System.Data.SqlDbType.Int);
                Comando.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                System.Data.DataTable Tabla = new System.Data.DataTable();
                // Load pulls every row into memory, which lets the connection close on the next
                // line before any entity is built.
                Tabla.Load(Dr);
                // Close runs early on the success path; the using declaration still disposes the
                // connection if anything above throws.
                Conexion.Close();
                List<CapaEntidad.Obj_Marcas> Lista = new List<CapaEntidad.Obj_Marcas>();
                // Rows keep the query's order, so Lista[0] is the mark with the highest key. Zero
                // rows give an empty list, the same as the failure case.
                for (int i = 0; i < Tabla.Rows.Count; i++)
                {
                    CapaEntidad.Obj_Marcas obj_Marcas = new CapaEntidad.Obj_Marcas(Tabla.Rows[i]);
                    Lista.Add(obj_Marcas);
                }
                return Lista;

            }
            catch (Exception)
            {

                // An empty list here looks the same as a chofer with no marks.
                return new List<CapaEntidad.Obj_Marcas>();
            }
        }

        /// <summary>
        /// Seleccionar la Marca por su ID
        /// </summary>
        /// <param name="iPk_Marcas"></param>
        /// <returns></returns>
        public CapaEntidad.Obj_Marcas IT_MarcasSelID(int iPk_Marcas)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();
                // This is a lookup by iPk_Marcas; only Rows[0] is used below, so any further rows
                // would be ignored.
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("Select * from vw_IT_Marcas where iPk_Marcas = @iPk_Marcas", Conexion);
                Comando.Parameters.Add("@iPk_Marcas", System.Data.SqlDbType.Int);
                Comando.Parameters["@iPk_Marcas"].Value = iPk_Marcas;
                System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                System.Data.DataTable Tabla = new System.Data.DataTable();
                Tabla.Load(Dr);
                Conexion.Close();
                List<CapaEntidad.Obj_Marcas> Lista = new List<CapaEntidad.Obj_Marcas>();
                // A hit is mapped from the first row; otherwise a parameterless Obj_Marcas is
                // returned. The result is therefore never null, and callers have to inspect its
                // contents to detect not-found.
                if (Tabla.Rows.Count > 0)
                {
                   
                    return new CapaEntidad.Obj_Marcas(Tabla.Rows[0]); 
                }
                else
                {
                    return new CapaEntidad.Obj_Marcas();
                }
            }
            catch (Exception )
            {

                // Errors also produce the parameterless object, so a failure reads the same as not
                // found.
                return new CapaEntidad.Obj_Marcas();
            }
        }
        /// <summary>
        /// Inserta una nueva Marca
        /// </summary>
        /// <param name="obj_M"></param>
        /// <returns></returns>
        public int IT_MarcasIns(CapaEntidad.Obj_Marcas obj_M)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    // usp_IT_MarcasIns receives the start date, route, chofer and bus only; no
                    // key, end date or b_Cierre is sent.
                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcasIns", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;

                        Comando.Parameters.Add("@dt_FechaInicio", System.Data.SqlDbType.DateTime).Value = obj_M.dt_FechaInicio;
                        Comando.Parameters.Add("@iFk_Ruta", System.Data.SqlDbType.Int).Value = obj_M.iFk_Ruta;
                        Comando.Parameters.Add("@iFk_Chofer", System.Data.SqlDbType.Int).Value = obj_M.iFk_Chofer;
                        Comando.Parameters.Add("@iFk_Bus", System.Data.SqlDbType.Int).Value = obj_M.iFk_Bus;

                        // The connection opens only after all parameters are set, while the
                        // SQL-text readers open it first. Either order works, since parameters are
                        // sent only at execution.
                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        if (Tabla.Rows.Count > 0)
                        {
                            // The first column of the first row is parsed as text. A cell holding
                            // 57 becomes "57" and returns 57, while a DBNull cell gives an empty
                            // string, Int32.Parse throws, and the catch returns 0.
                            return Int32.Parse(Tabla.Rows[0][0].ToString());
                        }
                        else
                        {
                            // A procedure that returns no rows also yields 0, so 0 stands for both
                            // no result and failure.
                            return 0;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return 0;
            }
        }
        /// <summary>
        /// Actualizar Cambios de la Marca
        /// </summary>
        /// <param name="obj_M"></param>
        /// <returns></returns>
        public bool IT_MarcasUpd(CapaEntidad.Obj_Marcas obj_M)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcasUpd", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;
                        // Unlike the insert, the update sends iPk_Marcas to pick the row, plus
                        // dt_FechaFinal and b_Cierre.
                        Comando.Parameters.Add("@iPk_Marcas", System.Data.SqlDbType.Int).Value = obj_M.iPk_Marcas;
                        Comando.Parameters.Add("@dt_FechaInicio", System.Data.SqlDbType.DateTime).Value = obj_M.dt_FechaInicio;
                        Comando.Parameters.Add("@iFk_Ruta", System.Data.SqlDbType.Int).Value = obj_M.iFk_Ruta;
                        Comando.Parameters.Add("@iFk_Chofer", System.Data.SqlDbType.Int).Value = obj_M.iFk_Chofer;
                        Comando.Parameters.Add("@iFk_Bus", System.Data.SqlDbType.Int).Value = obj_M.iFk_Bus;
                        Comando.Parameters.Add("@dt_FechaFinal", System.Data.SqlDbType.DateTime).Value = obj_M.dt_FechaFinal;
                        Comando.Parameters.Add("@b_Cierre", System.Data.SqlDbType.Bit).Value = obj_M.b_Cierre;

                        Conexion.Open();
                        // The affected-row count from ExecuteNonQuery is discarded, so true is
                        // returned even when no row has that iPk_Marcas.
                        Comando.ExecuteNonQuery();
                        Conexion.Close();
                        return true;
                    }
                }
            }
            catch (Exception)
            {

                // Any exception, including a failed open, maps to false.
                return false;
            }
        }

        /// <summary>
        /// Returns the chofer's marks whose dt_FechaFinal is null, the column that
        /// IT_MarcasFInalizar fills in. The SQL has no ORDER BY, so row order is up to the server,
        /// and several open marks yield several items.
        /// </summary>
        public List<CapaEntidad.Obj_Marcas> IT_MarcasSelActiva(int iFk_Chofer)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("Select * from vw_IT_Marcas where iFk_Chofer = @iFk_Chofer and dt_FechaFinal is null", Conexion);
                Comando.Parameters.Add("@iFk_Chofer", System.Data.SqlDbType.Int);
                Comando.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                System.Data.DataTable Tabla = new System.Data.DataTable();
                Tabla.Load(Dr);
                Conexion.Close();
                List<CapaEntidad.Obj_Marcas> Lista = new List<CapaEntidad.Obj_Marcas>();
                for (int i = 0; i < Tabla.Rows.Count; i++)
                {
                    CapaEntidad.Obj_Marcas obj_Marcas = new CapaEntidad.Obj_Marcas(Tabla.Rows[i]);
                    Lista.Add(obj_Marcas);
                }
                return Lista;

            }
            catch (Exception)
            {

                // As in IT_MarcasSel, a failure and a chofer with no open marks both give an empty
                // list.
                return new List<CapaEntidad.Obj_Marcas>();
            }
        }
        /// <summary>
        /// Crea las paradas del Recorrido
        /// </summary>
        /// <param name="obj_MP"></param>
        /// <returns></returns>
        public int IT_MarcasParadaIns(CapaEntidad.Obj_MarcasParadas obj_MP)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcasParadaIns", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;

                        // Each stop sends its timestamp, longitude, latitude and the iFk_Marcas it
                        // belongs to.
                        Comando.Parameters.Add("@dt_FechaParada", System.Data.SqlDbType.DateTime).Value = obj_MP.dt_FechaParada;
                        Comando.Parameters.Add("@d_Longitud", System.Data.SqlDbType.Decimal).Value = obj_MP.d_Longitud;
                        Comando.Parameters.Add("@d_Latitud", System.Data.SqlDbType.Decimal).Value = obj_MP.d_Latitud;
                        Comando.Parameters.Add("@iFk_Marcas", System.Data.SqlDbType.Int).Value = obj_MP.iFk_Marcas;
                      
                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        if (Tabla.Rows.Count > 0)
                        {
                            // This uses the same parse as IT_MarcasIns: the first cell of the
                            // first row, with 0 when that cell is null or not numeric.
                            return Int32.Parse(Tabla.Rows[0][0].ToString());
                        }
                        else
                        {
                            // No returned row yields 0, the same value the catch gives.
                            return 0;
                        }
                    }
                }
            }
            catch
            {

                // This bare catch also turns any failure into 0.
                return 0;
            }
        }
        /// <summary>
        /// Seleccionar las Paradas
        /// </summary>
        /// <param name="Criterio"></param>
        /// <param name="iPk"></param>
        /// <returns></returns>
        public List<CapaEntidad.Obj_MarcasParadas> IT_MarcasParadaSel(string Criterio,int iPk)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcasParadaSel", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;
                        // Criterio is passed through unchanged as a VarChar; how it and iPk select
                        // stops is decided inside usp_IT_MarcasParadaSel.
                        Comando.Parameters.Add("@vc_Criterio", System.Data.SqlDbType.VarChar).Value = Criterio;
                        Comando.Parameters.Add("@iPk", System.Data.SqlDbType.Int).Value = iPk;

                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        List<CapaEntidad.Obj_MarcasParadas> Lista = new List<CapaEntidad.Obj_MarcasParadas>();
                        // The count check only returns a fresh empty list early; the loop alone
                        // would produce the same empty result.
                        if (Tabla.Rows.Count > 0)
                        {
                            for (int i = 0; i < Tabla.Rows.Count; i++)
                            {
                                CapaEntidad.Obj_MarcasParadas objMP = new CapaEntidad.Obj_MarcasParadas(Tabla.Rows[i]);
                                Lista.Add(objMP);
                            }
                            return Lista;
                        }
                        else
                        {
                            return new List<CapaEntidad.Obj_MarcasParadas>();
                        }
                    }
                }
            }
            catch
            {

                return new List<CapaEntidad.Obj_MarcasParadas>();
            }
        }

        /// <summary>
        /// Calls usp_IT_MarcaAsociadosSelVal with a mark key and an associate key and maps every
        /// returned row. An empty list comes back both when nothing matches and when the call
        /// fails.
        /// </summary>
        public List<CapaEntidad.Obj_MarcasAsociados> IT_MarcasAsociadosSelVal(int iFk_Marca,int iFk_Asociado)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcaAsociadosSelVal", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;
                        // The singular arguments iFk_Marca and iFk_Asociado fill the plural
                        // procedure parameters @iFk_Marcas and @iFk_Asociados.
                        Comando.Parameters.Add("@iFk_Marcas", System.Data.SqlDbType.Int).Value = iFk_Marca;
                        Comando.Parameters.Add("@iFk_Asociados", System.Data.SqlDbType.Int).Value = iFk_Asociado;

                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        List<CapaEntidad.Obj_MarcasAsociados> Lista = new List<CapaEntidad.Obj_MarcasAsociados>();
                        if (Tabla.Rows.Count > 0)
                        {
                            for (int i = 0; i < Tabla.Rows.Count; i++)
                            {
                                CapaEntidad.Obj_MarcasAsociados objMP = new CapaEntidad.Obj_MarcasAsociados(Tabla.Rows[i]);
                                Lista.Add(objMP);
                            }
                            return Lista;
                        }
                        else
                        {
                            return new List<CapaEntidad.Obj_MarcasAsociados>();
                        }
                    }
                }
            }
            catch
            {

                return new List<CapaEntidad.Obj_MarcasAsociados>();
            }
        }
        /// <summary>
        /// Inserta los Asociados de la Marca
        /// </summary>
        /// <param name="obj_MA"></param>
        /// <returns></returns>
        public int IT_MarcasAsociadosIns(CapaEntidad.Obj_MarcasAsociados obj_MA)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcaAsociadosIns", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;

                        // Sends the mark and associate keys, the registration time, the
                        // b_SinRegistro flag, the associate's name and card text, and the
                        // position. Both VarChar parameters take their size from the value,
                        // because none is given.
                        Comando.Parameters.Add("@iFk_Marcas", System.Data.SqlDbType.Int).Value = obj_MA.iFk_Marcas;
                        Comando.Parameters.Add("@iFk_Asociados", System.Data.SqlDbType.Int).Value = obj_MA.iFk_Asociados;
                        Comando.Parameters.Add("@dt_FechaRegistro", System.Data.SqlDbType.DateTime).Value = obj_MA.dt_FechaRegistro;
                        Comando.Parameters.Add("@b_SinRegistro", System.Data.SqlDbType.Bit).Value = obj_MA.b_SinRegistro;
                        Comando.Parameters.Add("@vc_NombreAsociado", System.Data.SqlDbType.VarChar).Value = obj_MA.vc_NombreAsociado;
                        Comando.Parameters.Add("@vc_CarnetAsociado", System.Data.SqlDbType.VarChar).Value = obj_MA.vc_CarnetAsociado;
                        Comando.Parameters.Add("@d_Longitud", System.Data.SqlDbType.Decimal).Value = obj_MA.d_Longitud;
                        Comando.Parameters.Add("@d_Latitud", System.Data.SqlDbType.Decimal).Value = obj_MA.d_Latitud;
                        
                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        if (Tabla.Rows.Count > 0)
                        {
                            // The value is parsed as in IT_MarcasIns: the first cell of the first
                            // row, otherwise 0.
                            return Int32.Parse(Tabla.Rows[0][0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Within this class, only this method reports the error, writing ex.Message to the
                // console before returning 0.
                System.Console.WriteLine(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Cargar los registros de los asociados de la marca del chofer
        /// </summary>
        /// <param name="strCriterio"></param>
        /// <param name="iPk"></param>
        /// <returns></returns>
        public List<CapaEntidad.Obj_MarcasAsociados> IT_MarcasAsociadosSel(string strCriterio,int iPk)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {

                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_IT_MarcaAsociadosSel", Conexion))
                    {
                        // Follows the same pattern as IT_MarcasParadaSel, but calls
                        // usp_IT_MarcaAsociadosSel and maps rows to Obj_MarcasAsociados.
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;
                        Comando.Parameters.Add("@vc_Criterio", System.Data.SqlDbType.VarChar).Value = strCriterio;
                        Comando.Parameters.Add("@iPk", System.Data.SqlDbType.Int).Value = iPk;
                        Conexion.Open();
                        System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                        System.Data.DataTable Tabla = new System.Data.DataTable();
                        Tabla.Load(Dr);
                        Conexion.Close();
                        List<CapaEntidad.Obj_MarcasAsociados> Lista = new List<CapaEntidad.Obj_MarcasAsociados>();
                        if (Tabla.Rows.Count > 0)
                        {
                            for (int i = 0; i < Tabla.Rows.Count; i++)
                            {
                                CapaEntidad.Obj_MarcasAsociados objMP = new CapaEntidad.Obj_MarcasAsociados(Tabla.Rows[i]);
                                Lista.Add(objMP);
                            }
                            return Lista;
                        }
                        else
                        {
                            return new List<CapaEntidad.Obj_MarcasAsociados>();
                        }
                    }
                }
            }
            catch (Exception)
            {

                // Unlike every other method in this class, the exception propagates to the caller
                // unchanged, so callers must handle database and mapping errors themselves.
                throw;
            }
        }
        /// <summary>
        /// Finaliza la Marca del Chofer
        /// </summary>
        /// <param name="iPk"></param>
        /// <returns></returns>
        public bool IT_MarcasFInalizar(int iPk)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();

                // Only dt_FechaFinal is written here and b_Cierre is left as it was, whereas
                // IT_MarcasUpd writes both.
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("Update IT_Marcas set dt_FechaFinal = @dt_FechaFinal where iPk_Marcas = @iPk_Marcas ", Conexion);
                Comando.Parameters.Add("@iPk_Marcas", System.Data.SqlDbType.Int).Value = iPk;
                // DateTime.Now takes the local clock of the machine running this code, not the
                // database server's time.
                Comando.Parameters.Add("@dt_FechaFinal", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                Comando.ExecuteNonQuery();
                Conexion.Close();
                // True is returned whether or not a row with that key existed.
                return true;
            }
            catch (Exception )
            {

                return false;
            }
        }
        /// <summary>
        /// Eliminar la Marca
        /// </summary>
        /// <param name="iPk"></param>
        /// <returns></returns>
        public bool IT_MarcasDel(int iPk)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();

                // Deletes the IT_Marcas row directly by key; any error the server raises becomes
                // false.
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("Delete from IT_Marcas where iPk_Marcas = @iPk_Marcas ", Conexion);
                Comando.Parameters.Add("@iPk_Marcas", System.Data.SqlDbType.Int).Value = iPk;
                
                Comando.ExecuteNonQuery();
                Conexion.Close();
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }
        /// <summary>
        /// Eliminar Marca Asociados
        /// </summary>
        /// <param name="iPk"></param>
        /// <returns></returns>
        public bool IT_MarcasAsociadosDel(int iPk)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();

                // The parameter is named @iPk_Marcas, but its value is compared with
                // iPk_MarcaAsociado, so iPk must be a key of IT_MarcasAsociados, not of IT_Marcas.
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("delete from IT_MarcasAsociados where iPk_MarcaAsociado = @iPk_Marcas ", Conexion);
                Comando.Parameters.Add("@iPk_Marcas", System.Data.SqlDbType.Int).Value = iPk;

                Comando.ExecuteNonQuery();
                Conexion.Close();
                // As with the other deletes, a key that matches no row still returns true.
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }
    }
}
