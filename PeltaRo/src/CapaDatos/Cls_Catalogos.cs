/*
 * Reads passenger, driver, user, route, bus, company, vehicle and fare data from a SQL Server
 * database, and runs stored procedures that change passwords, device IDs and app permissions.
 * Every method follows the same path: open a new connection from the string held by clsDB, run one
 * parameterized query or procedure, copy any rows into a DataTable, close the connection, and map
 * the rows to entity objects. No state is shared between calls except that connection string.
 * Errors usually do not reach the caller; instead a method returns an empty list, a default object
 * (sometimes carrying the exception message in strMensaje), false, or an empty string.
 */
using System;
using System.Collections.Generic;
using PeltaRo.CapaEntidad;
using System.Data;
using System.Data.SqlClient;

namespace PeltaRo.CapaDatos
{
    /// <summary>
    /// Data-access class for catalog, passenger and user lookups. Each public method is
    /// self-contained, opens and closes its own connection, and can be called in any order.
    /// </summary>
    public class Cls_Catalogos
    {
        #region Propiedades y Variables de Clase
        /// <summary>
        /// Created once in the constructor. Only its str_Cadena is read, and each method passes it
        /// to a new SqlConnection, so no connection stays open between calls.
        /// </summary>
        public Cls_Conexion clsDB;
        #endregion

        #region Constructor

        /// <summary>
        /// The only setup is building clsDB, so every method can run as soon as an instance exists.
        /// </summary>
        public Cls_Catalogos()
        {
            clsDB = new Cls_Conexion();
        }
        #endregion

        #region Métodos Públicos


        #region Comunes



        /// <summary>
        /// Acts as a connectivity probe. It runs the query but reads no rows, returns "Conectado"
        /// if opening and executing succeed, and returns an empty string on any exception.
        /// </summary>
        public string Cat_RutasSel()
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_Rutas", SqlCon);
                SqlDataReader dr = SqlComl.ExecuteReader();


                // The reader is left unread, so any rows are discarded when the connection closes;
                // only whether the query succeeded matters.
                SqlCon.Close();

