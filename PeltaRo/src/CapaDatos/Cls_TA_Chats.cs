/*
 * Stores chat messages through the usp_TA_ChatsIns procedure and reads them back through
 * usp_TA_ChatsSel, mapping each row into an Obj_TA_Chats. Each call opens its own connection from
 * the string in clsDB, closes it after executing, and turns any exception into false or an empty
 * collection. Reads return an ObservableCollection, which raises change notifications as items are
 * added or removed.
 */
using System;
using System.Collections.ObjectModel;

namespace PeltaRo.CapaDatos
{
    public class Cls_TA_Chats
    {
        /// <summary>
        /// Definicion de la Clase de la Conexion del Proyecto
        /// </summary>
        public Cls_Conexion clsDB;
        /// <summary>
        /// Constructor de la Clase TA_Chats
        /// </summary>
        public Cls_TA_Chats()
        {
            // The connection string, with any server override taken from the environment, is fixed
            // here for the life of this instance.
            clsDB = new Cls_Conexion();
        }
        /// <summary>
        /// Envio del mensaje
        /// </summary>
        /// <param name="obj_Chat"></param>
        /// <returns></returns>
        public bool EnviarMensaje(CapaEntidad.Obj_TA_Chats obj_Chat)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena))
                {
                    using (System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_TA_ChatsIns", Conexion))
                    {
                        Comando.CommandType = System.Data.CommandType.StoredProcedure;

                        // The origin user, final user and service keys go with the message text;
                        // b_Cliente and b_Chofer are sent as Int parameters, not Bit.
                        Comando.Parameters.Add("@vc_Mensaje", System.Data.SqlDbType.VarChar).Value = obj_Chat.vc_Mensaje;
                        Comando.Parameters.Add("@iFk_UsuarioOrigen", System.Data.SqlDbType.Int).Value = obj_Chat.iFk_UsuarioOrigen;
                        Comando.Parameters.Add("@iFk_UsuarioFinal", System.Data.SqlDbType.Int).Value = obj_Chat.iFk_UsuarioFinal;
                        Comando.Parameters.Add("@iFk_Servicio", System.Data.SqlDbType.Int).Value = obj_Chat.iFk_Servicio;
                        Comando.Parameters.Add("@b_Cliente", System.Data.SqlDbType.Int).Value = obj_Chat.b_Cliente;
                        Comando.Parameters.Add("@b_Chofer", System.Data.SqlDbType.Int).Value = obj_Chat.b_Chofer;
                        Conexion.Open();
                        Comando.ExecuteNonQuery();
                        Conexion.Close();
                    }
                }
                // Reaching this line means ExecuteNonQuery did not throw; the affected-row count
                // is not checked.
                return true;
            }
            catch (Exception)
            {

                // Any failure, including a failed open, returns false.
                return false;
            }
        }
        /// <summary>
        /// Seleccionar los Mensajes desde la base segun el criterio
        /// </summary>
        /// <param name="str_Criterio"></param>
        /// <param name="iPk_Dato"></param>
        /// <returns></returns>
        public ObservableCollection<CapaEntidad.Obj_TA_Chats> TA_ChatsSel(string str_Criterio,int iPk_Dato)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(clsDB.str_Cadena);
                Conexion.Open();
                System.Data.SqlClient.SqlCommand Comando = new System.Data.SqlClient.SqlCommand("usp_TA_ChatsSel", Conexion);
                Comando.CommandType = System.Data.CommandType.StoredProcedure;
                Comando.Parameters.Add("@vc_Criterio", System.Data.SqlDbType.VarChar);
                Comando.Parameters.Add("@iPk_Dato", System.Data.SqlDbType.Int);
                // The criterion and iPk_Dato are passed unchanged; which messages they select is
                // decided by usp_TA_ChatsSel.
                Comando.Parameters["@vc_Criterio"].Value = str_Criterio;
                Comando.Parameters["@iPk_Dato"].Value = iPk_Dato;
                System.Data.SqlClient.SqlDataReader Dr = Comando.ExecuteReader();
                System.Data.DataTable Tabla = new System.Data.DataTable();
                Tabla.Load(Dr);
                Conexion.Close();
                ObservableCollection<CapaEntidad.Obj_TA_Chats> Lista = new ObservableCollection<CapaEntidad.Obj_TA_Chats>();
                // Rows are added in the order the procedure returns them; an empty result and a
                // failed call both give an empty collection.
                for (int i = 0; i < Tabla.Rows.Count; i++)
                {

                    CapaEntidad.Obj_TA_Chats obj_Chat = new CapaEntidad.Obj_TA_Chats(Tabla.Rows[i]);

                    Lista.Add(obj_Chat);
                }
                return Lista;

            }
            catch (Exception)
            {

                return new ObservableCollection<CapaEntidad.Obj_TA_Chats>();
            }
        }
    }
}
