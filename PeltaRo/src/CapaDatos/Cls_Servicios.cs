namespace PeltaRo.CapaDatos
{
    /// <summary>
    /// The service data class under the name the request pages use.
    /// </summary>
    public class Cls_Servicios : Cls_TA_Servicios
    {
    }
}
