/*
 * Turns a tag-length-value byte stream into setting items keyed by tag. ParseTlvData walks the
 * stream record by record and hands each value to CreateFromDeviceData. That method picks an item
 * class from the value length, and for some lengths from the tag, then loads the bytes into it.
 * Parsing stops quietly at the first repeated tag or truncated record and returns whatever was
 * read before it.
 */
using DraraDor.Utils.Interfaces;
using System;
using System.Collections.Generic;


namespace DraraDor.Models.Configuration
{
    public static class DynamicSettingItemFactory
    {
        /// <summary>
        /// lengthFieldWidth only matters for the SpecialFunctions tag, where a width of 2 means a
        /// two-byte length, low byte first; every other tag uses one length byte, so its value is
        /// at most 255 bytes.
        /// </summary>
        public static Dictionary<byte, ISettingItem> ParseTlvData(byte[] tlvData, int lengthFieldWidth)
        {
            Console.WriteLine(BitConverter.ToString(tlvData));
            var result = new Dictionary<byte, ISettingItem>();
            int index = 0;
            int dataLength = tlvData.Length;

            while (index < dataLength)
            {
                if (index >= dataLength) break;
                byte tag = tlvData[index++];
                // A repeated tag ends parsing, so items read before it are kept and everything
                // after it is dropped.
                if (result.ContainsKey(tag)) break;
                int length = 0;

                // 解析长度字段
                if (index >= dataLength) break;
                // This needs two bytes left after the tag; with only one left, the single-byte
                // branch reads it instead.
                if (tag == (byte)eConfigItem.SpecialFunctions && lengthFieldWidth == 2 && index + 1 < dataLength)
                {
                    byte lenLow = tlvData[index++];
                    Console.WriteLine($"lenLow: 0x{lenLow:X2}");
                    byte lenHigh = tlvData[index++];
                    Console.WriteLine($"lenHigh: 0x{lenHigh:X2}");
                    // Example: lenLow 0x10 and lenHigh 0x01 give 0x0110, which is 272.
                    length = (lenHigh << 8) | lenLow;
                    Console.WriteLine($"Length:{length}");
                }
                else
                {
                    length = tlvData[index++];
                }
                // A value running past the end of the buffer ends parsing without adding a partial
                // item.
                if (index + length > dataLength) break;

                byte[] valueData = new byte[length];
                Array.Copy(tlvData, index, valueData, 0, length);
                index += length;

                result[tag] = CreateFromDeviceData(tag, length, valueData);
            }

            return result;
        }

        /// <summary>
        /// Lengths 0 and 1 give fixed items. For length 2, oaeFeedback and OutputCodeInhibit give a
        /// word item, and other tags a fixed item. For length 3, aiTmplCache and aiTmplPPM give a
        /// triple-byte item, TimePeriod a raw item, and others a fixed item. Longer values always
        /// give a raw item.
        /// </summary>
        public static ISettingItem CreateFromDeviceData(byte tag, int length, byte[] valueData)
        {
            ISettingItem item = null;

            Console.WriteLine($"tag:{tag:X2},length:{length},ValueData:{BitConverter.ToString(valueData)}");
            switch (length)
            {
                case 0:
                    item = new FixedLengthSettingItem(0);
                    break;
                case 1:
                    item = new FixedLengthSettingItem(1);
                    break;
                case 2:
                    if (tag == (byte)eConfigItem.oaeFeedback || tag == (byte)eConfigItem.OutputCodeInhibit)
                        item = new WordSettingItem();
                    else
                        item = new FixedLengthSettingItem(2);
                    break;
                case 3:
                    if (tag == (byte)eConfigItem.aiTmplCache || tag == (byte)eConfigItem.aiTmplPPM)
                    {
                        item = new TripleByteSettingItem();
                        Console.WriteLine($"ValueData:{valueData}");
                    }
                    else if (tag == (byte)eConfigItem.TimePeriod)
                        item = new RawTlvSettingItem();
                    else
                        item = new FixedLengthSettingItem(3);
                    break;
                default:
                    item = new RawTlvSettingItem();
                    break;
            }

            if (item != null)
            {
                // The tag is assigned before the bytes are loaded, so the item is fully identified
                // once decoding runs.
                item.Tag = tag;
                item.UpdateValueFromBytes(valueData);
            }
            else
            {
                item = new RawTlvSettingItem { Tag = tag };
                item.UpdateValueFromBytes(valueData);
            }

            return item;
        }
    }
}
