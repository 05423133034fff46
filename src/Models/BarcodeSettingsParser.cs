/*
 * Decodes a scanner's per-symbology prefix/suffix table from a raw byte block into one
 * BarcodeSetting per group. Parse reads 21 groups of 43 bytes and names each group by its
 * position. Parse220 reads 21 groups of 44 bytes and names each group by a leading type-ID byte.
 * In both, the opcode byte picks whether the 42 data bytes hold a prefix, a suffix or both. Each
 * value is read by ParseLvData as a length byte plus content and rendered as escaped text or hex.
 * Any length other than 903 or 924 throws ArgumentException before parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraraDor.Models
{
    public class BarcodeSettingsParser
    {
        // 解析file文件中的数据
        public List<BarcodeSetting> Parse(byte[] data)
        {            
            // Names are assigned by group position, so group 0 is Code39 and group 20 is PDF417;
            // reordering this array renames the groups.
            string[] barcodeTypes = {
                "Code39", "Code32", "Code128", "GS1-128", 
                "UPC-A", "UPC-E", "EAN13", "EAN8",
                "EAN13+2Digits", "EAN13+5Digits",
                "EAN8+2Digits", "EAN8+5Digits",
                "UPC-A+2Digits", "UPC-A+5Digits",
                "UPC-E+2Digits", "UPC-E+5Digits",
                "Code93", "Interleaved2of5",
                "QR", "DataMatrix", "PDF417"
            };

            // 验证数据长度 (21组 × 43字节 = 903字节)
            if (data.Length != 903)
                throw new ArgumentException($"Invalid data length: {data.Length} bytes. " +
                                          "Expected 903 bytes (21 groups of 43 bytes).");

            List<BarcodeSetting> settings = new List<BarcodeSetting>();

            // 按43字节分组处理
            for (int groupIndex = 0; groupIndex < 21; groupIndex++)
            {
                // Group 2 starts at 2 × 43 = 86: byte 86 is the opcode and bytes 87–128 are the 42
                // data bytes.
                int offset = groupIndex * 43; // 每组43字节

                byte opCode = data[offset];
                byte[] groupData = new byte[42];
                Array.Copy(data, offset + 1, groupData, 0, 42);

                // In both parsers IsHexFormat is still its default false when read below, so every
                // value they produce goes through ToEscapedString.
                BarcodeSetting setting = new BarcodeSetting
                {
                    Type = groupIndex < barcodeTypes.Length ? barcodeTypes[groupIndex] : $"Unknown_{groupIndex + 1}",
                    OpCode = opCode
                };

                int prefixEnd;

                // 0x83 leaves Prefix and Suffix empty. An unknown opcode writes an error text into
                // Prefix instead of throwing, so one bad group does not stop the rest.
                switch (opCode)
                {
                    case 0x01: // 0x01 - 前缀
                        setting.Prefix = ParseLvData(groupData, out _, setting.IsHexFormat);
                        break;
                    case 0x02: // 0x02 - 后缀
                        setting.Suffix = ParseLvData(groupData, out _, setting.IsHexFormat);
                        break;
                    case 0x03: // 0x03 - 前缀与后缀
                        // Both fields share the 42 bytes. With data 03 'A' 'B' 'C' 02 'X' 'Y',
                        // Prefix is "ABC", prefixEnd is 4, and the suffix parsed from index 4 is
                        // "XY".
                        setting.Prefix = ParseLvData(groupData, out prefixEnd, setting.IsHexFormat);

                        // prefixEnd is at most 21 for a 42-byte group, so the suffix is read from
                        // the remaining 21 or more bytes.
                        if (prefixEnd < groupData.Length)
                        {
                            byte[] suffixData = new byte[groupData.Length - prefixEnd];
                            Array.Copy(groupData, prefixEnd, suffixData, 0, suffixData.Length);
                            setting.Suffix = ParseLvData(suffixData, out _, setting.IsHexFormat);
                        }
                        break;
                    case 0x83:// 0x83 - 默认前缀
                        break;
                    default:
                        setting.Prefix = $"Invalid opcode: 0x{opCode:X2}";                        
                        break;
                }

                settings.Add(setting);
            }

            return settings;
        }

        /// <summary>
        /// Same rules as Parse, but each 44-byte group begins with a type-ID byte, so group order
        /// no longer decides the name.
        /// </summary>
        public List<BarcodeSetting> Parse220(byte[] data)
        {
            // 类型ID到类型名称映射
            Dictionary<byte, string> typeIdToName = new Dictionary<byte, string>
            {
                {0x00, "Code39"},
                {0x01, "Code32"},
                {0x02, "Code128"},
                {0x03, "GS1-128"},
                {0x04, "UPC-A"},
                {0x05, "UPC-E"},
                {0x06, "EAN13"},
                {0x07, "EAN8"},
                {0x08, "EAN13+2Digits" },
                {0x09, "EAN13+5Digits"},
                {0x0A, "EAN8+2Digits"},
                {0x0B, "EAN8+5Digits"},
                {0x0C, "UPC-A+2Digits"},
                {0x0D, "UPC-A+5Digits"},
                {0x0E, "UPC-E+2Digits"},
                {0x0F, "UPC-E+5Digits"},
                {0x10, "Code93"},
                {0x11, "Interleaved2of5"},
                {0x12, "QR"},
                {0x13, "DataMatrix"},
                {0x14, "PDF417"}
            };
            // 验证数据长度 (21组 × 44字节 = 924字节)

            if (data.Length != 924)
                throw new ArgumentException($"Invalid data length: {data.Length} bytes. " +
                                          "Expected 924 bytes (21 groups of 44 bytes).");

            List<BarcodeSetting> settings = new List<BarcodeSetting>();

            // 按44字节分组处理
            for (int groupIndex = 0; groupIndex < 21; groupIndex++)
            {
                // Group 1 starts at 44: byte 44 is the type ID, byte 45 the opcode, and bytes
                // 46–87 the data.
                int offset = groupIndex * 44; // 每组44字节

                byte typeId = data[offset];       // 第一个字节：类型ID
                byte opCode = data[offset + 1];   // 第二个字节：OpCode
                byte[] groupData = new byte[42];  // 剩余42字节：数据

                Array.Copy(data, offset + 2, groupData, 0, 42);

                // An ID missing from the map, such as 0x20, is named "Unknown_0x20". IDs may
                // repeat across groups, which gives settings with the same Type.
                string typeName = typeIdToName.ContainsKey(typeId)
                    ? typeIdToName[typeId]
                    : $"Unknown_0x{typeId:X2}";

                BarcodeSetting setting = new BarcodeSetting
                {
                    Type = typeName,
                    OpCode = opCode
                };

                int prefixEnd;

                switch (opCode)
                {
                    case 0x01: // Prefix only
                        setting.Prefix = ParseLvData(groupData, out _, setting.IsHexFormat);
                        break;
                    case 0x02: // Suffix only
                        setting.Suffix = ParseLvData(groupData, out _, setting.IsHexFormat);
                        break;
                    case 0x03: // Prefix and Suffix
                        setting.Prefix = ParseLvData(groupData, out prefixEnd, setting.IsHexFormat);

                        if (prefixEnd < groupData.Length)
                        {
                            byte[] suffixData = new byte[groupData.Length - prefixEnd];
                            Array.Copy(groupData, prefixEnd, suffixData, 0, suffixData.Length);
                            setting.Suffix = ParseLvData(suffixData, out _, setting.IsHexFormat);
                        }
                        break;
                    case 0x83:// Default Prefix
                        break;
                    default:
                        setting.Prefix = $"Invalid opcode: 0x{opCode:X2}";                        
                        break;
                }
                settings.Add(setting);
            }

            return settings;
        }

        /// <summary>
        /// Reads one length-prefixed field. dataEndIndex is the index just past the field: 1 for
        /// a zero length byte, 0 for empty data.
        /// </summary>
        private string ParseLvData(byte[] data, out int dataEndIndex, bool isHexFormat = false)
        {
            dataEndIndex = 0;

            // A zero length byte means "no value" and returns an empty string; the next field
            // starts after that byte.
            if (data.Length == 0) return "";
            if (data[0] == 0) { dataEndIndex = 1; return ""; }

            int length = data[0];
            // A length above 20 is rejected with a marker string and dataEndIndex 1. A following
            // suffix read then starts at byte 1, inside this field's content.
            if (length == 0 || length > 20)
            {
                dataEndIndex = 1;
                return "Invalid length";
            }

            int dataStart = 1;
            // Length 3 gives dataEndIndex 4: the length byte sits at 0 and the content at 1–3.
            dataEndIndex = dataStart + length;

            // 检查数据是否完整
            if (dataEndIndex > data.Length)
            {
                // When the declared length runs past the array, the content is clamped. Length 10
                // in a 6-byte array copies bytes 1–5 and sets dataEndIndex to 6.
                length = data.Length - dataStart;
                dataEndIndex = data.Length;
            }

            byte[] strData = new byte[length];
            Array.Copy(data, dataStart, strData, 0, length);

            // 根据参数决定使用哪种格式解析
            return isHexFormat ? ToHexString(strData) : ToEscapedString(strData);
        }

        /// <summary>
        /// Hex with no separators: bytes 0D 0A become "0D0A".
        /// </summary>
        private string ToHexString(byte[] data)
        {
            if (data.Length == 0) return "";

            // 格式：XXXXXX（每个字节的十六进制连续拼接）
            return BitConverter.ToString(data).Replace("-", "");
        }

        /// <summary>
        /// Control bytes become "/" plus their ASCII name and printable ASCII stays literal. Bytes
        /// 0x80–0xFF become "/" plus two hex digits, so 0D 41 FF gives "/CRA/FF".
        /// </summary>
        private string ToEscapedString(byte[] data)
        {
            if (data == null || data.Length == 0) return "";

            StringBuilder result = new StringBuilder();

            foreach (byte b in data)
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
                    case 0x7F: result.Append("/DEL"); break;

                    default:
                        if (b >= 0x20 && b <= 0x7E)
                        {
                            result.Append((char)b);
                        }
                        else
                        {
                            result.Append($"/{b:X2}");
                        }
                        break;
                }
            }
            return result.ToString();
        }

        // 条码规则提取类，用于后续手动编辑
        public class BarcodeSetting
        {
            public string Type { get; set; }
            /// <summary>
            /// The raw opcode as read, including unrecognised ones, whose Prefix then holds the
            /// error text.
            /// </summary>
            public byte OpCode { get; set; }
            /// <summary>
            /// Starts empty, so a setting whose opcode omits a field shows "" rather than null.
            /// </summary>
            public string Prefix { get; set; } = "";
            public string Suffix { get; set; } = "";
            /// <summary>
            /// Chooses hex or escaped text in ParseLvData, but both parsers read it from a freshly
            /// created setting.
            /// </summary>
            public bool IsHexFormat { get; set; } = false; 
        }

    }
}
