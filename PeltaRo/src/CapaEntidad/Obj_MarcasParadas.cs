/*
 * Holds one stop on a trip, with its time, its coordinates and the trip key, filled from a
 * DataRow.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_MarcasParadas
    {
        public int iPk_MarcaParada;
        public DateTime dt_FechaParada;
        public decimal d_Longitud;
        public decimal d_Latitud;
        public int iFk_Marcas;

        public Obj_MarcasParadas()
        {

        }

        public Obj_MarcasParadas(DataRow dr)
        {
            Iniciar(dr);
        }

        /// <summary>
        /// Any failure is swallowed. Because iFk_Marcas is read last, a bad coordinate leaves the
        /// trip key at 0 on a new instance.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_MarcaParada = int.Parse(dr["iPk_MarcaParada"].ToString());
                dt_FechaParada = DateTime.Parse(dr["dt_FechaParada"].ToString());
                d_Longitud = decimal.Parse(dr["d_Longitud"].ToString());
                d_Latitud = decimal.Parse(dr["d_Latitud"].ToString());
                iFk_Marcas = int.Parse(dr["iFk_Marcas"].ToString());
            }
            catch
            {

            }
        }

    }
}
