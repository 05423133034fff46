/*
 * Two-byte setting item that keeps its value as a ushort.
 */
using System;


namespace DraraDor.Models.Configuration
{
    /// <summary>
    /// 字类型（ushort）参数实现（固定2字节）
    /// </summary>
    public class WordSettingItem : BaseSettingItem
    {
        public override int Length
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Accepts a ushort, or an int from 0 to 65535; 70000 or a negative int falls through to
        /// two zero bytes.
        /// </summary>
        public override byte[] EncodeValueToBytes()
        {
            if (Value is ushort ushortVal)
                return BitConverter.GetBytes(ushortVal);
            if (Value is int intVal && intVal >= 0 && intVal <= ushort.MaxValue)
                return BitConverter.GetBytes((ushort)intVal);

            return new byte[2]; // 异常情况返回0
        }

        public override void UpdateValueFromBytes(byte[] data)
        {
            if (data != null && data.Length >= 2)
            {
                // Reads the first two bytes in the machine's byte order, so on little-endian
                // hardware {0x34, 0x12} becomes 0x1234. Extra bytes are ignored, and shorter input
                // keeps the previous Value.
                Value = BitConverter.ToUInt16(data, 0);
            }
        }
    }
}
