/*
 * Holds a device's configuration as setting items keyed by tag, loaded from a device response and
 * turned back into a write payload. LoadFromDeviceResponse gets the TLV block and the length-field
 * width through ApduParser, then parses the items through DynamicSettingItemFactory. Callers read
 * and change items by tag through the getters and SetSettingValue, then call
 * BuildDataForWriteCommand. That method drops the SpecialFunctions item and writes a header of tag
 * 0x00, a width marker and a total length, followed by the other items in ascending tag order. The
 * width stored by the last successful load picks the header's length format.
 */
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraraDor.Models.Configuration
{

    public class DeviceConfiguration
    {
        private byte[] _rawTlvDataBlock;
        private Dictionary<byte, ISettingItem> _parsedSettings = new Dictionary<byte, ISettingItem>();
        /// <summary>
        /// Width reported by the last successful load; it starts at 1, so the one-byte header
        /// format is used until a load reports 2.
        /// </summary>
        private int _lengthFieldWidth = 1;

        public bool LoadFromDeviceResponse(byte[] fullResponse)
        {
            try
            {
                // 1. 提取纯净的TLV数据区块和长度字段宽度
                var (tlvDataBlock, lengthWidth) = ApduParser.ExtractPureTlvData(fullResponse);
                // A null or empty block counts as a failed load, and the earlier configuration
                // stays in place.
                if (tlvDataBlock == null || tlvDataBlock.Length == 0)
                {
                    return false;
                }

                // 2. 解析配置; the state changes only after the parse succeeded
                var parsedSettings = DynamicSettingItemFactory.ParseTlvData(tlvDataBlock, lengthWidth);

                // 3. 存储原始数据块和长度字段宽度
                _rawTlvDataBlock = tlvDataBlock;
                _lengthFieldWidth = lengthWidth;
                _parsedSettings = parsedSettings;

                return true;
            }
            catch (Exception)
            {
                // Any exception from extraction or parsing is turned into false instead of
                // reaching the caller.
                return false;
            }
        }

        public IReadOnlyDictionary<byte, ISettingItem> GetAllSettings()
        {
            // Returns the live dictionary behind a read-only view, so later SetSettingValue calls
            // and the removal in BuildDataForWriteCommand show through it.
            return _parsedSettings;
        }

        public IEnumerable<KeyValuePair<byte, T>> GetSettingsByType<T>() where T : ISettingItem
        {
            // Filters by runtime type and casts each match; enumeration is deferred, so the
            // dictionary is read only when the caller iterates.
            return _parsedSettings.Where(kv => kv.Value is T).Select(kv => new KeyValuePair<byte, T>(kv.Key, (T)kv.Value));
        }

        public IEnumerable<string> GetAllSettingDetails()
        {
            foreach (var kvp in _parsedSettings)
            {
                var item = kvp.Value;
                var valueStr = FormatValue(item.Value);
                yield return $"Tag: 0x{kvp.Key:X2}, Length: {item.Length}, Value: {valueStr},value Type:{item.Value.GetType()}";
            }
        }

        private string FormatValue(object value)
        {
            if (value == null) return "null";
            
            if (value is byte[] bytes)
            {
                // Arrays of up to 8 bytes are shown in full, longer ones as their first 8 bytes
                // and an ellipsis; for example {01,02,03} gives "byte[3] { 01 02 03 }".
                if (bytes.Length <= 8)
                {
                    return $"byte[{bytes.Length}] {{ {BitConverter.ToString(bytes).Replace("-", " ")} }}";
                }
                else
                {
                    return $"byte[{bytes.Length}] {{ {BitConverter.ToString(bytes, 0, 8).Replace("-", " ")}... }}";
                }
            }
            
            if (value is byte b)
            {
                return $"0x{b:X2} ({b})";
            }
            
            if (value is ushort us)
            {
                return $"0x{us:X4} ({us})";
            }
            
            return value.ToString();
        }

        public bool ContainsTag(byte tag)
        {
            return _parsedSettings.ContainsKey(tag);
        }

        public T GetSettingValue<T>(byte tag)
        {
            if (_parsedSettings.TryGetValue(tag, out var item))
            {
                // A missing tag and a value of another type both give default(T), so a result of 0
                // for a numeric T looks the same as an absent tag; ContainsTag separates the two
                // cases.
                if (item.Value is T value)
                {
                    return value;
                }
            }
            return default(T);
        }

        public void SetSettingValue<T>(byte tag, T value)
        {
            if (tag == (byte)eConfigItem.SpecialFunctions)
            {
                Console.WriteLine("-");
            }
            if (_parsedSettings.TryGetValue(tag, out var item))
            {
                // 如果是字节数组类型,直接使用
                if (value is byte[] bytes)
                {
                    // 长度与读取的不同时按新长度建项, 同解析 (DynamicSettingItemFactory)
                    if (bytes.Length != item.Length)
                        _parsedSettings[tag] = item = DynamicSettingItemFactory.CreateFromDeviceData(tag, bytes.Length, bytes);
                    Console.WriteLine("item.Value:"+BitConverter.ToString(item.EncodeValueToBytes())+ ",byteValue:"+BitConverter.ToString(bytes));
                    // Whether the item was kept or rebuilt, the bytes reach it through its own
                    // UpdateValueFromBytes, which decides how they become the item's Value.
                    item.UpdateValueFromBytes(bytes);
                    Console.WriteLine("item.Value:" + BitConverter.ToString(item.EncodeValueToBytes()) + ",byteValue:" + BitConverter.ToString(bytes));
                }
                else
                {
                    // Values that are not byte arrays are stored as given, with no type or length
                    // check, so the item's EncodeValueToBytes must handle that type when the write
                    // payload is built.
                    item.Value = value;
                }
            }
            else
            {
                // 如果配置块中不存在该标记的项目,创建一个新项目
                var newItem = new FixedLengthSettingItem(1)
                {
                    Tag = tag,
                    Value = value
                };
                // An unknown tag gets a new FixedLengthSettingItem with length argument 1 that
                // holds the raw value; BuildDataForWriteCommand then writes it like any other
                // item.
                _parsedSettings[tag] = newItem;
            }
        }

        public int GetLengthFieldWidth() => _lengthFieldWidth;

        
        public byte[] BuildDataForWriteCommand()
        {
            // SpecialFunctions is removed from the stored dictionary itself, before the empty
            // check, so later reads no longer see it, and a configuration holding only that item
            // throws here.
            _parsedSettings.Remove((byte)eConfigItem.SpecialFunctions); // 删除0X0E这个配置项

            if (_parsedSettings == null || _parsedSettings.Count == 0)
            {
                throw new InvalidOperationException("未加载设备配置数据");
            }

            using (var ms = new MemoryStream())
            {
                // ==================== 阶段1：构建配置数据 ====================
                // 创建配置项数据块
                var configData = new List<byte>();
                // Tag 0x00 is skipped because it becomes the header below; each other item is
                // written as tag, length, then value bytes, in ascending tag order.
                foreach (var kvp in _parsedSettings.OrderBy(x => x.Key).Where(x => x.Key != 0x00))
                {
                    var item = kvp.Value;
                    configData.Add(item.Tag);

                    // 获取当前值的字节表示
                    byte[] valueBytes = item.EncodeValueToBytes();
                    int valueLength = valueBytes.Length;

                    // 根据长度编码规则写入长度
                    if (valueLength > 255)
                    {
                            // 2字节长度格式
                        byte lengthHigh = (byte)(0x80 | (valueLength >> 8));
                        // Values longer than 255 bytes get a two-byte length with the top bit of
                        // the first byte set; for example 300 bytes (0x012C) is written as 0x81
                        // 0x2C.
                        byte lengthLow = (byte)(valueLength & 0xFF);
                        configData.Add(lengthHigh);
                        configData.Add(lengthLow);
                    }
                    else
                    {
                            // 单字节长度格式
                        configData.Add((byte)valueLength);
                    }

                    // 添加值数据
                    configData.AddRange(valueBytes);
                }

                // Byte count of all item entries without the header; both header forms below add
                // their own header size to it.
                int configDataLength = configData.Count;

                // ==================== 阶段2：构建完整指令数据 ====================
                // 写入开始标签[0x00]
                ms.WriteByte(0x00);

                // 在构建数据前输出当前内容
                Console.WriteLine(BitConverter.ToString(ms.ToArray()));

                // 获取开始标签项（如果存在）
                if (_parsedSettings.TryGetValue(0x00, out var startTagItem))
                {
                    // 写入开始标签长度字段
                    byte[] tagLengthBytes;
                    // With width 2 the header is 0x00, 0x02 and a ushort of data length + 4, in
                    // the machine's byte order; on a little-endian machine 100 bytes of items give
                    // 00 02 68 00.
                    if (_lengthFieldWidth == 2)
                    {
                        tagLengthBytes = BitConverter.GetBytes((ushort)(configDataLength + 4)); // 包含校验和
                        ms.WriteByte(0x02); // 2字节长度标识
                                            // 在构建数据前输出当前内容
                        Console.WriteLine(BitConverter.ToString(ms.ToArray()));
                    }
                    else
                    {
                        // With width 1 the header is 0x00, 0x01 and data length + 3, so 100 bytes
                        // of items give 00 01 67.
                        tagLengthBytes = new byte[] { (byte)(configDataLength + 3) };
                        ms.WriteByte(0x01); // 1字节长度标识
                                            // 在构建数据前输出当前内容
                        Console.WriteLine(BitConverter.ToString(ms.ToArray()));
                    }

                    // 写入开始标签长度
                    ms.Write(tagLengthBytes, 0, tagLengthBytes.Length);
                    Console.WriteLine(BitConverter.ToString(ms.ToArray()));

                }
                else
                {
                    // 写入默认开始标签（如果未在配置块中找到）
                    if (_lengthFieldWidth == 2)
                    {
                        // Without a stored 0x00 item the header is the same as with one: the width
                        // byte, then the length including the header.
                        var configLengthWithChecksum = BitConverter.GetBytes((UInt16)(configDataLength + 4)); // 2字节长度
                        ms.WriteByte(0x02); // 2字节长度标识
                        ms.Write(configLengthWithChecksum, 0, 2);
                    }
                    else
                    {
                        ms.WriteByte(0x01); // 1字节长度标识
                        ms.WriteByte((byte)(configDataLength + 3)); // 1字节长度
                    }
                }

                // 写入标签数据
                ms.Write(configData.ToArray(), 0, configData.Count);

                // 返回构建的完整数据
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Walks entries of one-byte tag and one-byte length, stepping 2 + length each time, until
        /// it finds tag 0x00. It then writes the whole array's length as a ushort into the two
        /// bytes after that entry's length byte; a 20-byte array gets 14 00 on a little-endian
        /// machine. If no 0x00 tag is found, the array is left unchanged.
        /// </summary>
        private void UpdateTotalLength(ref byte[] tlvData)
        {
            int offset = 0;
            while (offset < tlvData.Length)
            {
                byte tag = tlvData[offset];
                byte len = tlvData[offset + 1];

                if (tag == 0x00) // 找到开始标签
                {
                    // 计算总长度（包括校验和）
                    byte[] totalLength = BitConverter.GetBytes((ushort)tlvData.Length);
                    // 更新开始标签的长度字段
                    tlvData[offset + 2] = totalLength[0];
                    tlvData[offset + 3] = totalLength[1];
                    return;
                }

                // 跳过当前标签
                offset += 2 + len;
            }
        }
    }
}
