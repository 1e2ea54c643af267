/*
 * Converts between a List<InstrumentType> and a List<object> that holds the same elements, for use
 * in WPF bindings.
 */
using System.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Data;

    public class InstrumentTypeListToObjectListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other input, including null, returns a new empty List<object> rather than null.
            if (value != null && value is List<InstrumentType>)
            {
                return ((List<InstrumentType>)value).ToList<object>();
            }
            return new List<object>();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a List<object> is converted, and any other input returns an empty list. The
            // foreach casts each element to InstrumentType, so every element must be one.
            if (value != null && value is List<object>)
            {
                List<object> objectList = (List<object>) value;
                var instrumentTypeList = new List<InstrumentType>();
                foreach (InstrumentType instrumentType in objectList)
                {
                    instrumentTypeList.Add(instrumentType);
                }
                return instrumentTypeList;
            }
            return new List<InstrumentType>();
        }
    }
}
