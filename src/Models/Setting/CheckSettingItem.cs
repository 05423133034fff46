/*
 * Setting item holding a long value with default and previous values. ToString returns a fixed
 * description instead of the value.
 */
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    public class CheckSettingItem : SettingItemBase
    {
        private long _value;
        public long Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public bool IsTemp { get; set; }

        public long DefaultValue { get; set; }

        public long OldValue { get; set; }

        /// <summary>
        /// Raises the notification without assigning, so bindings refresh even when Value is
        /// unchanged.
        /// </summary>
        public void RaiseValueChanged()
        {
            OnPropertyChanged(nameof(Value));
        }

        public override string ToString()
        {
            return "配置库主要保存以下项目:码制种类、曝光增益参数、解码超时时间等";
        }
    }
}
