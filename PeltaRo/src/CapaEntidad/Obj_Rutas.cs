/*
 * Holds a route with its schedule time, capacity and location name, read from a DataRow. It also
 * builds a combo label from these values.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_Rutas
    {
        public int iPk_Ruta { get; set; }
        public int iFk_LugarServicio { get; set; }
        public bool b_Activa { get; set; }
        public string vc_CodRuta { get; set; }
        public string vc_Formato { get; set; }
        public DateTime dt_Hora { get; set; }
        public int i_Capacidad { get; set; }
        public string vc_LugarServicio { get; set; }
        public string strCombo { get; set; }  

        /// <summary>
        /// The catch discards errors, so a row that fails partway leaves strCombo null, because the
        /// label is built last.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_Ruta = int.Parse(dr["iPk_Ruta"].ToString());
                iFk_LugarServicio = int.Parse(dr["iFk_LugarServicio"].ToString());
                b_Activa = bool.Parse(dr["b_Activa"].ToString());
                vc_CodRuta = dr["vc_CodRuta"].ToString();
                vc_Formato = dr["vc_Formato"].ToString();
                dt_Hora = DateTime.Parse(dr["dt_Hora"].ToString());
                i_Capacidad = int.Parse(dr["i_Capacidad"].ToString());
                vc_LugarServicio = dr["vc_LugarServicio"].ToString();
                // Same layout as the label in Obj_Marcas. For example, code "R2", location
                // "Centro", format "Vuelta" at 17:45 give "R2 - Centro - Vuelta - 17:45". The date
                // part of dt_Hora is dropped.
                strCombo = vc_CodRuta + " - " + vc_LugarServicio + " - " + vc_Formato + " - "+ dt_Hora.ToString("HH:mm");
            }
            catch
            {

            }
        }

        public Obj_Rutas(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_Rutas()
        {

        }
    }
}
