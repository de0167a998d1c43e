/*
 * Describes an available vehicle entry with position, time and state fields. Iniciar reads only
 * the key and the coordinates from a DataRow.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_TA_VehiculosDisponibles
    {
        public int iPk_Disponibles { get; set; }
        public int iFk_Vehiculo { get; set; }
        public int iFk_ChoferActual { get; set; }
        public decimal d_Latitud { get; set; }
        public decimal d_Longitud { get; set; }
        public DateTime dt_Fecha { get; set; }
        public int iFk_Estado { get; set; }

        /// <summary>
        /// The vehicle, driver, date and state fields stay at their defaults after loading. Errors
        /// are swallowed, so a bad coordinate leaves the position at 0.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Disponibles = int.Parse(dr["iPk_Disponibles"].ToString());

                d_Latitud = decimal.Parse(dr["d_Latitud"].ToString());
                d_Longitud = decimal.Parse(dr["d_Longitud"].ToString());
            }
            catch (Exception)
            {


            }
        }

        public Obj_TA_VehiculosDisponibles() { }
        public Obj_TA_VehiculosDisponibles(DataRow dr)
        {
            Iniciar(dr);
        }
    }
}
