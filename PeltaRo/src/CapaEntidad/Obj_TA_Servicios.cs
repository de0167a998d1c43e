/*
 * Maps one service request row from a DataTable into a flat object with settable properties.
 * Building it from a DataRow goes through Iniciar, which reads columns in a fixed order. It parses
 * numbers, coordinates and dates from their string forms and turns DBNull in optional columns into
 * 0, false or an empty string. Parsing stops at the first failure and the error is swallowed, so
 * fields read before it keep their values and later ones keep their defaults. Some date, type and
 * flag properties, and the detail list, are not read from the row and are left for callers to set.
 */
using System;
using System.Data;

namespace PeltaRo.CapaEntidad
{
    /// <summary>
    /// Service or ride request row; most optional columns map DBNull to 0, false or "".
    /// </summary>
    public class Obj_TA_Servicios
    {
        public int iPk_Servicio { get; set; }
        public string vc_DireccionInicio { get; set; }
        public string vc_DireccionFinal { get; set; }
        public decimal d_LatitudInicio { get; set; }
        public decimal d_LogitudInicio { get; set; }
        public decimal d_LatitudFinal { get; set; }
        public decimal d_LongitudFinal { get; set; }
        public DateTime dt_FechaHoraInicio { get; set; }
        public DateTime dt_FechaHoraFinal { get; set; }
        public bool d_Asigando { get; set; }
        public int iFk_Pasajero { get; set; }
        public int iFk_Vehiculo { get; set; }
        public int iFk_Tarifa { get; set; }
        public int i_Pasajeros { get; set; }
        public int i_Discapacitado { get; set; }
        public int i_Equipaje { get; set; }
        public int iFk_EstadoServicio { get; set; }
        public int iPk_Usuario { get; set; }
        public string vc_Solicitante { get; set; }
        public int i_CelularSolicitante { get; set; }
        public string vc_Observaciones { get; set; }
        public string vc_Placa { get; set; }
        public int i_MontoTotal { get; set; }
		public decimal d_Distancia { get; set; }
		public string vc_Nombre { get; set; }
		public string vc_Apellidos { get; set; }
		public string vc_EstadoServicios { get; set; }
		public string vc_Boleta { get; set; }
		/// <summary>
		/// Iniciar never reads iTipoServicio through dt_HoraInicio, so they keep 0, false or
		/// DateTime.MinValue unless a caller assigns them.
		/// </summary>
		public int iTipoServicio { get; set; }
		public bool bSolicitudPuntualidad { get; set; }
		public DateTime dt_FechaInicio { get; set; }
		public DateTime dt_FechaFin { get; set; }
		public DateTime dt_HoraInicio { get; set; }
		/// <summary>
		/// Starts as a new instance, so objects built by either constructor have a non-null detail
		/// list until something replaces it.
		/// </summary>
		public Obj_TA_ServiciosDetalleLista TA_ServiciosDetalle { get; set; } = new Obj_TA_ServiciosDetalleLista();

		/// <summary>
		/// Because Iniciar swallows its own errors, this constructor never throws on a bad row; it
		/// returns a partly filled object instead.
		/// </summary>
		public Obj_TA_Servicios(DataRow dr)
        {
            Iniciar(dr);
        }
        /// <summary>
        /// Leaves every parsed field at its default, for callers that fill the properties
        /// themselves.
        /// </summary>
        public Obj_TA_Servicios()
        {

        }

