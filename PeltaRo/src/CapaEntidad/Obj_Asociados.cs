/*
 * Holds one associate record and fills it from a DataRow, either through the DataRow constructor
 * or by calling Iniciar on an empty instance. Text columns are copied through ToString, while the
 * numeric and flag columns are parsed from their text form.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_Asociados
    {
        public int iPk_Asociado { get; set; }
        public string vc_Identificacion { get; set; }
        public string vc_Asociado { get; set; }
        public string vc_Carnet { get; set; }
        public string vc_Email { get; set; }
        public string vc_Telefono { get; set; }
        public int iFk_Empresa { get; set; }
        public int iFk_GrupoRutas { get; set; }
        public bool b_Activo { get; set; }

        public Obj_Asociados(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_Asociados()
        {
          
        }

        /// <summary>
        /// A missing column or an unparsable value reaches the caller because the catch rethrows.
        /// Fields assigned before the failure keep their new values.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Asociado = int.Parse(dr["iPk_Asociado"].ToString());
                vc_Identificacion = dr["vc_Identificacion"].ToString();
                vc_Asociado = dr["vc_Asociado"].ToString();
                vc_Carnet = dr["vc_Carnet"].ToString();
                vc_Email = dr["vc_Email"].ToString();
                vc_Telefono = dr["vc_Telefono"].ToString();
                iFk_Empresa = int.Parse(dr["iFk_Empresa"].ToString());
                iFk_GrupoRutas = int.Parse(dr["iFk_GrupoRutas"].ToString());
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
