namespace PeltaRo.CapaEntidad
{
    /// <summary>
    /// A city of the service area.
    /// </summary>
    public class Obj_TA_Ciudades
    {
    }
}
