/*
 * Implements ISettingItem for a setting stored as exactly one byte, identified by Tag.
 */
using DraraDor.Utils.Interfaces;

namespace DraraDor.Models.Setting
{
    public class ByteSettingItem : ISettingItem
    {
        public byte Tag { get; set; }

        public int Length => 1;

        public object Value { get; set; }

        public byte[] EncodeValueToBytes()
        {
            // Value must hold a boxed byte, because unboxing any other type, an int included,
            // throws InvalidCastException.
            return new byte[] { (byte)Value };
        }

        public void UpdateValueFromBytes(byte[] data)
        {
            // Null or empty input leaves Value unchanged.
            if (data != null && data.Length >= Length)
            {
                Value = data[0];
            }
        }
    }
}
