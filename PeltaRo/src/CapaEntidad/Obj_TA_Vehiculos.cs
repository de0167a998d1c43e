/*
 * Plain holder for a vehicle's key, plate, iFk_Chofer and active flag. It has no DataRow loader.
 */
namespace PeltaRo.CapaEntidad
{
    public class Obj_TA_Vehiculos
    {
        public int iPk_Vehiculo;
        public string vc_Placa;
        public int iFk_Chofer;
        public bool b_Activo;
        public Obj_TA_Vehiculos()
        {
        }

    }



}
