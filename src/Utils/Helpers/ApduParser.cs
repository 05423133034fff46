/*
 * Turns a device response frame into configuration items. ExtractPureTlvData checks the frame's
 * start and status bytes and cuts out the TLV area that lies between the 9-byte header and the 2
 * trailing bytes. ParseTlvData then walks that area as records of tag, one-byte length and value.
 * It hands each record to DynamicSettingItemFactory and keys the result by tag.
 * DetermineLengthFieldWidth holds a separate rule for guessing whether a length field is 1 or 2
 * bytes wide.
 */
using DraraDor.Models.Configuration;
using DraraDor.Utils.Interfaces;
using System;
using System.Collections.Generic;

namespace DraraDor.Utils.Helpers
{
    /// <summary>
    /// APDU指令解析器，用于解析设备返回的TLV格式配置数据
    /// </summary>
    public class ApduParser
    {
        /// <summary>
        /// 从完整响应报文中提取TLV数据区
        /// </summary>
        /// <param name="fullResponse">完整的设备响应报文</param>
        /// <returns>包含TLV数据和Vlength长度字段宽度的元组</returns>
        public static (byte[] tlvData, int lengthFieldWidth) ExtractPureTlvData(byte[] fullResponse)
        {
            try
            {
                // 验证响应长度
                if (fullResponse == null || fullResponse.Length < 9)
                {
                    // Any input shorter than 9 bytes, including null, is rejected before the
                    // header is indexed up to the status byte at [8].
                    throw new ArgumentException("响应数据长度不足");
                }

                // 验证STX
                if (fullResponse[0] != 0x02)
                {
                    throw new ArgumentException("无效的STX起始字节");
                }

                // 解析报文头
                int index = 2;

                // 跳过设备地址、子地址和命令码
                byte deviceAddr = fullResponse[index++];
                // Reading started at offset 2, so offset 1 is never read. Device address,
                // sub-address and command sit at offsets 2–4, and after the status byte at offset
                // 8 the index points to the TLV area at offset 9.
                byte subAddr = fullResponse[index++];
                byte command = fullResponse[index++];

                // Offsets 5 and 6 (aDataLength) are skipped unread, so the frame's own length
                // field is never compared with the array size.
                index++;
                index++;// aDataLength
                byte dataFlag = fullResponse[index++];

                // 读取状态码
                byte statusCode = fullResponse[index++];

                // 验证设备返回码
                if (statusCode != 0x00)
                {
                    throw new InvalidOperationException($"设备返回错误状态: 0x{statusCode:X2}");
                }

                // 计算TLV数据长度
                int tlvDataLength = fullResponse.Length - 9 - 2;
                // The length above removes the 9 header bytes and the 2 trailing bytes, which
                // TlvDebugHelper reads as BCC and ETX. A 20-byte frame gives 9 TLV bytes at
                // offsets 9–17, while an 11-byte frame gives 0 and is rejected here.
                if (tlvDataLength <= 0)
                {
                    throw new ArgumentException($"TLV数据长度无效: {tlvDataLength}");
                }

                // 提取TLV数据
                byte[] tlvData = new byte[tlvDataLength];
                Array.Copy(fullResponse, index, tlvData, 0, tlvDataLength);

                int vLengthFieldSize = 0;

                // 基于全局Len判断，如果Len超过255，说明使用2字节
                if (tlvDataLength > 255)
                {
                    vLengthFieldSize = 2;
                }
                else
                {
                    vLengthFieldSize = 1;
                }

                // The width is 2 only when the TLV area exceeds 255 bytes.
                return (tlvData, vLengthFieldSize);
            }
            catch (Exception)
            {
                // A bare throw passes the exception on with its original stack trace.
                throw; // 重新抛出异常
            }
        }

        /// <summary>
        /// 智能判断Vlength长度字段是用1字节还是2字节
        /// </summary>
        private static int DetermineLengthFieldWidth(byte[] tlvData, int tlvDataLength)
        {
            // Falls back to 1 when the data is under 3 bytes or the first tag is not 0x00.
            if (tlvData.Length < 3)
                return 1;

            // 检查第一个Tag是否为ICS_config_idex (0x00)
            if (tlvData[0] != 0x00)
                return 1;

            // 尝试1字节解析
            byte len1Byte = tlvData[1];

            // 尝试2字节解析（如果有足够空间）
            if (tlvData.Length >= 4)
            {
                byte low = tlvData[1];
                byte high = tlvData[2];
                // The two-byte candidate is little-endian, with the low byte first.
                ushort len2Bytes = (ushort)((high << 8) | low);

                // 计算各种情况下的剩余长度
                int remaining1Byte = len1Byte;
                int remainingTotal = tlvData.Length - 1; // 总长度-Tag(1字节)

                // 计算差值：选择最接近剩余长度的方案
                int diff1Byte = Math.Abs(remaining1Byte - (remainingTotal - 1)); // 1字节：-1字节Tag-1字节Vlength
                // Each candidate is compared with the bytes left after the tag and its own length
                // field. With 300 bytes starting 00 29 01, the one-byte length 41 is set against
                // 298 (diff 257) and the two-byte length 0x0129 = 297 against 297 (diff 0), so 2
                // wins. A tie keeps 1.
                int diff2Bytes = Math.Abs(len2Bytes - (remainingTotal - 2)); // 2字节：-1字节Tag-2字节Vlength

                if (diff2Bytes < diff1Byte)
                {
                    return 2;
                }
            }

            return 1;
        }


        /// <summary>
        /// 解析TLV数据为配置项字典
        /// </summary>
        public static Dictionary<byte, ISettingItem> ParseTlvData(byte[] tlvData)
        {
            var settings = new Dictionary<byte, ISettingItem>();

            // 遍历TLV数据
            int i = 0;
            // Each record is a 1-byte tag, a 1-byte length and that many value bytes, so 00 02 AA
            // BB 05 01 CC yields tag 0 with AA BB and tag 5 with CC. A truncated last record ends
            // the loop silently, and the items read so far are kept.
            while (i < tlvData.Length)
            {
                // 确保有足够的字节读取Tag和Length
                if (i + 2 > tlvData.Length)
                    break;

                byte tag = tlvData[i++];
                byte length = tlvData[i++];

                // 确保有足够的字节读取Value
                if (i + length > tlvData.Length)
                    break;

                byte[] value = new byte[length];
                Array.Copy(tlvData, i, value, 0, length);
                i += length;

                // 使用动态设置项工厂创建设置项
                ISettingItem setting = DynamicSettingItemFactory.CreateFromDeviceData(tag, length, value);
                // Assigning through the indexer lets a repeated tag replace the earlier item
                // instead of throwing.
                settings[tag] = setting;
            }

            return settings;
        }

    }

}
