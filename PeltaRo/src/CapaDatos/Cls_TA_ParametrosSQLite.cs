using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;

namespace PeltaRo.CapaDatos
{
    /// <summary>
    /// Local settings store on the device, kept in one SQLite table through SQLite-net.
    /// </summary>
    public class Cls_TA_ParametrosSQLite : SQLite.SQLiteConnection
    {
        /// <summary>
        /// Constructor de la Clase de Parametros
        /// </summary>
        /// <param name="path"></param>
        public Cls_TA_ParametrosSQLite(string path) : base(path, true)
        {
            CrearTabla();
        }
        /// <summary>
        /// Crear la Tabla
        /// </summary>
        private void CrearTabla()
        {
            // CreateTable creates the table if missing and adds new columns to an existing one, so
            // it is safe on every start.
            CreateTable<Obj_TA_ParametrosSQLite>();
        }
        /// <summary>
        /// Obtener los Parámetros de configuración
        /// </summary>
        /// <returns></returns>
        public List<Obj_TA_ParametrosSQLite> ObtenerParametros()
        {
            try
            {
                // A failed read returns an empty list, which callers cannot tell apart from no
                // saved settings.
                return new List<Obj_TA_ParametrosSQLite>(Table<Obj_TA_ParametrosSQLite>().ToList());
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                return new List<Obj_TA_ParametrosSQLite>();
            }
        }
        /// <summary>
        /// Actualizar Parámetros Iniciales
        /// </summary>
        /// <param name="obj_TA"></param>
        /// <returns></returns>
        public bool ActualizarParametroInicial(Obj_TA_ParametrosSQLite obj_TA)
        {
            try
            {
                // With no WHERE clause, every row is updated; when the table has no row yet,
                // nothing is saved and true is still returned.
                String strQuery = "update TA_Parametros set iFk_UsuarioChofer = ?, iFk_UsuarioCliente = ?, b_Chofer = ?, b_Validacion = ?";
                // Values bind to the ? marks by position, so this array must keep the same order
                // as the columns in the query.
                object[] aoParam = new object[] { obj_TA.iFk_UsuarioChofer, obj_TA.iFk_UsuarioCliente, obj_TA.b_Chofer, obj_TA.b_Validacion };
                Execute(strQuery, aoParam);
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }
        /// <summary>
        /// Guarda la sesión: inserta la fila cuando la tabla no tiene ninguna, y si no la
        /// actualiza con ActualizarParametroInicial.
        /// </summary>
        public bool GuardarParametroInicial(Obj_TA_ParametrosSQLite obj_TA)
        {
            try
            {
                if (Table<Obj_TA_ParametrosSQLite>().Count() == 0)
                    return Insert(obj_TA) == 1;
                return ActualizarParametroInicial(obj_TA);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Actualización del Servicio Actual
        /// </summary>
        /// <param name="obj_TA"></param>
        /// <returns></returns>
        public bool ActualizarServicioActivo(Obj_TA_ParametrosSQLite obj_TA)
        {
            try
            {
                // Updates only the active-service columns, leaving user settings untouched; it
                // likewise touches every row and needs one to exist.
                String strQuery = "update TA_Parametros set iFk_ServicioActivo = ?, d_Distancia = ?, d_LatitudFinal = ?, d_LongitudFinal = ? " ;
                object[] aoParam = new object[] { obj_TA.iFk_ServicioActivo, obj_TA.d_Distancia, obj_TA.d_LatitudFinal, obj_TA.d_LongitudFinal };
                Execute(strQuery, aoParam);
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

    }
}
