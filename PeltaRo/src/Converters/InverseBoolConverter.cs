/*
 * Negates a boolean in both binding directions, so a binding can show the opposite of its source
 * value.
 */
using System;
using Xamarin.Forms;

namespace PeltaRo.Converters
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or on any non-bool value.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
