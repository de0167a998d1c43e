/*
 * Holds a user who can act as a chofer, combining chofer fields, linked user account fields and
 * device data. Two loaders read different column sets. Iniciar expects a chofer row joined with
 * its user account, while IniciarChofer expects a single user row. The DataRow constructor uses
 * IniciarChofer and swallows its errors.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_UsuarioChofer
    {
        public int iPk_Chofer;
        public string vc_Chofer;
        public string vc_Apellidos;
        public string vc_Identificacion;
        public string vc_Email;
        public string vc_Telefono;
        public bool b_Activo;
        public int iPK_Usuarios;
        public string vc_EmailUsuario;
        public string vc_Password;
        public string vc_NombreUsuario;
        public string vc_ApellidosUsuario;
        public bool b_ActivoUsuario;
        public int iFk_Roles;
        public string strMensaje;
        public string strCombo;

        public int iPk_Usuario;
        public string vc_TipoUsuario;
        public string vc_Nombre; 
        public int iFk_TipoUsuario;
        public string vc_Usuario;
        public int iPk_Taxi;
        public string vc_Placa;
        public bool b_HabilitarApp;
        public string vc_imei;
		public string vc_DatosMovil;
        public string vc_DispositivoID;

        public Obj_UsuarioChofer()
        {

        }
        public Obj_UsuarioChofer(DataRow dr)
        {
            try
            {
                IniciarChofer(dr);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Failures are ignored silently. strCombo is built right after the two name columns, so it
        /// is set even if a later column is missing. For example, "A" and "B C" give "A B C".
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {

                iPk_Chofer = int.Parse(dr["iPk_Chofer"].ToString());
                vc_Chofer= dr["vc_Chofer"].ToString();
                vc_Apellidos=dr["vc_Apellidos"].ToString();
                strCombo = vc_Chofer + " " + vc_Apellidos;
                vc_Identificacion=dr["vc_Identificacion"].ToString();
                vc_Email= dr["vc_Email"].ToString();
                vc_Telefono = dr["vc_Telefono"].ToString();
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
                iPK_Usuarios=int.Parse(dr["iPK_Usuarios"].ToString());
                vc_EmailUsuario=dr["vc_EmailUsuario"].ToString();
                vc_Password=dr["vc_Password"].ToString();
                vc_NombreUsuario=dr["vc_NombreUsuario"].ToString();
                vc_ApellidosUsuario=dr["vc_ApellidosUsuario"].ToString();
                b_ActivoUsuario= bool.Parse(dr["b_ActivoUsuario"].ToString());
                iFk_Roles= int.Parse(dr["iFk_Roles"].ToString());
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike Iniciar, this method rethrows, but the DataRow constructor catches the exception.
        /// Fields assigned before the failure keep their values.
        /// </summary>
        public void IniciarChofer(DataRow dr)
        {
            try
            {
                iPk_Usuario = int.Parse(dr["iPk_Usuario"].ToString());
                // The same user key fills both iPk_Usuario and iPk_Chofer, so iPk_Chofer holds a
                // value after either loader.
                iPk_Chofer = int.Parse(dr["iPk_Usuario"].ToString());
                iFk_TipoUsuario = int.Parse(dr["iFk_TipoUsuario"].ToString());
                // This loader fills vc_Usuario and vc_Nombre, while Iniciar fills vc_Chofer and
                // vc_NombreUsuario instead. Which fields hold data depends on the loader used.
                vc_Usuario = dr["vc_Usuario"].ToString();
                vc_Password = dr["vc_Password"].ToString();
                vc_Nombre = dr["vc_Nombre"].ToString();
                vc_Apellidos = dr["vc_Apellidos"].ToString();
                vc_Telefono = dr["vc_Telefono"].ToString();
                vc_Email = dr["vc_Email"].ToString();
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
                b_HabilitarApp = bool.Parse(dr["b_HabilitarApp"].ToString());
                vc_imei = dr["vc_imei"].ToString();
                vc_DatosMovil = dr["vc_DatosMovil"].ToString();
                // A null device id is stored as an empty string. A row without this column makes
                // the indexer throw, and that exception goes to the caller.
                if (dr["vc_DispositvoID"] == DBNull.Value)
                {
                    vc_DispositivoID= "";
                }
                else
                {
                    vc_DispositivoID = dr["vc_DispositvoID"].ToString();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
