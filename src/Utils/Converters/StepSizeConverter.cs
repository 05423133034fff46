/*
 * Maps a bound NumberSettingItemDouble to a step size that grows with the item's Value. Any other
 * bound value, including null, gets the smallest step, 0.0625, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DraraDor.Models.Setting;

namespace DraraDor.Utils.Converters
{
    public class StepSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Console.WriteLine($"转换器被调用，值类型: {value?.GetType().Name ?? "null"}");
            if (value is NumberSettingItemDouble item)
            {
                var step = CalculateStepSize(item.Value);
                Console.WriteLine($"计算步长: Value={item.Value}, Step={step}");
                return step;
            }
            Console.WriteLine($"无法转换，使用默认步长 0.0625");

            return 0.0625;
        }

        private double CalculateStepSize(double value)
        {
            // Values below 2 give 0.0625, values from 2 up to but not including 4 give 0.125, and
            // 4 and above give 0.25; for example, 3.5 gives 0.125. NaN fails both comparisons and
            // gets 0.25.
            if (value < 2)
            {
                 return 0.0625;
            }
            else if (value < 4)
            {
                return 0.125;
            }
            else
            {
                return 0.25;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
