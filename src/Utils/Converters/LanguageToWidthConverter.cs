/*
 * Picks a width from the converter parameter by the current UI language. A string such as "120,90"
 * gives 120 when ResourceHelper reports Chinese and 90 otherwise. A parameter that is already a
 * double is returned whatever the language, and anything else, including text that fails to parse,
 * yields 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DraraDor.Utils.Helpers;

namespace DraraDor.Utils.Converters
{
    public class LanguageToWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            bool isChinese = ResourceHelper.CurrentLanguage == AppLanguage.Chinese;

            // 尝试解析参数
            var vals = parameter?.ToString().Split(','); //中文，英文
            if (vals != null && vals.Length == 2 &&
                double.TryParse(vals[0], out double chWidth) &&
                double.TryParse(vals[1], out double enWidth))
            {
                return isChinese ? chWidth : enWidth;
            }

            // 兼容旧写法（只设置中文值）
            if (parameter is double chValue)
            {
                return chValue;
            }

            return 0d;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Conversion is one-way only, so two-way bindings fail here.
            throw new NotSupportedException();
        }
    }
}
