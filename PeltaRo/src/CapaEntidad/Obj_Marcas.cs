/*
 * Describes one trip record joined with route, location and group data, read from a DataRow in a
 * fixed order. The open or closed state comes from whether the end date column holds text, and a
 * combo label is composed from the route fields. Unlike most loaders here, Iniciar has no try
 * block, so any parse error reaches the caller.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_Marcas
    {
        public int iPk_Marcas;
        public DateTime dt_FechaInicio;

        public int iFk_Ruta;
        public int iFk_Chofer;

        public int iFk_Bus;
        public DateTime dt_FechaFinal;
        public bool b_Cierre;
        public bool b_Activa;
        public string vc_Placa;
        public string vc_Modelo;
        public string vc_Chofer;
        public string vc_Apellidos;
        public string vc_Identificacion;
        public string vc_CodRuta;
        public string vc_Formato;
        public DateTime dt_Hora;
        public int i_Capacidad;
        public int iPk_LugarServicio;

        public string vc_LugarServicio;
        public string vc_ComboRuta;
        public string vc_ComboChofer;
        public int iPk_GrupoRutas;
        public string vc_GrupoRutas;
        public Obj_Marcas()
        {

        }

        public Obj_Marcas(DataRow dr)
        {
            Iniciar(dr);
        }

        public void Iniciar(DataRow dr)
        {

            iPk_Marcas = int.Parse(dr["iPk_Marcas"].ToString());
            dt_FechaInicio = DateTime.Parse(dr["dt_FechaInicio"].ToString());
            iFk_Ruta = int.Parse(dr["iFk_Ruta"].ToString());
            iFk_Chofer = int.Parse(dr["iFk_Chofer"].ToString());
            iFk_Bus = int.Parse(dr["iFk_Bus"].ToString());
            vc_CodRuta = dr["vc_CodRuta"].ToString();
            vc_LugarServicio = dr["vc_LugarServicio"].ToString();
            vc_Formato = dr["vc_Formato"].ToString();
            dt_Hora = DateTime.Parse(dr["dt_Hora"].ToString());
            // Example: code "R1", location "Planta", format "Ida" and time 06:30 give "R1 - Planta
            // - Ida - 06:30". HH is the 24-hour clock.
            vc_ComboRuta = vc_CodRuta + " - " + vc_LugarServicio + " - " + vc_Formato + " - "+ dt_Hora.ToString("HH:mm") ;
            vc_GrupoRutas = dr["vc_GrupoRutas"].ToString();
            // A DBNull end date becomes an empty string, which marks the record as open. In that
            // case dt_FechaFinal keeps its default value.
            if (dr["dt_FechaFinal"].ToString() == "")
            {
                b_Cierre = false;
                b_Activa = true;

            }
            else
            {

                b_Cierre = true;
                b_Activa = false;

                dt_FechaFinal = DateTime.Parse(dr["dt_FechaFinal"].ToString());
            }
            // These keys are read after the open/closed flags, so a failure here reaches the
            // caller with those flags already set.
            iPk_GrupoRutas = int.Parse(dr["iPk_GrupoRutas"].ToString());
            iPk_LugarServicio = int.Parse(dr["iPk_LugarServicio"].ToString());

        }

    }
}
