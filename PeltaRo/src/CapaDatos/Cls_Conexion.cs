using System;

namespace PeltaRo.CapaDatos
{
    /// <summary>
    /// Holds the SQL Server connection string; each data class builds its own instance and opens a
    /// new connection per call.
    /// </summary>
    public class Cls_Conexion
    {
        /// <summary>
        /// Definición de Variables Globales
        /// </summary>
        public String str_Cadena;
        /// <summary>
        /// Constructor de la Clase Conexión a la Base de Datos de SQL Server
        /// </summary>
        public Cls_Conexion()
        {
            str_Cadena = "Data Source=db-server.example;Initial Catalog=db_app;Persist Security Info=True;User ID=db_app_user;Password=<password>";
            // The setting PELTARO_SQLSERVER, when present, names the server instead.
            string strServidor = Environment.GetEnvironmentVariable("PELTARO_SQLSERVER");
            if (!string.IsNullOrEmpty(strServidor))
                str_Cadena = new System.Data.SqlClient.SqlConnectionStringBuilder(str_Cadena) { DataSource = strServidor }.ConnectionString;
        }
    }
}
