/*
 * Describes a setting with a byte Tag, a Length, and a Value that encodes to bytes and updates
 * from bytes.
 */
namespace DraraDor.Utils.Interfaces
{
    public interface ISettingItem
    {
        byte Tag { get; set; }
        int Length { get; }
        object Value { get; set; }
        byte[] EncodeValueToBytes();
        void UpdateValueFromBytes(byte[] data);
    }
}
