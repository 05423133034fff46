/*
 * Variable-length setting item that keeps its value as raw bytes, with Length following the last
 * array loaded or encoded.
 */
using System;


namespace DraraDor.Models.Configuration
{
    public class RawTlvSettingItem : BaseSettingItem
    {
        private int _length = 0;

        public RawTlvSettingItem()
        {
        }

        public override int Length
        {
            get
            {
                return _length;
            }
        }

        /// <summary>
        /// Encoding a byte array also resets Length to its size; a non-array value returns an empty
        /// array and leaves Length as it was.
        /// </summary>
        public override byte[] EncodeValueToBytes()
        {
            if (Value is byte[] byteValue)
            {
                _length = byteValue.Length;
                Console.WriteLine($"RawTlvSettingItem:{_length}");
                return byteValue;
            }

            return new byte[0];
        }

        /// <summary>
        /// Null input leaves both Value and Length unchanged.
        /// </summary>
        public override void UpdateValueFromBytes(byte[] data)
        {
            if (data != null)
            {
                _length = data.Length;
                Value = data;
            }
        }
    }
}
