/*
 * Holds a passenger profile with contact data, location, company key and a travel flag, read from
 * a DataRow. Three columns are optional inside Iniciar and have their own fallbacks. Any other
 * failure is rethrown by Iniciar and then dropped by the DataRow constructor.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    public class Obj_TA_Pasajeros
    {
        public int iPK_Pasajeros;
        public string vc_Nombre;
        public string vc_Apellidos;
        public string vc_Telefono;
        public string vc_Direccion;
        public string vc_Informacion;
        public string vc_Email;
        public decimal d_Latitud;
        public decimal d_Longitud;
        public string vc_Ubicacion;
        public int iFk_Empresa;
        public string vc_Cedula;
        public string vc_NumEmpleado;
        public int i_UPI;
        public string vc_Password;
        public string strMensaje;
        public bool b_AutorizadoViaje;
        public Obj_TA_Pasajeros()
        {
        }
        /// <summary>
        /// Because this constructor catches the exception from Iniciar, building from a bad row
        /// gives a partly filled object. Calling Iniciar directly surfaces the error instead.
        /// </summary>
        public Obj_TA_Pasajeros(DataRow dr)
        {
            try
            {

                Iniciar(dr);
            }
            catch
            {

            }
        }


        public void Iniciar(DataRow dr)
        {
            try
            {

                iPK_Pasajeros = int.Parse(dr["iPK_Pasajeros"].ToString());
                vc_Nombre = dr["vc_Nombre"].ToString();
                vc_Apellidos = dr["vc_Apellidos"].ToString();
                vc_Telefono = dr["vc_Telefono"].ToString();
                vc_Email = dr["vc_Email"].ToString();
                vc_Password = dr["vc_Password"].ToString();

                // The DataRow indexer throws for a column the table lacks, so this fallback covers
                // result sets without the employee number.
                try
                {

                    vc_NumEmpleado = dr["vc_NumEmpleado"].ToString();
                }
                catch (Exception)
                {

                    vc_NumEmpleado = "";
                }
                // A missing column and a DBNull value, whose text is empty, both land in the catch
                // and give 0.
                try
                {
                    iFk_Empresa = int.Parse(dr["iFk_Empresa"].ToString());
                }
                catch (Exception)
                {

                    iFk_Empresa = 0;
                }
                d_Latitud = decimal.Parse(dr["d_Latitud"].ToString());
                d_Longitud = decimal.Parse(dr["d_Longitud"].ToString());
                // A missing or unparsable flag defaults to true, not false.
                try
                {
                    b_AutorizadoViaje = bool.Parse(dr["b_AutorizadoViaje"].ToString());
                }
                catch (Exception)
                {
                    b_AutorizadoViaje = true;
                }

            }
            catch (Exception)
            {

                throw;
            }
        }

    }
}
