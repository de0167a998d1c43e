/*
 * Records one passenger entry on a trip, with its time, coordinates and passenger details, parsed
 * from a DataRow. A null associate key becomes 0, and a short hour:minute string is derived from
 * the registration time. Every other failure reaches the caller through the rethrow.
 */
using System;
using System.Data;
namespace PeltaRo.CapaEntidad
{
    public class Obj_MarcasAsociados
    {
        public int iPk_MarcaAsociado;
        public int iFk_Marcas;
        public int iFk_Asociados;
        public DateTime dt_FechaRegistro;
        public bool b_SinRegistro;
        public string vc_NombreAsociado;
        public string vc_CarnetAsociado;

        public decimal d_Latitud;
        public decimal d_Longitud;
        public string vc_Pasajero;
        public string vc_Carnet;
        public string vc_Hora;

        public Obj_MarcasAsociados(DataRow dr)
        {
            Iniciar(dr);
        }
        public Obj_MarcasAsociados()
        {

        }

        public void Iniciar(DataRow dr)
        {
            try
            {
                iPk_MarcaAsociado = int.Parse(dr["iPk_MarcaAsociado"].ToString());
                iFk_Marcas = int.Parse(dr["iFk_Marcas"].ToString());
                // The value is compared with DBNull directly because int.Parse on its empty text
                // would throw. 0 then stands for no associate.
                if (dr["iFk_Asociados"] == DBNull.Value)
                {
                    iFk_Asociados = 0;
                }
                else
                {
                    iFk_Asociados = int.Parse(dr["iFk_Asociados"].ToString());
                }
                // This is parsed before the flag and the coordinates, so vc_Hora, built last,
                // always reflects this value when the method completes.
                dt_FechaRegistro = DateTime.Parse(dr["dt_FechaRegistro"].ToString());
                b_SinRegistro = bool.Parse(dr["b_SinRegistro"].ToString());
                vc_NombreAsociado = dr["vc_NombreAsociado"].ToString();
                vc_CarnetAsociado = dr["vc_CarnetAsociado"].ToString();
                // decimal.Parse uses the current culture, so whether a coordinate such as "9.93"
                // parses depends on that culture's decimal separator.
                d_Latitud = decimal.Parse(dr["d_Latitud"].ToString());
                d_Longitud = decimal.Parse(dr["d_Longitud"].ToString());
                vc_Pasajero = dr["vc_Pasajero"].ToString();
                vc_Carnet = dr["vc_Carnet"].ToString();
                // Minutes are zero-padded: 7:05 stays "7:05".
                vc_Hora = dt_FechaRegistro.Hour.ToString() +":" + dt_FechaRegistro.Minute.ToString("00");
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
