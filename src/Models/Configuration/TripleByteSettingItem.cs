/*
 * Setting item fixed at three bytes, held as a byte array.
 */
namespace DraraDor.Models.Configuration
{
    public class TripleByteSettingItem : BaseSettingItem
    {
        public override int Length
        {
            get
            {
                return 3;
            }
        }

        public override byte[] EncodeValueToBytes()
        {
            if (Value is byte[] byteValue && byteValue.Length == 3)
                return byteValue;

            return new byte[3];
        }

        /// <summary>
        /// The first three bytes are copied into a new array, so later changes to the input do not
        /// affect Value. Shorter or null input keeps the previous Value.
        /// </summary>
        public override void UpdateValueFromBytes(byte[] data)
        {
            if (data != null && data.Length >= 3)
            {
                Value = new byte[] { data[0], data[1], data[2] };
            }
        }
    }
}
