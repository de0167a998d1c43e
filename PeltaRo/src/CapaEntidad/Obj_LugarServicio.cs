/*
 * Holds a service location with its active flag and the route group key it carries, filled from a
 * DataRow.
 */
using System.Data;
namespace PeltaRo.CapaEntidad
{
    public class Obj_LugarServicio
    {

        public int iPk_LugarServicio { get; set; }
        public string vc_LugarServicio { get; set; }
        public bool b_Activo { get; set; }
        public int iFk_GrupoRutas { get; set; }

        public Obj_LugarServicio()
        {

        }
        public Obj_LugarServicio(DataRow dr)
        {
            Iniciar(dr);
        }
        /// <summary>
        /// Errors are swallowed. If the flag fails to parse, iFk_GrupoRutas is never read and stays
        /// 0 on a new instance.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_LugarServicio = int.Parse(dr["iPk_LugarServicio"].ToString());
                vc_LugarServicio = dr["vc_LugarServicio"].ToString();
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
                iFk_GrupoRutas= int.Parse( dr["iFk_GrupoRutas"].ToString());
            }
            catch
            {

            }
        }
    }
}
