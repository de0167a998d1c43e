/*
 * Holds a company's key, name and active flag, parsed from a DataRow.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_Empresas
    {
        public int iPk_Empresa { get; set; }
        public string vc_Empresa { get; set; }
        public bool b_Activo { get; set; }

        public Obj_Empresas(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_Empresas()
        {

        }

        /// <summary>
        /// Parse errors are caught and dropped, so the failing field and every later field keep
        /// their previous values.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Empresa = int.Parse(dr["iPk_Empresa"].ToString());
                vc_Empresa = dr["vc_Empresa"].ToString();
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
