/*
 * Maps camera gains to positions 0–47 in a fixed table and back again. The table holds three runs
 * of 16 values, each equal to base × (1 + i/16) for base 1, 2 and 4. An index therefore equals run
 * × 16 plus the low-bit count that MathHelper.CalculateDataFromGain produces.
 */
using DraraDor.Utils.Helpers;
using System;
using System.Linq;
using System.Windows.Controls;

namespace DraraDor.Utils.Converters
{
    public class CameraGainConverter
    {
        // 生成 48 个支持的增益值（1.0 → 7.75，分三段步长 0.0625 / 0.125 / 0.25）
        private static readonly double[] GainValues =
        Enumerable.Range(0, 16).Select(i => 1.0 + i * 0.0625)
            .Concat(Enumerable.Range(0, 16).Select(i => 2.0 + i * 0.125))
            .Concat(Enumerable.Range(0, 16).Select(i => 4.0 + i * 0.25))
            .ToArray();

        /// <summary>
        /// 根据 Gain 值获取对应的索引值
        /// </summary>
        /// <param name="gain">增益值</param>
        /// <returns>索引值（0-47），如果 gain 不在数组中则返回最近的索引</returns>
        public static int GainToIndex(double gain)
        {
            int index = Array.BinarySearch(GainValues, gain);
            // Matching needs exact double equality. When nothing matches, BinarySearch returns the
            // complement of the insertion point: 1.1 gives insertion point 2, which is 1.125, and
            // any gain under 1.0 gives 0.
            if (index < 0)
            {
                // 如果未找到精确匹配，返回最近的索引（向上取整），大于 7.75 时为最后一个
                return Math.Min(~index, GainValues.Length - 1);
            }
            return index;
        }

        /// <summary>
        /// 根据索引值获取对应的 Gain 值
        /// </summary>
        /// <param name="index">索引值（0-47）</param>
        /// <returns>增益值</returns>
        public static double IndexToGain(int index)
        {
            index = MathHelper.Clamp(index, 0, GainValues.Length - 1);
            return GainValues[index];
        }
    }
}