                return "Conectado";
            }
            catch (Exception)
            {
                return "";

            }
        }
        /// <summary>
        /// Same probe as Cat_RutasSel but run against the Vw_Cat_Rutas view. It returns "Conectado"
        /// on success or an empty string on any exception.
        /// </summary>
        public string Vm_Cat_RutasSel()
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Cat_Rutas", SqlCon);
                SqlDataReader dr = SqlComl.ExecuteReader();


                SqlCon.Close();

                return "Conectado";
            }
            catch (Exception)
            {
                return "";

            }
        }

        /// <summary>
        /// Returns every row of Cat_GrupoRutas, each mapped through the Obj_GrupoRutas DataRow
        /// constructor. A failure and an empty table both give an empty list, so callers cannot
        /// tell them apart.
        /// </summary>
        public List<Obj_GrupoRutas> Cat_GrupoRutasSel()
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_GrupoRutas", SqlCon);
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                // Loading the reader into a DataTable before Close lets the rows outlive the
                // connection; mapping straight from the reader after Close would fail.
                dt.Load(dr);

                SqlCon.Close();

                List<Obj_GrupoRutas> TblListado = new List<Obj_GrupoRutas>();
                // Maps rows in query order, one entity per row. Zero rows give an empty list.
                for (int i = 0; dt.Rows.Count > i; i++)
                {
                    Obj_GrupoRutas item = new Obj_GrupoRutas(dt.Rows[i]);
                    TblListado.Add(item);
                }

                return TblListado;
            }
            catch (Exception)
            {
                return new List<Obj_GrupoRutas>();

            }
        }
        /// <summary>
        /// Returns the service places whose iFk_GrupoRutas equals the argument, typically a group
        /// id taken from Cat_GrupoRutasSel. No match or any exception gives an empty list.
        /// </summary>
        public List<Obj_LugarServicio> Cat_LugarServicioSel(int iFk_GrupoRutas)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_LugarServico where iFk_GrupoRutas = @iFk_GrupoRutas", SqlCon);
                // The value goes in as a typed Int parameter instead of being joined into the SQL
                // text, so the query text stays fixed whatever the input.
                SqlComl.Parameters.Add("@iFk_GrupoRutas", SqlDbType.Int);
                SqlComl.Parameters["@iFk_GrupoRutas"].Value = iFk_GrupoRutas;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                List<Obj_LugarServicio> TblListado = new List<Obj_LugarServicio>();
                for (int i = 0; dt.Rows.Count > i; i++)
                {
                    Obj_LugarServicio item = new Obj_LugarServicio(dt.Rows[i]);
                    TblListado.Add(item);
                }

                return TblListado;
            }
            catch (Exception)
            {
                return new List<Obj_LugarServicio>();

            }
        }
        /// <summary>
        /// This overload takes a service-place id and filters the vw_Cat_Rutas view, so it returns
        /// route objects instead of the connection probe of the parameterless Cat_RutasSel. No
        /// match or any exception gives an empty list.
        /// </summary>
        public List<Obj_Rutas> Cat_RutasSel(int iFk_LugarServicio)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from vw_Cat_Rutas where iFk_LugarServicio = @iFk_LugarServicio", SqlCon);
                SqlComl.Parameters.Add("@iFk_LugarServicio", SqlDbType.Int);
                SqlComl.Parameters["@iFk_LugarServicio"].Value = iFk_LugarServicio;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                List<Obj_Rutas> TblListado = new List<Obj_Rutas>();
                for (int i = 0; dt.Rows.Count > i; i++)
                {
                    Obj_Rutas item = new Obj_Rutas(dt.Rows[i]);
                    TblListado.Add(item);
                }

                return TblListado;
            }
            catch (Exception)
            {
                return new List<Obj_Rutas>();

            }
        }

        /// <summary>
        /// Looks up a single driver-user by the exact email value; no upper-casing is applied here,
        /// unlike Sys_UsuariosSel. It returns the first matching row, a default object when nothing
        /// matches, or a default object whose strMensaje holds the exception message on failure.
        /// </summary>
        public Obj_UsuarioChofer Cat_ChoferesUsuariosSel(string strEmail)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Cat_ChoferesUsuarios where vc_EmailUsuario = @vc_EmailUsuario", SqlCon);
                SqlComl.Parameters.Add("@vc_EmailUsuario", SqlDbType.VarChar);
                SqlComl.Parameters["@vc_EmailUsuario"].Value = strEmail;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                // Only the first row is used. If several rows share the email, the rest are
                // ignored, and which row comes first is not fixed because the query has no ORDER
                // BY.
                if (dt.Rows.Count > 0)
                {
                    Obj_UsuarioChofer objUsuarioChofer = new Obj_UsuarioChofer(dt.Rows[0]);


                    return objUsuarioChofer;
                }
                else
                {
                    // An empty Obj_UsuarioChofer means "not found". Callers can tell it from a
                    // failure only because strMensaje is set in the catch branch.
                    return new Obj_UsuarioChofer();
                }

            }
            catch (Exception ex)
            {
                return new Obj_UsuarioChofer() { strMensaje = ex.Message };

            }
        }
        /// <summary>
        /// Same lookup as the email version but keyed on iPk_Chofer, with the same results for a
        /// match, no match, or an exception.
        /// </summary>
        public Obj_UsuarioChofer Cat_ChoferUsuarioSel(int iPk_Chofer)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Cat_ChoferesUsuarios where iPk_Chofer = @iPk_Chofer", SqlCon);
                SqlComl.Parameters.Add("@iPk_Chofer", SqlDbType.Int);
                SqlComl.Parameters["@iPk_Chofer"].Value = iPk_Chofer;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_UsuarioChofer objUsuarioChofer = new Obj_UsuarioChofer(dt.Rows[0]);


                    return objUsuarioChofer;
                }
                else
                {
                    return new Obj_UsuarioChofer();
                }

            }
            catch (Exception ex)
            {
                return new Obj_UsuarioChofer() { strMensaje = ex.Message };

            }
        }
        /// <summary>
        /// Overload that returns every driver row linked to one iPk_Usuarios value. An exception is
        /// swallowed and gives an empty list, with no message passed back.
        /// </summary>
        public List<Obj_UsuarioChofer> Cat_ChoferesUsuariosSel(int iPk_Usuarios)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Cat_ChoferesUsuarios where iPk_Usuarios = @iPk_Usuarios", SqlCon);
                SqlComl.Parameters.Add("@iPk_Usuarios", SqlDbType.Int);
                SqlComl.Parameters["@iPk_Usuarios"].Value = iPk_Usuarios;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                // Both branches give an empty list when there are no rows; the loop alone would
                // give the same result.
                if (dt.Rows.Count > 0)
                {
                    List<Obj_UsuarioChofer> TblListado = new List<Obj_UsuarioChofer>();
                    for (int i = 0; dt.Rows.Count > i; i++)
                    {
                        Obj_UsuarioChofer item = new Obj_UsuarioChofer(dt.Rows[i]);
                        TblListado.Add(item);
                    }
                    return TblListado;
                }
                else
                {
                    return new List<Obj_UsuarioChofer>();
                }

            }
            catch (Exception)
            {
                return new List<Obj_UsuarioChofer>();

            }
        }
        /// <summary>
        /// Returns the whole Cat_Buses table, mapped row by row, or an empty list on any exception.
        /// </summary>
        public List<Obj_Buses> Cat_BusesSel()
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_Buses", SqlCon);
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                List<Obj_Buses> TblListado = new List<Obj_Buses>();
                for (int i = 0; dt.Rows.Count > i; i++)
                {
                    Obj_Buses item = new Obj_Buses(dt.Rows[i]);
                    TblListado.Add(item);
                }

                return TblListado;
            }
            catch (Exception)
            {
                return new List<Obj_Buses>();

            }
        }
        /// <summary>
        /// Looks up associates by card number in IT_Asociados and can return several rows for one
        /// number.
        /// </summary>
        public List<Obj_Asociados> IT_AsociadosSelCarnet(string strCarnet)
        {

            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from IT_Asociados where vc_Carnet = @vc_Carnet", SqlCon);
                // The Add call returns the new parameter, so the value is set in the same
                // statement.
                SqlComl.Parameters.Add("@vc_Carnet", SqlDbType.VarChar).Value = strCarnet;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();
                List<Obj_Asociados> TblListado = new List<Obj_Asociados>();
                for (int i = 0; dt.Rows.Count > i; i++)
                {
                    Obj_Asociados item = new Obj_Asociados(dt.Rows[i]);
                    TblListado.Add(item);
                }
                return TblListado;
            }
            catch (Exception)
            {

                // Unlike the other reads in this class, errors are rethrown, so connection or
                // mapping failures reach the caller instead of turning into an empty list.
                throw;
            }
           
        }
        /// <summary>
        /// Fetches one company from Cat_Empresas by primary key and returns a default Obj_Empresas
        /// both when none matches and on any exception, with no message attached.
        /// </summary>
        public Obj_Empresas Cat_EmpresasSelID(int iPK_Empresa)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_Empresas where iPk_Empresa = @iPk_Empresa", SqlCon);
                SqlComl.Parameters.Add("@iPk_Empresa", SqlDbType.Int);
                SqlComl.Parameters["@iPk_Empresa"].Value = iPK_Empresa;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_Empresas objEmpresa = new Obj_Empresas(dt.Rows[0]);
                    return objEmpresa;
                }
                else
                {
                    return new Obj_Empresas();
                }

            }
            catch (Exception)
            {
                return new Obj_Empresas();

            }
        }
        /// <summary>
        /// Finds a system user by email, ignoring case: both the column (via upper) and the
        /// argument (via ToUpper) are upper-cased, so mixed-case input matches a stored address in
        /// any case.
        /// </summary>
        public Obj_UsuarioChofer Sys_UsuariosSel(string strEmail)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Sys_Usuarios where upper(vc_Email) = @vc_Email", SqlCon);
                SqlComl.Parameters.Add("@vc_Email", SqlDbType.VarChar);
                // A null strEmail throws here; the catch then returns an object whose strMensaje
                // holds that exception's message.
                SqlComl.Parameters["@vc_Email"].Value = strEmail.ToUpper();
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_UsuarioChofer objUsuario = new Obj_UsuarioChofer(dt.Rows[0]);
                    return objUsuario;
                }
                else
                {
                    return new Obj_UsuarioChofer();
                }

            }
            catch (Exception ex)
            {
                return new Obj_UsuarioChofer() { strMensaje = ex.Message };

            }
        }
        /// <summary>
        /// Same user lookup keyed on iPk_Usuario. Results are mapped into Obj_UsuarioChofer, the
        /// same type used for driver rows.
        /// </summary>
        public Obj_UsuarioChofer Sys_UsuariosSel(int iPk_Usuario)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Vw_Sys_Usuarios where iPk_Usuario = @iPk_Usuario", SqlCon);
                SqlComl.Parameters.Add("@iPk_Usuario", SqlDbType.Int);
                SqlComl.Parameters["@iPk_Usuario"].Value = iPk_Usuario;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_UsuarioChofer objUsuario = new Obj_UsuarioChofer(dt.Rows[0]);
                    return objUsuario;
                }
                else
                {
                    return new Obj_UsuarioChofer();
                }

            }
            catch (Exception ex)
            {
                return new Obj_UsuarioChofer() { strMensaje = ex.Message };

            }
        }




        #endregion

        #region Pasajeros
        /// <summary>
        /// Another connectivity probe, against Cat_EstadoServicios. It returns "Conectado al
        /// Sistema" on success or an empty string on any exception, and ignores the rows
        /// themselves.
        /// </summary>
        public string Cat_EstadoServiciosSel()
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from Cat_EstadoServicios", SqlCon);
                SqlDataReader dr = SqlComl.ExecuteReader();



                SqlCon.Close();

                return "Conectado al Sistema";
            }
            catch (Exception ex)
            {
                return "";

            }

        }
        /// <summary>
        /// Finds a passenger by exact email match. The first matching row is mapped; no match gives
        /// a default object, and an exception gives a default object carrying the message in
        /// strMensaje.
        /// </summary>
        public Obj_TA_Pasajeros TA_PasajerosSel(string strEmail)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_Pasajeros where vc_Email = @vc_Email", SqlCon);
                SqlComl.Parameters.Add("@vc_Email", SqlDbType.VarChar);
                SqlComl.Parameters["@vc_Email"].Value = strEmail;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_TA_Pasajeros objPasajero = new Obj_TA_Pasajeros(dt.Rows[0]);


                    return objPasajero;
                }
                else
                {
                    return new Obj_TA_Pasajeros();
                }

            }
            catch (Exception ex)
            {
                return new Obj_TA_Pasajeros() { strMensaje = ex.Message };

            }
        }

        /// <summary>
        /// Same passenger lookup keyed on iPk_Pasajeros, with the same results for no match and for
        /// an exception.
        /// </summary>
        public Obj_TA_Pasajeros TA_PasajerosSel(int iPk_Pasajeros)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_Pasajeros where iPk_Pasajeros = @iPk_Pasajeros", SqlCon);
                SqlComl.Parameters.Add("@iPk_Pasajeros", SqlDbType.Int);
                SqlComl.Parameters["@iPk_Pasajeros"].Value = iPk_Pasajeros;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_TA_Pasajeros objPasajero = new Obj_TA_Pasajeros(dt.Rows[0]);


                    return objPasajero;
                }
                else
                {
                    return new Obj_TA_Pasajeros();
                }

            }
            catch (Exception ex)
            {
                return new Obj_TA_Pasajeros() { strMensaje = ex.Message };

            }
        }

        /// <summary>
        /// Passenger lookup by the vc_NumEmpleado column; the pattern is the same as the email and
        /// id overloads.
        /// </summary>
        public Obj_TA_Pasajeros TA_PasajerosSelDORVETRA(string vc_NumEmpleado)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_Pasajeros where vc_NumEmpleado = @vc_NumEmpleado", SqlCon);
                SqlComl.Parameters.Add("@vc_NumEmpleado", SqlDbType.VarChar);
                SqlComl.Parameters["@vc_NumEmpleado"].Value = vc_NumEmpleado;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    Obj_TA_Pasajeros objPasajero = new Obj_TA_Pasajeros(dt.Rows[0]);


                    return objPasajero;
                }
                else
                {
                    return new Obj_TA_Pasajeros();
                }

            }
            catch (Exception ex)
            {
                return new Obj_TA_Pasajeros() { strMensaje = ex.Message };

            }
        }
        /// <summary>
        /// Returns the first vehicle whose iFk_Chofer matches. Unlike most methods here it maps
        /// columns by position instead of through a DataRow constructor, so it depends on the
        /// column order of TA_Vehiculos.
        /// </summary>
        public Obj_TA_Vehiculos TA_VehiculoChoferSel(int iFk_Chofer)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_Vehiculos where iFk_Chofer = @iFk_Chofer", SqlCon);
                SqlComl.Parameters.Add("@iFk_Chofer", SqlDbType.Int);
                SqlComl.Parameters["@iFk_Chofer"].Value = iFk_Chofer;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    DataRow itemRow = dt.Rows[0];
                    // Reads positions 0, 7, 8 and 9 as id, plate, driver and active flag. A DBNull
                    // in a parsed column becomes an empty string, so the Parse call throws, and
                    // the catch returns an empty vehicle.
                    Obj_TA_Vehiculos objVehiculo = new Obj_TA_Vehiculos()
                    {
                        iPk_Vehiculo = int.Parse(itemRow[0].ToString()),
                        vc_Placa = itemRow[7].ToString(),
                        iFk_Chofer = int.Parse(itemRow[8].ToString()),
                        b_Activo = bool.Parse(itemRow[9].ToString())
                    };
                    return objVehiculo;
                }
                else
                {
                    return new Obj_TA_Vehiculos();
                }

            }
            catch (Exception ex)
            {
                // Any failure, whether connection, query or parsing, gives a default
                // Obj_TA_Vehiculos with no message, the same result as finding no vehicle.
                return new Obj_TA_Vehiculos();

            }
        }
        /// <summary>
        /// Reports whether at least one row in TA_VehiculosDisponibles references the vehicle. An
        /// exception also gives false, so an error looks the same as "not available".
        /// </summary>
        public Boolean TA_VehiculoDisponibleSel(int iFk_Vehiculo)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_VehiculosDisponibles where iFk_Vehiculo = @iFk_Vehiculo", SqlCon);
                SqlComl.Parameters.Add("@iFk_Vehiculo", SqlDbType.Int);
                SqlComl.Parameters["@iFk_Vehiculo"].Value = iFk_Vehiculo;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                return false;

            }
        }
        /// <summary>
        /// Loads the first fare row for a company. Fields are read by position 0 to 7: name,
        /// starting price and starting amount, distance rate and unit, time rate and unit.
        /// </summary>
        public Obj_TA_Tarifas TA_TarifasSel(int iFk_Empresa)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                SqlCommand SqlComl = new SqlCommand("Select * from TA_Tarifas where iFk_Empresa = @iFk_Empresa", SqlCon);
                SqlComl.Parameters.Add("@iFk_Empresa", SqlDbType.Int);
                SqlComl.Parameters["@iFk_Empresa"].Value = iFk_Empresa;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {
                    DataRow itemRow = dt.Rows[0];
                    // Each field is turned into text and parsed back. For example, a column
                    // holding 12.50 becomes "12.50" and then decimal 12.50; a null column gives an
                    // empty string, the parse throws, and the catch returns a default object.
                    Obj_TA_Tarifas objTarifas = new Obj_TA_Tarifas()
                    {
                        iPk_Tarifas = int.Parse(itemRow[0].ToString()),
                        vc_NombreTarifa = itemRow[1].ToString(),
                        d_PrecioInicial = decimal.Parse(itemRow[2].ToString()),
                        i_Inicial = int.Parse(itemRow[3].ToString()),
                        d_TarifaRecorrido = decimal.Parse(itemRow[4].ToString()),
                        i_Recorrido = int.Parse(itemRow[5].ToString()),
                        d_TarifaTiempo = decimal.Parse(itemRow[6].ToString()),
                        i_Tiempo = int.Parse(itemRow[7].ToString())
                    };
                    return objTarifas;
                }
                else
                {
                    return new Obj_TA_Tarifas();
                }

            }
            catch (Exception ex)
            {
                return new Obj_TA_Tarifas();

            }
        }
        /// <summary>
        /// Loads one company from TA_Empresas through the Obj_TA_Empresas DataRow constructor. No
        /// match or an exception gives a default object with no message.
        /// </summary>
        public Obj_TA_Empresas TA_EmpresasSel(int iFk_Empresa)
        {
            try
            {
                using SqlConnection SqlCon = new SqlConnection(clsDB.str_Cadena);
                SqlCon.Open();

                // The parameter is named @iFk_Empresa but is compared to the iPk_Empresa column,
                // so the argument is used as the company primary key.
                SqlCommand SqlComl = new SqlCommand("Select * from TA_Empresas where iPk_Empresa = @iFk_Empresa", SqlCon);
                SqlComl.Parameters.Add("@iFk_Empresa", SqlDbType.Int);
                SqlComl.Parameters["@iFk_Empresa"].Value = iFk_Empresa;
                SqlDataReader dr = SqlComl.ExecuteReader();

                DataTable dt = new DataTable();
                dt.Load(dr);

                SqlCon.Close();

                if (dt.Rows.Count > 0)
                {


                    Obj_TA_Empresas objEmpresa = new Obj_TA_Empresas(dt.Rows[0]);

                    return objEmpresa;
                }
                else
                {
                    return new Obj_TA_Empresas();
                }

            }
            catch (Exception ex)
            {
                return new Obj_TA_Empresas();

            }
        }
        /// <summary>
        /// Changes a passenger password through a stored procedure that receives both the current
        /// and the new password. It returns false when the procedure affects no rows or when any
        /// exception occurs, and true otherwise.
        /// </summary>
        public Boolean TA_PasajerosUpdPassword(int iPk_Pasajeros, string str_ClaveActual, string str_ClaveNueva)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                using (SqlCommand comm = new SqlCommand("usp_TA_PasajerosUpdPassword", conn))
                {

                    // With CommandType.StoredProcedure, the command text is taken as a procedure
                    // name and the three parameters are bound by name.
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@iPk_Pasajero", SqlDbType.Int).Value = iPk_Pasajeros;
                    comm.Parameters.Add("@vc_PasswordActual", SqlDbType.VarChar).Value = str_ClaveActual;
                    comm.Parameters.Add("@vc_Password", SqlDbType.VarChar).Value = str_ClaveNueva;

                    conn.Open();
                    // The server changes the row only when the current password matches it.
                    if (comm.ExecuteNonQuery() == 0) return false;
                    conn.Close();

                }
                // Only a count of exactly zero was treated as a failure above, so any other count,
                // including a negative one, reaches this true.
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }
        /// <summary>
        /// User-side version of the password change, calling usp_Sys_UsuariosUpdPassword with the
        /// same three-parameter shape and the same true/false rules.
        /// </summary>
        public Boolean Sys_UsuariosUpdPassword(int iPk_Usuario, string str_ClaveActual, string str_ClaveNueva)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                using (SqlCommand comm = new SqlCommand("usp_Sys_UsuariosUpdPassword", conn))
                {

                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@iPk_Usuario", SqlDbType.Int).Value = iPk_Usuario;
                    comm.Parameters.Add("@vc_PasswordActual", SqlDbType.VarChar).Value = str_ClaveActual;
                    comm.Parameters.Add("@vc_Password", SqlDbType.VarChar).Value = str_ClaveNueva;

                    conn.Open();
                    // As with the passenger update, a wrong current password changes no row.
                    if (comm.ExecuteNonQuery() == 0) return false;
                    conn.Close();

                }
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }
        /// <summary>
        /// Sends location, device identifier, device data and the app-enabled flag to
        /// usp_Sys_UsuariosUpdPermiso in one call.
        /// </summary>
        public Boolean Sys_UsuariosUpdPermiso(int iPk_Usuario, decimal d_Latitud, decimal d_Longitud, string vc_imei, string vc_DatosMovil, bool b_HabilitarApp)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                using (SqlCommand comm = new SqlCommand("usp_Sys_UsuariosUpdPermiso", conn))
                {

                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@iPk_Usuario", SqlDbType.Int).Value = iPk_Usuario;
                    comm.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = d_Latitud;
                    comm.Parameters.Add("@d_Longitud", SqlDbType.Decimal).Value = d_Longitud;
                    comm.Parameters.Add("@vc_imei", SqlDbType.VarChar).Value = vc_imei;
                    comm.Parameters.Add("@vc_DatosMovil", SqlDbType.VarChar).Value = vc_DatosMovil;
                    comm.Parameters.Add("@b_HabilitarApp", SqlDbType.Bit).Value = b_HabilitarApp;

                    conn.Open();
                    // The affected-row count is ignored here, so the method returns true even if
                    // the procedure matched no user.
                    comm.ExecuteNonQuery();
                    conn.Close();

                }
                // false comes only from an exception, for example a connection failure or a
                // parameter the procedure rejects.
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }
        /// <summary>
        /// Stores a device identifier for a passenger through a stored procedure. It returns true
        /// whenever the call completes, whatever the row count, and false on any exception.
        /// </summary>
        public Boolean TA_PasajerosUpdDispositivo(int iPk_Pasajeros, string str_DispositvoID)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                using (SqlCommand comm = new SqlCommand("usp_TA_PasajerosUpdDispositivo", conn))
                {

                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@iPk_Pasajero", SqlDbType.Int).Value = iPk_Pasajeros;
                    comm.Parameters.Add("@vc_DispositvoID", SqlDbType.VarChar).Value = str_DispositvoID;

                    conn.Open();
                    comm.ExecuteNonQuery();
                    conn.Close();

                }
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }
        /// <summary>
        /// User-side version of the device-identifier update, calling
        /// usp_Sys_UsuariosUpdDispositivo with the same rules: true when the call completes, false
        /// only on an exception.
        /// </summary>
        public Boolean Sys_UsuariosUpdDispositivo(int iPk_Usuario, string str_DispositvoID)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                using (SqlCommand comm = new SqlCommand("usp_Sys_UsuariosUpdDispositivo", conn))
                {

                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@iPk_Usuario", SqlDbType.Int).Value = iPk_Usuario;
                    comm.Parameters.Add("@vc_DispositvoID", SqlDbType.VarChar).Value = str_DispositvoID;

                    conn.Open();
                    // Because the using blocks dispose the command and the connection, the
                    // connection is released even if this call throws before Close runs.
                    comm.ExecuteNonQuery();
                    conn.Close();

                }
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        #endregion


        #endregion
    }
}
