/*
 * Holds a company name with its latitude and longitude, parsed from a DataRow.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_TA_Empresas
    {
        public int iPk_Empresa { get; set; }
        public string vc_NombreEmpresa { get; set; }
        public decimal d_LatitudEmpresa { get; set; }
        public decimal d_LongitudEmpresa { get; set; }

        public Obj_TA_Empresas(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_TA_Empresas()
        {

        }

        /// <summary>
        /// A failure is swallowed. For example, a null latitude gives an empty string and
        /// decimal.Parse throws, so both coordinates stay 0 on a new instance while the key and
        /// name keep what was read.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Empresa = int.Parse(dr["iPk_Empresa"].ToString());
                vc_NombreEmpresa = dr["vc_NombreEmpresa"].ToString();
                d_LatitudEmpresa = decimal.Parse(dr["d_LatitudEmpresa"].ToString());
                d_LongitudEmpresa = decimal.Parse(dr["d_LongitudEmpresa"].ToString());
            }
            catch (Exception)
            {

            }



        }
    }
}
