/*
 * Represents a bus loaded from a DataRow and builds a display label from its plate and model.
 */
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_Buses
    {
        public int iPk_Buses { get; set; }
        public string vc_Placa { get; set; }
        public string vc_Modelo { get; set; }
        public int i_Capacidad { get; set; }
        public string vc_ComboBuses { get; set; }

        /// <summary>
        /// Failures are swallowed both here and inside Iniciar, so a bad row yields a partly filled
        /// object instead of an exception.
        /// </summary>
        public Obj_Buses(DataRow dr)
        {
            try
            {
                Iniciar(dr);
            }
            catch
            {

            }
        }
        public Obj_Buses()
        {
            
        }

        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Buses = int.Parse(dr["iPk_Buses"].ToString());
                vc_Modelo = dr["vc_Modelo"].ToString();
                vc_Placa = dr["vc_Placa"].ToString();
                i_Capacidad = int.Parse(dr["i_Capacidad"].ToString());
                // Set only if every earlier parse succeeds. For example, plate "ABC123" and model
                // "Coaster" give "ABC123-Coaster".
                vc_ComboBuses = vc_Placa + "-" + vc_Modelo;
            }
            catch
            {

            }
        }

    }
}
