/*
 * Extension methods on DeviceSetting track edits to a device's settings through a snapshot.
 * OpenDeviceCopyOldNew copies each number, combo-box and text item's Value into OldValue.
 * IsDeviceSettingChanged, GetChangedSettingsText and RefreshSettingValue then compare Value
 * against that snapshot to detect, describe or roll back edits, so OpenDeviceCopyOldNew has to run
 * first or they compare against whatever OldValue already held. GetSettingSummary builds one line
 * of display text for a named setting, setting group or action. The other static helpers decode
 * device data: hex-pair strings into characters, hyphen-separated TLV text into a typed
 * dictionary, and raw TLV byte blocks into tag/length/value records.
 */
using DraraDor.Models.Setting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// Reads the input as consecutive two-character hex pairs and turns each pair into one
        /// char, so "4142" becomes "AB". An empty string yields an empty result. The input is
        /// written to the console before any check.
        /// </summary>
        public static string ConvertToAsciiString(string numStr)
        {
            Console.WriteLine("numStr:" + numStr);
            // 确保字符串长度是偶数
            if (numStr.Length % 2 != 0)
            {
                // An odd length would leave a lone trailing character that cannot form a pair, so
                // the input is rejected before any parsing.
                throw new ArgumentException("输入数字的长度必须是偶数，以便将每两位数字转换为ASCII字符。");
            }

            // 将输入的数字字符串分解为两位一组的数组
            string[] pairs = new string[numStr.Length / 2];
            for (int i = 0; i < numStr.Length; i += 2)
            {
                pairs[i / 2] = numStr.Substring(i, 2);
            }

            // 将每两位数字转换为ASCII字符
            string result = "";
            foreach (string pair in pairs)
            {
                // The pair is parsed in base 16, not decimal, so "41" gives 65 ('A'). A pair with
                // a non-hex character makes Convert.ToInt32 throw FormatException.
                int asciiCode = Convert.ToInt32(pair, 16);
                result += ((char)asciiCode).ToString();
            }

            return result;
        }
        /// <summary>
        /// 先将旧值保存到，以便用户取消设置
        /// </summary>
        /// <param name="deviceSetting"></param>
        public static void OpenDeviceCopyOldNew(this DeviceSetting deviceSetting)
        {
            // Items that are none of the three handled types keep their OldValue and are also
            // ignored by the change checks and rollback below.
            foreach (var item in deviceSetting.AllSettingItems)
            {
                if (item is NumberSettingItem)
                {
                    NumberSettingItem numberItem = item as NumberSettingItem;
                    numberItem.OldValue = numberItem.Value;
                }
                else if (item is ComboBoxSettingItem)
                {
                    ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                    comboItem.OldValue = comboItem.Value;
                }
                else if (item is TextSettingItem)
                {
                    TextSettingItem textItem = item as TextSettingItem;
                    textItem.OldValue = textItem.Value;
                }
            }
        }
        /// <summary>
        /// Writes DefaultValue into Value and leaves OldValue unchanged. As a result,
        /// IsDeviceSettingChanged then reports the reset as a change.
        /// </summary>
        public static void ResetToDefaultValues(this DeviceSetting deviceSetting)
        {
            // Only number, combo-box and text items are reset, and any other item type is skipped.
            foreach (var item in deviceSetting.AllSettingItems)
            {
                if (item is NumberSettingItem)
                {
                    NumberSettingItem numberItem = item as NumberSettingItem;
                    numberItem.Value = numberItem.DefaultValue;
                }
                else if (item is ComboBoxSettingItem)
                {
                    ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                    comboItem.Value = comboItem.DefaultValue;
                }
                else if (item is TextSettingItem)
                {
                    TextSettingItem textItem = item as TextSettingItem;
                    textItem.Value = textItem.DefaultValue;
                }
            }
        }
        /// <summary>
        /// Returns true as soon as one number, combo-box or text item has a Value that differs from
        /// its OldValue under the != operator. With no items or no differences it returns false.
        /// Only the first differing item is written to the console, and for a text item both of its
        /// values are written too.
        /// </summary>
        public static bool IsDeviceSettingChanged(this DeviceSetting deviceSetting)
        {
            bool changed = false;
            foreach (var item in deviceSetting.AllSettingItems)
            {
                if (item is NumberSettingItem)
                {
                    NumberSettingItem numberItem = item as NumberSettingItem;
                    if (numberItem.Value != numberItem.OldValue)
                    {
                        Console.WriteLine("=======================" + numberItem.Name);
                        changed = true;
                        // Leaving at the first difference means later changed items are not
                        // logged; GetChangedSettingsText is the way to list all of them.
                        break;
                    }
                }
                else if (item is ComboBoxSettingItem)
                {
                    ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                    if (comboItem.Value != comboItem.OldValue)
                    {
                        Console.WriteLine(comboItem.Name);
                        changed = true;
                        break;
                    }
                }
                else if (item is TextSettingItem)
                {
                    TextSettingItem text = item as TextSettingItem;
                    if (text.Value != text.OldValue)
                    {
                        Console.WriteLine("text.Name:" + text.Name + ",text.OldValue:" + text.OldValue + ",text.Value:" + text.Value);
                        changed = true;
                        break;
                    }
                }
            }
            return changed;
        }
        /// <summary>
        /// Builds one line per changed item, and each line ends with a lone carriage return ("\r"),
        /// not "\r\n". Returns an empty string when nothing differs from the snapshot.
        /// </summary>
        public static string GetChangedSettingsText(this DeviceSetting deviceSetting)
        {
            StringBuilder changes = new StringBuilder();
            foreach (var item in deviceSetting.AllSettingItems)
            {
                if (item is NumberSettingItem)
                {
                    NumberSettingItem numberItem = item as NumberSettingItem;
                    if (numberItem.Value != numberItem.OldValue)
                    {
                        // For example, a number item named Gain that moved from 3 to 5 gives
                        // "name:Gain,Value:5,OldValue:3\r".
                        changes.Append(string.Format("name:{0},Value:{1},OldValue:{2}\r", numberItem.Name, numberItem.Value, numberItem.OldValue));
                    }
                }
                else if (item is ComboBoxSettingItem)
                {
                    ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                    if (comboItem.Value != comboItem.OldValue)
                    {
                        string comboItem_Value = "";
                        string comboItem_OldValue = "";
                        // Combo values are shown by their display key: the first
                        // DisplayKeyValuePairs entry whose value equals Value is used. If no entry
                        // matches, the key text stays empty.
                        foreach (var valueItem in comboItem.DisplayKeyValuePairs)
                        {
                            if (valueItem.Value == comboItem.Value)
                            {
                                comboItem_Value = valueItem.Key;
                                break;
                            }
                        }
                        // The same reverse lookup runs again for the old value, because the new
                        // and old values map to different keys.
                        foreach (var valueItem in comboItem.DisplayKeyValuePairs)
                        {
                            if (valueItem.Value == comboItem.OldValue)
                            {
                                comboItem_OldValue = valueItem.Key;
                                break;
                            }
                        }
                        changes.Append("name:" + comboItem.Name + ",Value:" + comboItem_Value + ",OldValue:" + comboItem_OldValue + "\r");
                    }
                }
                else if (item is TextSettingItem)
                {
                    TextSettingItem text = item as TextSettingItem;
                    if (text.Value != text.OldValue)
                    {
                        changes.Append("name:" + text.Name + ",Value:" + text.Value + ",OldValue:" + text.OldValue + "\r");
                    }
                }
            }
            return changes.ToString();
        }
        /// <summary>
        /// Restores each item's Value from the snapshot taken by OpenDeviceCopyOldNew and calls
        /// RaiseValueChanged on every item it restores.
        /// </summary>
        public static void RefreshSettingValue(this DeviceSetting deviceSetting)
        {
            foreach (var item in deviceSetting.AllSettingItems)
            {
                if (item is NumberSettingItem)
                {
                    NumberSettingItem numberItem = item as NumberSettingItem;
                    // Number items are restored and notified only when they differ. Every
                    // combo-box item below is restored and notified unconditionally, and text
                    // items are not touched here.
                    if (numberItem.Value != numberItem.OldValue)
                    {
                        numberItem.Value = numberItem.OldValue;
                        numberItem.RaiseValueChanged();
                    }
                }
                else if (item is ComboBoxSettingItem)
                {
                    ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                    comboItem.Value = comboItem.OldValue;
                    comboItem.RaiseValueChanged();
                }
            }
        }
        /// <summary>
        /// Performs no check: it always sets errMsg to null and returns false, so callers never get
        /// an error from it.
        /// </summary>
        public static bool IsDeviceSettingError(this DeviceSetting deviceSetting, out string errMsg)
        {
            errMsg = null;
            return false;

        }
        /// <summary>
        /// Returns display text for a setting name, a group name or an action name, or null when
        /// nothing matches. For each item, the loop first tests whether the item's Name equals
        /// name. A matching number or combo item returns "Name:Value". A matching text item returns
        /// nothing and the loop moves on to the next item.
        /// </summary>
        public static string GetSettingSummary(this DeviceSetting device, string name)
        {
            foreach (var item in device.AllSettingItems)
            {
                if (name == item.Name)
                {
                    if (item is NumberSettingItem)
                    {
                        NumberSettingItem numberItem = item as NumberSettingItem;
                        return string.Format("{0}:{1}", numberItem.Name, numberItem.Value);
                    }
                    else if (item is ComboBoxSettingItem)
                    {
                        ComboBoxSettingItem comboItem = item as ComboBoxSettingItem;
                        // The combo value is shown as the first KeyValuePairs key that maps to
                        // Value, or as empty text if no key maps to it.
                        string value = string.Empty;
                        foreach (var valueItem in comboItem.KeyValuePairs.Keys)
                        {
                            if (comboItem.KeyValuePairs[valueItem] == comboItem.Value)
                            {
                                value = valueItem;
                                break;
                            }

                        }
                        return comboItem.Name + ":" + value;
                    }
                }
                else if (name == "串口设置")
                {
                    // Group names are tested only on an item whose Name differs from name, so they
                    // answer on the first such item and never when AllSettingItems is empty. A
                    // group reads the device's named setting properties directly, not the current
                    // loop item.
                    string value = string.Empty;
                    string value1 = string.Empty;
                    string value2 = string.Empty;
                    foreach (var valueItem in device.SerialPortBaudRateSetting.KeyValuePairs.Keys)
                    {
                        if (device.SerialPortBaudRateSetting.KeyValuePairs[valueItem] == device.SerialPortBaudRateSetting.Value)
                        {
                            value = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.SerialPortParitySetting.KeyValuePairs.Keys)
                    {
                        if (device.SerialPortParitySetting.KeyValuePairs[valueItem] == device.SerialPortParitySetting.Value)
                        {
                            value1 = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.SerialPortStopBitsSetting.KeyValuePairs.Keys)
                    {
                        if (device.SerialPortStopBitsSetting.KeyValuePairs[valueItem] == device.SerialPortStopBitsSetting.Value)
                        {
                            value2 = valueItem;
                            break;
                        }
                    }
                    // Each part uses the same key lookup as above, so a value that no key maps to
                    // shows up as an empty part.
                    return "波特率:" + value + ",校验位:" + value1 + ",停止位:" + value2;
                }
                else if (name == "条码长度输出")
                {
                    string value = string.Empty;
                    string value1 = string.Empty;
                    string value2 = string.Empty;
                    string value3 = string.Empty;
                    foreach (var valueItem in device.LengthOutputData0.KeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData0.KeyValuePairs[valueItem] == device.LengthOutputData0.Value)
                        {
                            value = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.LengthOutputData1.KeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData1.KeyValuePairs[valueItem] == device.LengthOutputData1.Value)
                        {
                            value1 = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.LengthOutputData2.KeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData2.KeyValuePairs[valueItem] == device.LengthOutputData2.Value)
                        {
                            value2 = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.LengthOutputData3.KeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData3.KeyValuePairs[valueItem] == device.LengthOutputData3.Value)
                        {
                            value3 = valueItem;
                            break;
                        }
                    }
                    return "条码长度输出:" + value + ",字节高低位:" + value1 + ",输出CRC校验:" + value2 + ",CRC校验格式:" + value3;
                }
                else if (name == "蜂鸣器控制")
                {
                    string value = string.Empty;
                    string value1 = string.Empty;
                    string value2 = string.Empty;
                    foreach (var valueItem in device.StartVoice.KeyValuePairs.Keys)
                    {
                        if (device.StartVoice.KeyValuePairs[valueItem] == device.StartVoice.Value)
                        {
                            value = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.QrIdentifyVoice.KeyValuePairs.Keys)
                    {
                        if (device.QrIdentifyVoice.KeyValuePairs[valueItem] == device.QrIdentifyVoice.Value)
                        {
                            value1 = valueItem;
                            break;
                        }
                    }
                    foreach (var valueItem in device.QrSettingVoice.KeyValuePairs.Keys)
                    {
                        if (device.QrSettingVoice.KeyValuePairs[valueItem] == device.QrSettingVoice.Value)
                        {
                            value2 = valueItem;
                            break;
                        }
                    }
                    return "启动音:" + value + ",识别成功提示音:" + value1 + ",配置成功提示音:" + value2;
                }
                else if (name == "超时时间")
                {
                    // Timeout, prefix and suffix values are printed as their raw Value, with no
                    // key lookup.
                    return string.Format("全局解码超时时间(*100ms):{0},单次解码超时时间(*100ms):{1}", device.TimeOutSet.Value, device.TimeOutSetData1.Value);
                }
                else if (name == "前后缀设置")
                {
                    return "前缀:" + device.Prefix.Value + ",后缀:" + device.Suffix.Value;
                }
                else if (name == "降功耗模式")
                {
                    string value = string.Empty;
                    foreach (var valueItem in device.PowMode.KeyValuePairs.Keys)
                    {
                        if (device.PowMode.KeyValuePairs[valueItem] == device.PowMode.Value)
                        {
                            value = valueItem;
                            break;
                        }
                    }
                    // Only PowMode is mapped back to its key; SleepTime and DecodeMode are printed
                    // as their raw Value.
                    return string.Format("降功耗模式:{0},间隔时间(*100ms):{1},解码模式:{2}", value, device.SleepTime.Value, device.DecodeMode.Value);
                }
                else if (name == "HID键盘配置")
                {
                    string value = string.Empty;
                    foreach (var valueItem in device.HidKeyBoard.KeyValuePairs.Keys)
                    {
                        if (device.HidKeyBoard.KeyValuePairs[valueItem] == device.HidKeyBoard.Value)
                        {
                            value = valueItem;
                            break;
                        }
                    }
                    string value1 = string.Empty;
                    foreach (var valueItem in device.CodePage.KeyValuePairs.Keys)
                    {
                        if (device.CodePage.KeyValuePairs[valueItem] == device.CodePage.Value)
                        {
                            value1 = valueItem;
                            break;
                        }
                    }
                    return "HID键盘配置:" + value + ",Code Page:" + value1;
                }
            }
            // Action names are reached only after the loop returns nothing, and they return fixed
            // text instead of a setting value.
            if (name == "恢复出厂设置")
            {
                return "恢复出厂设置";
            }
            else if (name == "复位")
            {
                return "复位";
            }
            else if (name == "UVC模式")
            {
                return "切换至UVC模式";
            }
            else if (name == "BOOT模式")
            {
                return "切换至BOOT模式";
            }
            return null;
        }
        /// <summary>
        /// Parses hyphen-separated hex text into records of a type byte, a length byte and that
        /// many value bytes, keyed by type. A later record with the same type overwrites an earlier
        /// one. For example, "00-01-02-20-02-01-02" yields 0x00 → "UVC" and 0x20 → 258.
        /// </summary>
        public static Dictionary<byte, object> ParseTlvData(string hexData)
        {
            //"00-01-04-00-01-FF-E0-02-00-80-E1-03-04-01-AA-BB-CC-E2-02-00-11-E3-02-00-10-E4-02-00-00-E5-02-00-00"
            Dictionary<byte, object> tlv = new Dictionary<byte, object>();
            // RemoveEmptyEntries drops the empty pieces left by doubled or trailing hyphens, so
            // "0A--01-" still splits into two bytes.
            string[] rawData = hexData.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            while (i < rawData.Length)
            {
                byte type = Convert.ToByte(rawData[i++], 16);
                byte len = Convert.ToByte(rawData[i++], 16);
                byte[] value = new byte[len];
                for (int j = 0; j < len; j++)
                {
                    // A record cut short by the end of the data ends parsing: the records decoded
                    // before it are returned and the partial one is dropped.
                    if (i >= rawData.Length)
                        return tlv;
                    value[j] = Convert.ToByte(rawData[i++], 16);
                }
                switch (type)
                {
                    // Type 0x00 maps its first value byte to a mode name, and an empty value adds
                    // no entry.
                    case 0x00:
                        if (value.Length > 0)
                        {
                            switch (value[0])
                            {
                                case 0: tlv[type] = "APP"; break;
                                case 1: tlv[type] = "BOOT"; break;
                                case 2: tlv[type] = "UVC"; break;
                                default: tlv[type] = "Unknown"; break;
                            }
                        }
                        break;
                    case 0x20:
                        if (value.Length == 2)
                        {
                            // The value is big-endian, with the first byte as the high byte, so 01
                            // 02 becomes 0x0102 = 258. A length other than 2 adds no entry.
                            int temp = (value[0] << 8) | value[1];
                            tlv[type] = temp;
                        }
                        break;
                    case 0x21:
                        if (value.Length == 3)
                        {
                            // Three bytes become a dotted decimal string, e.g. 01 0A 03 →
                            // "1.10.3". Any other length adds no entry.
                            tlv[type] = $"{value[0]}.{value[1]}.{value[2]}";
                        }
                        break;
                    case 0x22:
                        // Types 0x22 and 0x23 are decoded as ASCII text, and Encoding.ASCII turns
                        // any byte above 0x7F into '?'.
                        tlv[type] = Encoding.ASCII.GetString(value);
                        break;
                    case 0x23:
                        tlv[type] = Encoding.ASCII.GetString(value);
                        break;
                    default:
                        // Types not handled above keep their raw value bytes as a byte[].
                        tlv[type] = value;
                        break;
                }
            }

            return tlv;
        }

        /// <summary>
        /// 配置块的 TLV 记录: 标签 1 字节, 长度 1 字节 (标签 0x0E 的值为 903 或 924 字节, 长度 2 字节, 低位在前), 值.
        /// settingName 为两位大写十六进制的标签, 如 "0B"; 记录不完整时就此结束
        /// </summary>
        private static List<(string settingName, int settingLength, byte[] settingValue)> ParseTlvDatas(byte[] tlvData)
        {
            var records = new List<(string settingName, int settingLength, byte[] settingValue)>();
            int i = 0;
            // At least a tag byte and a one-byte length must remain before a record is read.
            while (i + 2 <= tlvData.Length)
            {
                byte tag = tlvData[i++];
                int length = tlvData[i++];
                // For tag 0x0E, the next byte is the high byte of the length: 0E 87 03 gives 0x87
                // | 0x03 << 8 = 903. If no byte follows, the length stays at the single byte.
                if (tag == 0x0E && i < tlvData.Length) length |= tlvData[i++] << 8;
                if (i + length > tlvData.Length) break;
                // Skip/Take/ToArray copies the value bytes into a new array, so a record does not
                // share storage with tlvData.
                records.Add((tag.ToString("X2"), length, tlvData.Skip(i).Take(length).ToArray()));
                i += length;
            }
            return records;
        }

        /// <summary>
        /// Formats the bytes as uppercase hex pairs separated by spaces, e.g. {0x0A, 0xFF} → "0A
        /// FF". An empty array gives an empty string.
        /// </summary>
        private static string ByteArrayToString(byte[] arr)
        {
            return BitConverter.ToString(arr).Replace("-", " ");
        }
    }
}
