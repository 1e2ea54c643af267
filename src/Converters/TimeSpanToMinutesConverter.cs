using System;
using System.Globalization;
using System.Windows.Data;

namespace Brimerel.MIP.UI.SettingsModule.Converters
{
    /// <summary>
    /// Shows a time span as a number of minutes, and reads a number of minutes back as a time span.
    /// </summary>
    public class TimeSpanToMinutesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((TimeSpan)value).TotalMinutes.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double minutes;
            if (!double.TryParse(value as string, NumberStyles.Float, culture, out minutes))
            {
                // Text that is not a number is not written back.
                return Binding.DoNothing;
            }
            return TimeSpan.FromMinutes(minutes);
        }
    }
}
