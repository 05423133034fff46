/*
 * Holds a generic Clamp and the conversion in both directions between a gain and the two data
 * bytes described above. Each gain is base × (1 + n/16), with base 1, 2 or 4 and n from 0 to 15.
 * On the listed values, CalculateDataFromGain and CalculateGainFromData therefore undo each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraraDor.Utils.Helpers
{
    /// <summary>
    /// 数学计算辅助类
    /// 
    /// GAIN值和Data[0]、Data[1]数据转换关系：
    /// - Gain计算公式：Gain = (Data[0]和0x0F按位与) / 16 + Data[1]
    /// - Data数据计算公式：
    ///   * 当Data[1] = 1时：Data[0] = 0x10 | (Gain - 1) × 16
    ///   * 当Data[1] = 2时：Data[0] = 0x10 | (Gain/2 - 1) × 16
    ///   * 当Data[1] = 4时：Data[0] = 0x10 | (Gain/4 - 1) × 16
    /// 
    /// 对应Gain集合如下：
    /// 1, 1.0625, 1.125, 1.1875, 1.25, 1.3125, 1.375, 1.4375, 1.5, 1.5625, 1.625, 1.6875, 1.75, 1.8125, 1.875, 1.9375
    /// 2, 2.125, 2.25, 2.375, 2.5, 2.625, 2.75, 2.875, 3.0, 3.125, 3.25, 3.375, 3.5, 3.625, 3.75, 3.875
    /// 4, 4.25, 4.5, 4.75, 5.0, 5.25, 5.5, 5.75, 6.0, 6.25, 6.5, 6.75, 7.0, 7.25, 7.5, 7.75
    /// </summary>
    /// 
    public static class MathHelper
    {
        /// <summary>
        /// 限制数值在指定范围内的通用方法
        /// </summary>
        /// <typeparam name="T">实现IComparable接口的类型</typeparam>
        /// <param name="value">要限制的值</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns>限制后的值</returns>
        public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            // The bounds are checked before the value, so min greater than max always throws; when
            // min equals max, that bound is returned.
            if (min.CompareTo(max) > 0)
            {
                throw new ArgumentException("min 不能大于 max");
            }
            
            if (value.CompareTo(min) < 0)
            {
                return min;
            }
            
            if (value.CompareTo(max) > 0)
            {
                return max;
            }
            
            return value;
        }
        

        /// <summary>
        /// 根据Gain值计算Data数据
        /// </summary>
        /// <param name="gain">Gain值 (1.0-7.75)</param>
        /// <returns>Data数据 [Data[0], Data[1]]</returns>
        public static (byte data0, byte data1) CalculateDataFromGain(double gain)
        {
            // 根据gain值确定data[1]的值
            byte data1;
            double baseGain;
            
            // Gains in the gaps between segments, such as 1.95 or 3.9, fall through to the
            // exception. So does anything outside 1.0–7.75, NaN included.
            if (gain >= 1.0 && gain <= 1.9375)
            {
                data1 = 1;
                baseGain = 1.0;
            }
            else if (gain >= 2.0 && gain <= 3.875)
            {
                data1 = 2;
                baseGain = 2.0;
            }
            else if (gain >= 4.0 && gain <= 7.75)
            {
                data1 = 4;
                baseGain = 4.0;
            }
            else
            {
                throw new ArgumentOutOfRangeException("增益值超出有效范围");
            }
            
            // 计算Data[0]的低4位数据：(Gain / data[1] - 1) × 16
            int lowBits = (int)Math.Round((gain / baseGain - 1) * 16);
            // For 2.75, (2.75/2 − 1) × 16 = 6, so data0 is 0x16 and data1 is 2. Math.Round rounds
            // halves to even, which snaps an off-grid gain to a nearby step, and this clamp keeps
            // n within the 4 low bits.
            lowBits = Math.Max(0, Math.Min(15, lowBits)); // 确保范围在0-15
            
            // Data[0] = 0x10 | (Gain / data[1] - 1) × 16
            byte data0 = (byte)(0x10 | lowBits);
            
            return (data0, data1);
        }

        //计算实际Gain
        public static double CalculateGainFromData(byte data0, byte data1)
        {
            // 提取低4位数据
            int lowBits = data0 & 0x0F;
            
            // 根据data1确定基础增益
            double baseGain;
            // Only the low 4 bits of data0 count, so 0x06 and 0x16 give the same gain. data1 must
            // be 1, 2 or 4; for example, 0x16 with data1 = 2 gives 2 × (1 + 6/16) = 2.75.
            var baseGains = new Dictionary<byte, double>
            {
                { 1, 1.0 },
                { 2, 2.0 },
                { 4, 4.0 }
            };

            if (!baseGains.TryGetValue(data1, out baseGain))
            {
                throw new ArgumentException("无效的data[1]值");
            }

            // 计算Gain值
            return baseGain * (1.0 + lowBits / 16.0);
        }
    }
}
