/*
 * Abstract tagged setting with an untyped value; subclasses supply its byte length and its
 * conversions to and from bytes.
 */
using DraraDor.Utils.Interfaces;

namespace DraraDor.Models.Configuration
{
    public abstract class BaseSettingItem : ISettingItem
    {
        public byte Tag { get; set; }
        public object Value { get; set; }
        public abstract int Length { get; }
        public abstract byte[] EncodeValueToBytes();
        public abstract void UpdateValueFromBytes(byte[] data);
    }
}
