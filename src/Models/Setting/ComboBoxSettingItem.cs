/*
 * Drop-down setting that maps option keys to byte codes and shows the options under
 * language-specific labels. KeyValuePairs keeps the raw keys. UpdateLanguage rebuilds
 * DisplayKeyValuePairs from ChineseTextMap or EnglishTextMap and then re-validates Value. The
 * Value setter accepts only codes present in the display dictionary and falls back to DefaultValue
 * for any other code. ToString describes the item through the label of its default option.
 */
using DraraDor.Utils.Mvvm;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using static DraraDor.Models.Setting.ComboBoxSettingItem;
using DraraDor.Utils.Helpers;
namespace DraraDor.Models.Setting
{
    public class ComboBoxSettingItem : SettingItemBase
    {
        public ComboBoxSettingItem()
        {
            // When a KeyValuePairs notification is raised with a non-null dictionary, the item
            // takes its own copy and starts the display dictionary with the raw keys until
            // UpdateLanguage relabels them.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(KeyValuePairs) && KeyValuePairs != null)
                {
                    KeyValuePairs = new Dictionary<string, byte>(KeyValuePairs);
                    DisplayKeyValuePairs = new Dictionary<string, byte>(KeyValuePairs);
                }
            };
        }

        [XmlIgnore]
        public Dictionary<string, byte> KeyValuePairs { get; set; }

        private Dictionary<string, byte> _displayKeyValuePairs;
        [XmlIgnore]
        public Dictionary<string, byte> DisplayKeyValuePairs { get => _displayKeyValuePairs; set => SetProperty(ref _displayKeyValuePairs, value); }

        /// <summary>
        /// The map for the current language must be non-null whenever KeyValuePairs is set, or
        /// TryGetValue throws. Keys without a translation keep their raw text. If two keys
        /// translate to the same label, the later one overwrites the earlier in the display
        /// dictionary.
        /// </summary>
        public override void UpdateLanguage()
        {
            base.UpdateLanguage();

            if (KeyValuePairs == null)
                return;

            // 记录原始 Value
            var originalValue = Value;
            // 重新构造显示用的词典
            var displayDict = new Dictionary<string, byte>();
            foreach (var kv in KeyValuePairs)
            {
                string displayKey = ResourceHelper.CurrentLanguage switch
                {
                    AppLanguage.Chinese =>
                    ChineseTextMap.TryGetValue(kv.Key, out var cn) ? cn : kv.Key,
                    _ =>
                    EnglishTextMap.TryGetValue(kv.Key, out var en) ? en : kv.Key
                };
                displayDict[displayKey] = kv.Value;
            }
            DisplayKeyValuePairs = displayDict;
            // 校准当前 Value，确保它在新的字典中存在对应条目
            if (!DisplayKeyValuePairs.ContainsValue(originalValue))
            {
                // Value is reassigned on both branches so its setter re-checks the value against
                // the new dictionary, and the explicit notification refreshes bindings even when
                // the value is unchanged.
                Value = DefaultValue; // 设为默认值
                OnPropertyChanged(nameof(Value)); // 强制刷新显示
            }
            else
            {
                Value = originalValue; // 保持原值
                OnPropertyChanged(nameof(Value)); // 强制刷新显示
            }
            // Resets the baseline so a language switch does not count as a user change.
            OldValue = Value;
            OnPropertyChanged(nameof(DisplayKeyValuePairs));
        }

        [XmlIgnore]
        public Dictionary<string, string> ChineseTextMap { get; set; }
        [XmlIgnore]
        public Dictionary<string, string> EnglishTextMap { get; set; }

        private byte _value;
        public byte Value
        {
            get => _value;
            set
            {
                // For example, with codes {0, 1} and DefaultValue 0, assigning 7 stores 0. Before
                // a display dictionary exists, any byte is accepted, and DefaultValue itself is
                // never checked.
                if (DisplayKeyValuePairs != null && !DisplayKeyValuePairs.ContainsValue(value))
                {
                    value = DefaultValue;
                }
                SetProperty(ref _value, value);
            }
        }

        public byte DefaultValue { get; set; }

        public byte OldValue { get; set; }

        [XmlIgnore]
        public byte Specialdata { get; set; }

        /// <summary>
        /// Finds the first option whose code equals DefaultValue and uses the display dictionary
        /// when there is one. If no option matches, the label is printed as empty. If both
        /// dictionaries are null, reading KeyValuePairs.Keys throws NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            string defaultKey = null;
            if (DisplayKeyValuePairs == null)
            {
                foreach (var key in KeyValuePairs.Keys)
                {
                    if (KeyValuePairs[key] == DefaultValue)
                    {
                        defaultKey = key; break;
                    }
                }
            }
            else
            {
                foreach (var key in DisplayKeyValuePairs.Keys)
                {
                    if (DisplayKeyValuePairs[key] == DefaultValue)
                    {
                        defaultKey = key; break;
                    }
                }
            }
            // Two named items in each language return a fixed explanation instead of their default
            // option.
            if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
            {
                if (Name == "设置码开关")
                {
                    return Name + ", 开启之后可扫描设置码进行配置";
                }
                else if (Name == "开机信息输出")
                {
                    return Name + ", 上电成功之后将所有信息通过串口输出";
                }
                else
                {
                    return Name + ", 默认: " + defaultKey;
                }
            }
            else
            {
                if (Name == "Setting Code")
                {
                    return Name + ", after turning on, you can scan the set code for configuration";
                }
                else if (Name == "Power On Info Out Set")
                {
                    return Name + ", after successful power-up, all information will be output through the serial port";
                }
                else
                {
                    return Name + ", Default: " + defaultKey;
                }
            }
            
        }
        public void RaiseValueChanged()
        {
            OnPropertyChanged(nameof(Value));
        }

        /// <summary>
        /// Its Key and Value are plain auto properties, so setting them raises no notification.
        /// </summary>
        public class ObservablePair : ObservableObject
        {
            public string Key { get; set; }

            public byte Value { get; set; }
        }
    }
}
