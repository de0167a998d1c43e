using System;
using System.Collections.Generic;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    /// <summary>
    /// One turn of a scheduled request: the driver and vehicle that serve it, the turn number the
    /// server gives it and the requested date and time.
    /// </summary>
    public class Obj_TA_ServiciosDetalle
    {
        public int iFk_Chofer { get; set; }
        public int iFk_Vehiculo { get; set; }
        public string vc_Turno { get; set; }
        public DateTime dt_FechaHoraSolicitada { get; set; }

        public Obj_TA_ServiciosDetalle()
        {
        }

        public Obj_TA_ServiciosDetalle(DataRow dr)
        {
            iFk_Chofer = int.Parse(dr["iFk_Chofer"].ToString());
            iFk_Vehiculo = int.Parse(dr["iFk_Vehiculo"].ToString());
            vc_Turno = dr["vc_Turno"].ToString();
            dt_FechaHoraSolicitada = DateTime.Parse(dr["dt_FechaHoraSolicitada"].ToString());
        }
    }

    /// <summary>
    /// The turns of a request; NewRow appends an empty one.
    /// </summary>
    public class Obj_TA_ServiciosDetalleLista : List<Obj_TA_ServiciosDetalle>
    {
        public Obj_TA_ServiciosDetalle NewRow()
        {
            Obj_TA_ServiciosDetalle detalle = new Obj_TA_ServiciosDetalle();
            Add(detalle);
            return detalle;
        }
    }
}
