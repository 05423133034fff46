/*
 * One-way WPF converter that shows SaveImageType members as labels: Chinese text when the current
 * language is Chinese, otherwise the English member names. Other enums show their ToString, and
 * non-enum values, including null, pass through unchanged.
 */
using static DraraDor.Models.Device;
using DraraDor.Utils.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DraraDor.Utils.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Enum enumValue)
            {
                switch (enumValue)
                {
                    case SaveImageType.NGOnly: return ResourceHelper.CurrentLanguage != AppLanguage.Chinese ? "NGOnly" : "仅保存NG图像";
                    case SaveImageType.SuccessOnly: return ResourceHelper.CurrentLanguage != AppLanguage.Chinese ? "SuccessOnly" : "仅保存Success图像";
                    case SaveImageType.All: return ResourceHelper.CurrentLanguage != AppLanguage.Chinese ? "All" : "保存所有图像";
                }
                return value.ToString();
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels cannot be turned back into enum values, so bindings must not write through
            // this converter.
            throw new NotSupportedException();
        }
    }
}
