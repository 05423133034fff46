/*
 * Text setting, such as a custom prefix or suffix, whose Value is held either as display text with
 * slash escapes or as a hex string, as IsHexFormat selects. Switching the flag converts the stored
 * value with ConvertTextToHex or ConvertHexToText and notifies both properties. If the conversion
 * fails, it shows a message box and flips the flag back, leaving the value as it was. Both
 * converters use one escape syntax: a doubled slash, control bytes by name and other bytes as /XX.
 * ToString gives help text in the current UI language, with special wording for the append-prefix
 * and append-suffix items.
 */
using DraraDor.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    public class TextSettingItem : SettingItemBase
    {
        [XmlIgnore]
        public byte Specialdata { get; set; }

        #region 自定义前后缀

        /// <summary>
        /// Backing field for Value; IsHexFormat and the conversion helpers rewrite it directly and
        /// raise the Value notification themselves.
        /// </summary>
        public string _value;
        private bool _isHexFormat; // 是否为十六进制格式
        /// <summary>
        /// Names for bytes 0x00 to 0x1F, keyed in upper case with a leading slash;
        /// StringToByteArray looks up three-character slices in it, and ConvertTextToHex looks up
        /// two- and three-letter names.
        /// </summary>
        private readonly Dictionary<string, byte> controlChars = new Dictionary<string, byte>
        {
            { "/NUL", 0x00 }, { "/SOH", 0x01 }, { "/STX", 0x02 }, { "/ETX", 0x03 },
            { "/EOT", 0x04 }, { "/ENQ", 0x05 }, { "/ACK", 0x06 }, { "/BEL", 0x07 },
            { "/BS", 0x08 }, { "/HT", 0x09 }, { "/LF", 0x0A }, { "/VT", 0x0B },
            { "/FF", 0x0C }, { "/CR", 0x0D }, { "/SO", 0x0E }, { "/SI", 0x0F },
            { "/DLE", 0x10 }, { "/DC1", 0x11 }, { "/DC2", 0x12 }, { "/DC3", 0x13 },
            { "/DC4", 0x14 }, { "/NAK", 0x15 }, { "/SYN", 0x16 }, { "/ETB", 0x17 },
            { "/CAN", 0x18 }, { "/EM", 0x19 }, { "/SUB", 0x1A }, { "/ESC", 0x1B },
            { "/FS", 0x1C }, { "/GS", 0x1D }, { "/RS", 0x1E }, { "/US", 0x1F }
        };

        private byte[] StringToByteArray(string str)
        {
            var result = new List<byte>();

            for (int i = 0; i < str.Length; i++)
            {
                // Only three-character slices are looked up, slash included, so a two-letter name
                // such as "/CR" becomes 0x0D, while "/NUL" never matches and stays as its four
                // characters; "A/CR" gives 41 0D.
                if (str[i] == '/' && i + 2 < str.Length)
                {
                    string possibleControl3 = str.Substring(i, 3);
                    Console.WriteLine("possibleControl3:" + possibleControl3);
                    if (controlChars.ContainsKey(possibleControl3.ToUpper()))
                    {
                        result.Add(controlChars[possibleControl3.ToUpper()]);
                        i += 2; // 跳过后面两个字符
                    }
                    else
                    {
                        result.Add((byte)str[i]); // 不是控制字符，按普通字符处理
                    }
                }
                else
                {
                    result.Add((byte)str[i]); // 普通字符
                }
            }

            return result.ToArray();
        }

        public bool IsHexFormat
        {
            get => _isHexFormat;
            set
            {
                if (_isHexFormat != value)
                {
                    _isHexFormat = value;
                    OnPropertyChanged(nameof(IsHexFormat));

                    // A null or empty value only flips the flag, since there is nothing to
                    // convert.
                    if (string.IsNullOrEmpty(_value))
                        return;

                    try
                    {
                        if (_isHexFormat)
                        {
                            // Text to hex, for example "A/CR/LF" becomes "410D0A".
                            _value = ConvertTextToHex(_value);
                        }
                        else
                        {
                            _value = ConvertHexToText(_value);
                        }
                        OnPropertyChanged(nameof(Value));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("格式转换失败: " + ex.Message, "转换错误",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        // The converter threw before _value was assigned, so restoring the flag is
                        // enough to keep the value and the flag in step.
                        _isHexFormat = !_isHexFormat; // 恢复原始格式
                        OnPropertyChanged(nameof(IsHexFormat));
                    }
                }
            }
        }

        /// <summary>
        /// Declared after IsHexFormat, so a settings file holds the flag before the value and
        /// loading does not convert a hex value a second time.
        /// </summary>
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        /// <summary>
        /// Hex to display text: printable ASCII stays as is except '/', which becomes "//", control
        /// bytes become /NAME, and any other byte becomes /XX. For example "41 0D 0A" gives
        /// "A/CR/LF", and 0xED gives "/ED".
        /// </summary>
        private string ConvertHexToText(string hex)
        {
            // 验证十六进制字符串
            if (hex.Length % 2 != 0 || !Regex.IsMatch(hex, "^[0-9A-Fa-f]+$"))
            {
                // An odd length or any character that is not a hex digit, spaces included, is
                // rejected; the IsHexFormat setter catches this and restores the flag.
                throw new ArgumentException("无效的十六进制格式");
            }

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            var result = new StringBuilder();
            foreach (byte b in bytes)
            {
                switch (b)
                {
                    case 0x00: result.Append("/NUL"); break;
                    case 0x01: result.Append("/SOH"); break;
                    case 0x02: result.Append("/STX"); break;
                    case 0x03: result.Append("/ETX"); break;
                    case 0x04: result.Append("/EOT"); break;
                    case 0x05: result.Append("/ENQ"); break;
                    case 0x06: result.Append("/ACK"); break;
                    case 0x07: result.Append("/BEL"); break;
                    case 0x08: result.Append("/BS"); break;
                    // 0x09 is written as /HT, as BarcodeSettingsParser writes it.
                    case 0x09: result.Append("/HT"); break;
                    case 0x0A: result.Append("/LF"); break;
                    case 0x0B: result.Append("/VT"); break;
                    case 0x0C: result.Append("/FF"); break;
                    case 0x0D: result.Append("/CR"); break;
                    case 0x0E: result.Append("/SO"); break;
                    case 0x0F: result.Append("/SI"); break;
                    case 0x10: result.Append("/DLE"); break;
                    case 0x11: result.Append("/DC1"); break;
                    case 0x12: result.Append("/DC2"); break;
                    case 0x13: result.Append("/DC3"); break;
                    case 0x14: result.Append("/DC4"); break;
                    case 0x15: result.Append("/NAK"); break;
                    case 0x16: result.Append("/SYN"); break;
                    case 0x17: result.Append("/ETB"); break;
                    case 0x18: result.Append("/CAN"); break;
                    case 0x19: result.Append("/EM"); break;
                    case 0x1A: result.Append("/SUB"); break;
                    case 0x1B: result.Append("/ESC"); break;
                    case 0x1C: result.Append("/FS"); break;
                    case 0x1D: result.Append("/GS"); break;
                    case 0x1E: result.Append("/RS"); break;
                    case 0x1F: result.Append("/US"); break;
                    // A slash is doubled, as ConvertTextToHex reads "//", so the text converts back.
                    case 0x2F: result.Append("//"); break;
                    // 0x7F is written as /DEL, which ConvertTextToHex accepts even though the name
                    // is not in controlChars.
                    case 0x7F: result.Append("/DEL"); break;
                    default:
                        // Printable ASCII is kept as is; only bytes 0x80 to 0xFF reach the /XX
                        // form.
                        if (b >= 0x20 && b <= 0x7E)
                        {
                            result.Append((char)b);
                        }
                        else
                            result.Append($"/{b:X2}"); // 非ASCII字符用/XX表示
                        break;
                }
            }
            return result.ToString();
        }

        public string ConvertTextToHex(string text)
        {
            var result = new StringBuilder();
            // The output has uppercase digits and no separators; for example "A//B" gives
            // "412F42".
            int i = 0;

            while (i < text.Length)
            {
                if (text[i] == '/')
                {
                    // 检查是否是转义序列
                    if (i + 1 >= text.Length)
                        throw new ArgumentException("无效的转义序列");

                    if (text[i + 1] == '/') // //表示字面上的/
                    {
                        result.Append("2F");
                        i += 2;
                        continue;
                    }

                    // 提取转义序列名: the names BarcodeSettingsParser writes, the longest first
                    // (/DC1, /DEL, then /CR), else two characters read as /XX hex, so "/CRA" is
                    // /CR followed by A and "/9B" is 0x9B.
                    string escape = null;
                    // n starts at 3, or lower near the end of the string, and stops at 2, so a
                    // two-character slice is always accepted when available. The longest match
                    // wins, so "/SOH" is read as 0x01, never as 0x0E followed by H. With one
                    // character left the loop does not run, the rest of the string becomes the
                    // escape and fails the hex check; for example "A/C" throws.
                    for (int n = Math.Min(3, text.Length - i - 1); n >= 2 && escape == null; n--)
                    {
                        string name = text.Substring(i + 1, n).ToUpper();
                        if (controlChars.ContainsKey("/" + name) || name == "DEL" || n == 2)
                            escape = name;
                    }
                    escape ??= text.Substring(i + 1);
                    // end points just past the escape name, where scanning resumes.
                    int end = i + 1 + escape.Length;
                    byte value;
                    switch (escape.ToUpper())
                    {
                        case "NUL": value = 0x00; break;
                        case "SOH": value = 0x01; break;
                        case "STX": value = 0x02; break;
                        case "ETX": value = 0x03; break;
                        case "EOT": value = 0x04; break;
                        case "ENQ": value = 0x05; break;
                        case "ACK": value = 0x06; break;
                        case "BEL": value = 0x07; break;
                        case "BS": value = 0x08; break;
                        case "HT": value = 0x09; break;
                        case "LF": value = 0x0A; break;
                        case "VT": value = 0x0B; break;
                        case "FF": value = 0x0C; break;
                        case "CR": value = 0x0D; break;
                        case "SO": value = 0x0E; break;
                        case "SI": value = 0x0F; break;
                        case "DLE": value = 0x10; break;
                        case "DC1": value = 0x11; break;
                        case "DC2": value = 0x12; break;
                        case "DC3": value = 0x13; break;
                        case "DC4": value = 0x14; break;
                        case "NAK": value = 0x15; break;
                        case "SYN": value = 0x16; break;
                        case "ETB": value = 0x17; break;
                        case "CAN": value = 0x18; break;
                        case "EM": value = 0x19; break;
                        case "SUB": value = 0x1A; break;
                        case "ESC": value = 0x1B; break;
                        case "FS": value = 0x1C; break;
                        case "GS": value = 0x1D; break;
                        case "RS": value = 0x1E; break;
                        case "US": value = 0x1F; break;
                        case "DEL": value = 0x7F; break;
                        default:
                            // 尝试解析为十六进制
                            if (escape.Length != 2 || !byte.TryParse(escape, System.Globalization.NumberStyles.HexNumber, null, out value))
                                throw new ArgumentException($"未知的转义序列: /{escape}");
                            break;
                    }

                    result.Append(value.ToString("X2"));
                    i = end;
                }
                else
                {
                    // 检查是否为ASCII(0-255)
                    char c = text[i];
                    // Characters with codes up to 255 are written as that code, so Latin-1 letters
                    // such as é give E9, and anything above 255 throws.
                    if (c > 255)
                        throw new ArgumentException($"非ASCII字符: {c}");

                    result.Append(((byte)c).ToString("X2"));
                    i++;
                }
            }

            return result.ToString();
        }

        #endregion 自定义前后缀

        public string DefaultValue { get; set; }

        /// <summary>
        /// Decodes an even-length hex string as UTF-8 and returns an odd-length input unchanged; an
        /// even-length string with characters that are not hex digits makes Convert.ToByte throw
        /// FormatException.
        /// </summary>
        private string ConvertHexToString(string hex)
        {
            Console.WriteLine("hex:" + hex);
            if (string.IsNullOrEmpty(hex))
                return string.Empty;

            // 如果不是十六进制字符串则直接返回
            if (hex.Length % 2 != 0)
            {
                return hex;
            }

            // 解析十六进制字符串为字节数组
            var bytes = new List<byte>();
            for (int i = 0; i < hex.Length; i += 2)
            {
                string byteStr = hex.Substring(i, 2);
                bytes.Add(Convert.ToByte(byteStr, 16));
            }

            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        // 十六进制转换方法
        private void ConvertText(bool toHex)
        {
            if (toHex)
            {
                // 文本转十六进制
                byte[] bytes = StringToByteArray(_value);
                _value = BitConverter.ToString(bytes).Replace("-", "");
            }
            else
            {
                // 十六进制转文本
                byte[] bytes = Enumerable.Range(0, _value.Length)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToByte(_value.Substring(x, 2), 16))
                    .ToArray();

                char[] chars = new char[bytes.Length];
                for (int i = 0; i < bytes.Length; i++)
                {
                    chars[i] = (char)bytes[i];
                }
                _value = new string(chars);
            }
            OnPropertyChanged(nameof(_value));
            OnPropertyChanged(nameof(Value));
        }

        //十六进制判断
        private bool IsHex(string value)
        {
            // An empty string also counts as hex, since All holds when there are no characters;
            // both letter cases are accepted.
            return value.All(c => "0123456789abcdefABCDEF".Contains(c));
        }

        // 文本转十六进制
        private string ConvertStringToHex(string input)
        {
            // Writes each char's code as at least two uppercase hex digits; 'A' gives 41, and
            // codes above 0xFF take more digits, so U+4E2D gives 4E2D.
            return string.Join("", input.Select(c => ((int)c).ToString("X2")));
        }

        private static string FormatHexString(string hex)
        {
            StringBuilder formatted = new StringBuilder();

            foreach (var element in hex)
            {
                // Each single character is padded with a leading zero, so "AB" becomes "0A0B".
                formatted.Append(element.ToString().PadLeft(2, '0'));
            }

            return formatted.ToString();
        }

        private static string HexToAscii(string hex)
        {
            StringBuilder ascii = new StringBuilder();
            for (int i = 0; i < hex.Length; i += 2)
            {
                // Expects an even number of hex digits; each pair becomes the char with that code,
                // for example "4142" gives "AB".
                char c = Convert.ToChar(Convert.ToByte(hex.Substring(i, 2), 16));
                ascii.Append(c);
            }
            return ascii.ToString();
        }

        public string OldValue { get; set; }

        /// <summary>
        /// 通知UI更新
        /// </summary>
        public void RaiseValueChanged()
        {
            OnPropertyChanged(nameof(Value));
        }

        public override string ToString()
        {
            // The append-prefix and append-suffix items are recognised by their display name, so
            // each language branch checks the name used in that language.
            if (ResourceHelper.CurrentLanguage==AppLanguage.Chinese)
            {
                // 特定属性的自定义描述（保持原有逻辑）
                if (Name == "追加前缀")
                    return "在自定义前缀的基础上追加前缀，可重复追加";
                if (Name == "追加后缀")
                    return "在自定义后缀的基础上追加后缀，可重复追加";

                return $"{Name}，直接输入可显示字符的 ASCII 值。控制字符应使用 /+ 缩写，例如添加回车换行时输入 /CR/LF。对于扩展 ASCII 字符，可以勾选 HEX 复选框切换到十六进制数据输入，例如：EDED0D。注：会覆盖追加的前后缀。";
            }
            else
            {
                if (Name == "add a prefix")
                    return "Add a prefix to the custom prefix, it can be added repeatedly.";
                if (Name == "add a suffix")
                    return "Add a suffix to the custom suffix, it can be added repeatedly.";

                return $"{Name}, directly input the ASCII value of the displayed characters. Control characters should be abbreviated with /+, such as entering /CR/LF to add carriage return and line feed. For extended ASCII characters, you can check the HEX checkbox to switch to hexadecimal data input, e.g., EDED0D. Note: This will overwrite the added prefixes and suffixes.";
            }
        }
    }
}
