/*
 * WPF value converter that caps a double at 150 for display; any other value, including values
 * that are not doubles, passes through unchanged, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DraraDor.Models.Converters
{
    public class RangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Max大于150时限制为150
            if (value is double originalMax)
            {
                // A double 150, as the double target property takes.
                if (originalMax > 150)
                    return 150d;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
