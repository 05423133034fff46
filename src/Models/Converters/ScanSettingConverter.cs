/*
 * WPF converter that shows or collapses a control by matching an integer binding value against the
 * setting name passed as the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DraraDor.Models.Converters
{
    public class ScanSettingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool shouldShow = false;

            // A value that is not an int, or a parameter that matches no case, leaves shouldShow
            // false, so the control is collapsed.
            if (value is int number)
            {
                switch (parameter as string)
                {
                    case "读码超时时间":
                        // Each case lists the values for which that setting is shown; for example
                        // 6 shows the read timeout row but collapses the sensitivity row.
                        shouldShow = (number == 2 || number == 3 || number==6);
                        break;
                    case "相同条码延时":
                        shouldShow = (number == 0) || (number == 8);
                        break;
                    case "灵敏度":
                        shouldShow = (number == 8);
                        break;
                    case "数据连续传输":
                        shouldShow = (number == 0) || (number == 8);
                        break;
                    case "解码成功照明":
                        shouldShow = (number == 8);
                        break;
                    case "感应照明":
                        shouldShow = (number == 8);
                        break;
                    default:
                        break;
                }
            }

            return shouldShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
