namespace PeltaRo.CapaEntidad
{
    /// <summary>
    /// The running trip while the driver travels: last position read, the end point that the
    /// distance is counted from, and the kilometres travelled so far.
    /// </summary>
    public class obj_ItemsRutaActiva
    {
        public int iPk_RutaActiva;
        public decimal d_Latitudinicio;
        public decimal d_Longitudinicio;
        public decimal d_LatitudFinal;
        public decimal d_LongitudFinal;
        public double d_Distancia;
    }
}
