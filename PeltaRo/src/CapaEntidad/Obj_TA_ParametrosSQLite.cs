/*
 * Maps a set of stored parameters to the SQLite table TA_Parametros through the Table attribute.
 * It has no DataRow loader, so its values are set through its properties.
 */
using SQLite;

namespace PeltaRo.CapaEntidad
{
    [Table("TA_Parametros")]
    public class Obj_TA_ParametrosSQLite
    {
        public int iFk_UsuarioChofer { get; set; }
        public int iFk_UsuarioCliente { get; set; }
        public bool b_Chofer { get; set; }
        public decimal d_Distancia { get; set; }
        public decimal d_LatitudFinal { get; set; }
        public decimal d_LongitudFinal { get; set; }
        public int iFk_ServicioActivo { get; set; }
        public bool b_Validacion { get; set; }
        public Obj_TA_ParametrosSQLite()
        {

        }

    }
}
