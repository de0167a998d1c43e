/*
 * Holds a tariff with a starting price and two further rates, each paired with an integer field,
 * plus an optional company key read from a DataRow. Only the parameterless constructor exists, so
 * callers create an instance and then call Iniciar.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad

{
    public class Obj_TA_Tarifas
    {
        public int iPk_Tarifas;
        public string vc_NombreTarifa;
        public decimal d_PrecioInicial;
        public int i_Inicial;        
        public decimal d_TarifaRecorrido;
        public int i_Recorrido;
        public decimal d_TarifaTiempo;
        public int i_Tiempo;
        public int iFk_Empresa;



        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Tarifas = int.Parse(dr["iPk_Tarifas"].ToString());
                vc_NombreTarifa = dr["vc_NombreTarifa"].ToString();
                d_PrecioInicial = decimal.Parse(dr["d_PrecioInicial"].ToString());
                i_Inicial = int.Parse(dr["i_Inicial"].ToString());
                d_TarifaRecorrido = decimal.Parse(dr["d_TarifaRecorrido"].ToString());
                i_Recorrido = int.Parse(dr["i_Recorrido"].ToString());
                d_TarifaTiempo = decimal.Parse(dr["d_TarifaTiempo"].ToString());
                i_Tiempo = int.Parse(dr["i_Tiempo"].ToString());

                // A null company key becomes 0. Any other parse failure, including a null price,
                // reaches the caller through the rethrow.
                if (dr["iFk_Empresa"] != DBNull.Value )
                {
                    iFk_Empresa = int.Parse(dr["iFk_Empresa"].ToString());
                }
                else
                {
                    iFk_Empresa = 0;
                }



            }
            catch (Exception)
            {

                throw;
            }
        }

        public Obj_TA_Tarifas()
        {
        }
    }
}
