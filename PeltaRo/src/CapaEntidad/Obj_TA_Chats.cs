/*
 * Holds one chat message between an origin user and a final user, linked to a service key. It also
 * carries the b_Cliente and b_Chofer flags and the vc_Cliente and vc_Chofer names, all filled from
 * a DataRow.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_TA_Chats
    {
        public int iPk_Chat { get; set; }
        public string vc_Mensaje { get; set; }
        public DateTime dt_FechaHoraChat { get; set; }
        public int iFk_UsuarioOrigen { get; set; }
        public int iFk_UsuarioFinal { get; set; }
        public int iFk_Servicio { get; set; }
        public bool b_Cliente { get; set; }
        public bool b_Chofer { get; set; }
        public string vc_Chofer { get; set; }
        public string vc_Cliente { get; set; }

        public Obj_TA_Chats(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_TA_Chats()
        {

        }

        /// <summary>
        /// Errors are dropped silently. A bad date or key leaves the remaining fields at their
        /// defaults, including the two names, which are read last.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Chat = int.Parse(dr["iPk_Chat"].ToString());
                vc_Mensaje = dr["vc_Mensaje"].ToString();
                // DateTime.Parse reads the column's text with the current culture, so the column's
                // string form and that culture must agree.
                dt_FechaHoraChat = DateTime.Parse(dr["dt_FechaHoraChat"].ToString());
                iFk_UsuarioOrigen = int.Parse(dr["iFk_UsuarioOrigen"].ToString());
                iFk_UsuarioFinal = int.Parse(dr["iFk_UsuarioFinal"].ToString());
                iFk_Servicio = int.Parse(dr["iFk_Servicio"].ToString());
                b_Cliente = bool.Parse(dr["b_Cliente"].ToString());
                b_Chofer = bool.Parse(dr["b_Chofer"].ToString());
				vc_Cliente = dr["vc_Cliente"].ToString();
                vc_Chofer = dr["vc_Chofer"].ToString();
			}
			catch (Exception)
            {

                
            
            }



        }


    }


}
