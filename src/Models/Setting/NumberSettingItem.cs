/*
 * Integer setting for the settings UI, carrying its range, factory default, previous value and a
 * modified flag. Assigning a different Value sets IsModified and raises a change notification.
 * ToString builds help text in the current UI language, and the Command string picks the wording.
 */
using System.Xml.Serialization;
using DraraDor.Utils.Helpers;

namespace DraraDor.Models.Setting
{
    public class NumberSettingItem : SettingItemBase
    {
        /// <summary>
        /// Left out of XML serialization, unlike the range, the value and the defaults.
        /// </summary>
        [XmlIgnore]
        public byte Specialdata { get; set; }

        /// <summary>
        /// 设置的最大值
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// 设置的最小值
        /// </summary>
        public int Min { get; set; }

        private int _value;
        private bool _isModified;

        public int Value
        {
            get => _value;
            set
            {
                // Assigning the same value returns early, so it neither marks the item modified
                // nor notifies; this setter only ever sets IsModified to true, so callers have to
                // clear it themselves.
                if (_value == value)
                    return;

                IsModified = true;
                SetProperty(ref _value, value);
            }
        }

        /// <summary>
        /// 扫码枪里面出厂的默认值
        /// </summary>
        public int DefaultValue { get; set; }

        public int OldValue { get; set; }

        public bool IsModified
        {
            get => _isModified;
            set => SetProperty(ref _isModified, value);
        }

        public override string ToString()
        {
            // 预定义的格式字符串
            string chineseFormat;
            string englishFormat;

            // Commands "2900" and "2901" get fixed descriptions instead of the range text, and
            // 2901 inserts Value twice. "0x08" and "40" add a note on what 0 means. Any other
            // command gets name, default and range, for example "Delay, Default: 5, Range: 0-255".
            if (Command == "2900")
            {
                chineseFormat = "间隔时间(*100ms),在间隔时间内,每次收到指令,都会重置间隔时间,直到最后一条指令结束,等待超出间隔时间,系统将进入低功耗";
                englishFormat = "Interval time (*100ms), during the interval, each time a command is received, the interval time will be reset, and it will continue until the last command finishes. After the waiting time exceeds the interval, the system will enter low power mode.";
            }
            else if (Command == "2901")
            {
                chineseFormat = string.Format("解码时,解码模式,为0时,边采图边解,前{0}张图片,边采图边解,{1}张以后,采一张解一张", Value, Value);
                englishFormat = string.Format("During decoding, the decoding mode is set. When set to 0, it decodes while capturing images. For the first {0} images, it decodes while capturing. After {1} images, it captures one image and decodes one image.", Value, Value);
            }
            else if (Command == "0x08")
            {
                chineseFormat = string.Format("{0}, 默认: {1}, 范围: {2}-{3}。当设置为0时，表示读码时间无限长", Name, DefaultValue, Min, Max);
                englishFormat = string.Format("{0}, Default: {1}, Range: {2}-{3}. When set to 0, it means the read code time is unlimited.", Name, DefaultValue, Min, Max);
            }
            else if (Command == "40")
            {
                chineseFormat = string.Format("{0}, 默认: {1}, 范围: {2}-{3}。当设置为0时，默认单次解码超时时间500ms", Name, DefaultValue, Min, Max);
                englishFormat = string.Format("{0}, Default: {1}, Range: {2}-{3}. When set to 0, the default single decoding timeout is 500ms.", Name, DefaultValue, Min, Max);
            }
            else
            {
                chineseFormat = string.Format("{0}, 默认: {1}, 范围: {2}-{3}", Name, DefaultValue, Min, Max);
                englishFormat = string.Format("{0}, Default: {1}, Range: {2}-{3}", Name, DefaultValue, Min, Max);
            }

            // 根据当前界面语言返回对应的格式字符串
            if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
            {
                return chineseFormat;
            }
            else
            {
                return englishFormat;
            }
        }

        public void RaiseValueChanged()
        {
            // Makes bindings on Value read it again without changing the value.
            OnPropertyChanged(nameof(Value));
        }
    }
}
