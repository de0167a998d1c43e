/*
 * Holds a route group's key, name and active flag, read from a DataRow by Iniciar.
 */
using System.Data;

namespace PeltaRo.CapaEntidad
{
  public  class Obj_GrupoRutas
    {
        public int iPk_GrupoRutas { get; set; }
        public string vc_GrupoRutas { get; set; }
        public bool b_Activo { get; set; }

        /// <summary>
        /// The empty catch stops filling silently on a missing column or a bad value. b_Activo
        /// needs text that bool.Parse accepts, such as "True".
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_GrupoRutas = int.Parse(dr["iPk_GrupoRutas"].ToString());
                vc_GrupoRutas = dr["vc_GrupoRutas"].ToString();
                b_Activo = bool.Parse(dr["b_Activo"].ToString());
            }
            catch
            {

            }

        }

        public Obj_GrupoRutas(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_GrupoRutas()
        {

        }
    }
}
