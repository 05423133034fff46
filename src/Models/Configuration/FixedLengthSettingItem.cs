/*
 * Setting item whose byte length is set once at construction, keeping its value as raw bytes and
 * falling back to zero-filled buffers.
 */
using System;


namespace DraraDor.Models.Configuration
{
    /// <summary>
    /// 固定长度参数项实现
    /// </summary>
    public class FixedLengthSettingItem : BaseSettingItem
    {
        private readonly byte _fixedLength;

        public FixedLengthSettingItem(byte length)
        {
            _fixedLength = length;
        }

        public override int Length
        {
            get
            {
                return _fixedLength;
            }
        }

        /// <summary>
        /// Accepts a byte array of exactly the fixed length, a byte when the length is 1, or a
        /// ushort when it is 2, in the machine's byte order; anything else yields zeros of the
        /// fixed length.
        /// </summary>
        public override byte[] EncodeValueToBytes()
        {
            if (Value is byte[] byteValue && byteValue.Length == _fixedLength)
                return byteValue;

            if (Value is byte byteVal && _fixedLength == 1)
                return new byte[] { byteVal };

            if (Value is ushort ushortVal && _fixedLength == 2)
                return BitConverter.GetBytes(ushortVal);

            return new byte[_fixedLength];
        }

        /// <summary>
        /// Input of the right size is stored as the same array. Longer input is cut to the fixed
        /// length, but shorter input stays short: with length 3, two bytes are stored as two, and
        /// encoding then returns three zeros. Null or empty input stores zeros.
        /// </summary>
        public override void UpdateValueFromBytes(byte[] data)
        {
            if (data == null || data.Length != _fixedLength)
            {
                if (data != null && data.Length > 0)
                {
                    var validData = new byte[Math.Min(_fixedLength, data.Length)];
                    Array.Copy(data, validData, validData.Length);
                    Value = validData;
                }
                else
                    Value = new byte[_fixedLength];
            }
            else
                Value = data;
        }
    }
}