        /// <summary>
        /// Every column named here must exist in the row, even nullable ones; a missing column or
        /// bad value stops filling silently at that point.
        /// </summary>
        public void Iniciar(DataRow dr)
        {
            // Each step depends on the ones before it only through order: a throw at any column
            // skips every later column.
            try
            {

                // The key is read first and must be numeric, so a bad or DBNull key leaves the
                // whole object at defaults.
                iPk_Servicio = int.Parse(dr["iPk_Servicio"].ToString());
				// An unassigned user is kept as 0 rather than throwing.
				if (dr["iPk_Usuario"] == DBNull.Value)
				{
					iPk_Usuario = 0;
				}
				else
				{
					iPk_Usuario = int.Parse(dr["iPk_Usuario"].ToString());
				}
				// The address columns have no DBNull check, but DBNull.Value.ToString() returns an
				// empty string, so a null address becomes "" without throwing.
				vc_DireccionInicio = dr["vc_DireccionInicio"].ToString();
                vc_DireccionFinal = dr["vc_DireccionFinal"].ToString();
                // The four coordinates have no DBNull check: a null gives "", which decimal.Parse
                // rejects, ending the fill before the requester and passenger fields.
                d_LatitudInicio = decimal.Parse(dr["d_LatitudInicio"].ToString());
                d_LogitudInicio = decimal.Parse(dr["d_LogitudInicio"].ToString());
                d_LatitudFinal = decimal.Parse(dr["d_LatitudFinal"].ToString());
                d_LongitudFinal = decimal.Parse(dr["d_LongitudFinal"].ToString());
                // The start time is required. A null or unparseable value stops filling here, and
                // DateTime.Parse reads it with the current culture.
                dt_FechaHoraInicio = DateTime.Parse(dr["dt_FechaHoraInicio"].ToString());                
                vc_Solicitante = dr["vc_Solicitante"].ToString();
                // The requester phone is parsed as an int, so a number above 2147483647 or with
                // symbols fails and stops filling the remaining fields.
                i_CelularSolicitante = int.Parse(dr["i_CelularSolicitante"].ToString());
                // Passenger count and state are required integers. For example, a DBNull
                // i_Pasajeros leaves iFk_EstadoServicio and every optional field after it unset.
                i_Pasajeros = int.Parse(dr["i_Pasajeros"].ToString());
                iFk_EstadoServicio = int.Parse(dr["iFk_EstadoServicio"].ToString());

                // From here on, every optional column is guarded, so a null only substitutes a
                // default. For example, DBNull in i_Equipaje gives 0, while "2" gives 2.
                if (dr["i_Discapacitado"]==DBNull.Value)
                {
                    i_Discapacitado = 0;
                }
                else
                {
                    i_Discapacitado = int.Parse(dr["i_Discapacitado"].ToString());
                }

                if (dr["i_Equipaje"] == DBNull.Value)
                {
                    i_Equipaje = 0;
                }
                else
                {
                    i_Equipaje  = int.Parse(dr["i_Equipaje"].ToString());
                }
                // DBNull means not assigned.
                if (dr["d_Asigando"] == DBNull.Value)
                {
                    d_Asigando = false;
                }
                else
                {
                    // bool.Parse accepts "True" or "False" in any letter case, which is what a
                    // boolean column's ToString produces; a text "1" would throw.
                    d_Asigando = bool.Parse(dr["d_Asigando"].ToString());
                }
                if (dr["iFk_Vehiculo"] == DBNull.Value)
                {
                    iFk_Vehiculo = 0;
                }
                else
                {
                    iFk_Vehiculo = int.Parse(dr["iFk_Vehiculo"].ToString());
                }
                // The string guards give the same "" a plain ToString would give for DBNull. They
                // still need the column to exist in the row.
                if (dr["vc_Placa"] == DBNull.Value)
                {
                    vc_Placa = "";
                }
                else
                {
                     vc_Placa = dr["vc_Placa"].ToString();
                }
                
                if (dr["iFk_Pasajero"] == DBNull.Value)
                {
                    iFk_Pasajero = 0;
                }
                else
                {
                    iFk_Pasajero = int.Parse(dr["iFk_Pasajero"].ToString());
                }
                // With no end time, dt_FechaHoraFinal stays DateTime.MinValue; callers should
                // check that, not null.
                if (dr["dt_FechaHoraFinal"] != DBNull.Value)
                {
                    // Parsed only when present. An unparseable value throws here and skips the
                    // observations, ticket, rate, names, state text, total and distance.
                    dt_FechaHoraFinal = DateTime.Parse(dr["dt_FechaHoraFinal"].ToString());
                }
                if (dr["vc_Observaciones"] == DBNull.Value)
                {
                    vc_Observaciones = "";
                }
                else
                {
                    vc_Observaciones = dr["vc_Observaciones"].ToString();
                }
                if (dr["vc_Boleta"] == DBNull.Value)
                {
                    vc_Boleta = "";
                }
                else
                {
                    vc_Boleta = dr["vc_Boleta"].ToString();
                }
                if (dr["iFk_Tarifa"] == DBNull.Value)
                {
                    iFk_Tarifa = 0;
                }
                else
                {
                    iFk_Tarifa = int.Parse(dr["iFk_Tarifa"].ToString());
                }
                if (dr["vc_Apellidos"] == DBNull.Value)
                {
                    vc_Apellidos = "";
                }
                else
                {
                    vc_Apellidos = dr["vc_Apellidos"].ToString();
                }
                if (dr["vc_Nombre"] == DBNull.Value)
                {
                    vc_Nombre = "";
                }
                else
                {
                    vc_Nombre = dr["vc_Nombre"].ToString();
                }
                if (dr["vc_EstadoServicios"] == DBNull.Value)
                {
                    vc_EstadoServicios = "";
                }
                else
                {
                    vc_EstadoServicios = dr["vc_EstadoServicios"].ToString();
                }
                // Total is an integer; a stored value with decimals fails int.Parse and leaves the
                // distance unread.
                if (dr["i_MontoTotal"] == DBNull.Value)
                {
                    i_MontoTotal = 0;
                }
                else
                {
                    i_MontoTotal = int.Parse(dr["i_MontoTotal"].ToString());
                }
                // Distance is parsed with the current culture.
                if (dr["d_Distancia"] == DBNull.Value)
                {
                    d_Distancia = 0;
                }
                else
                {
                    // Read last, so any earlier failure leaves it at 0 even when the row holds a
                    // distance.
                    d_Distancia = decimal.Parse(dr["d_Distancia"].ToString());
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
