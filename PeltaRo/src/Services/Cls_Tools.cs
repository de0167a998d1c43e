/*
 * Builds a DateTime on the same calendar day as the input, with its time of day replaced by the
 * given hours, minutes and seconds.
 */
using System;

namespace PeltaRo.Services
{
    public class Cls_Tools
    {
        public DateTime ChangeTime(DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            var fechaCola = dateTime.Date;
            fechaCola = fechaCola.AddHours(-fechaCola.Hour);
            fechaCola = fechaCola.AddMinutes(-fechaCola.Minute);
            fechaCola = fechaCola.AddSeconds(-fechaCola.Second);

            // For example, 15:42 with hours 8, minutes 30 and seconds 0 gives 08:30:00 of that
            // day; hours above 23 roll into the following day.
            fechaCola = fechaCola.AddHours(hours);
            fechaCola = fechaCola.AddMinutes(minutes);
            fechaCola = fechaCola.AddSeconds(seconds);

            return fechaCola;
        }
    }
}
