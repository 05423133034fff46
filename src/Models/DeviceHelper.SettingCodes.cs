/*
 * Turns device setting items into the byte frames the device accepts, then shows each frame either
 * as space-separated upper-case hex text or as a QR code bitmap. GetSettingCode is the entry point
 * by name: an item's own name goes through GetSettingFrame, a group name builds the whole group's
 * frame inline, and a few fixed names return a button's stored command. GetSettingFrame hands
 * grouped commands back to GetSettingCode and parses the hex it returns; for other items it builds
 * the frame through MessageBuilder. SetSettingValues reuses those frames to fill a
 * DeviceConfiguration tag by tag. Frames built inline share one layout: 0x02, eight header bytes
 * with a length byte at index 3 and a tag byte at index 6, the data, an XOR check byte over
 * everything after the 0x02, and an end byte.
 */
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using DraraDor.Utils.Builder;
using DraraDor.Utils.Helpers;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;


namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// 提取帧中间部分的数据。
        /// </summary>
        /// <param name="data">原始帧数据。</param>
        /// <returns>提取后的数据。</returns>
        public static byte[] ExtractMiddleData(byte[] data)
        {
            // A usable frame has at least 10 bytes and ends with 0x03. Anything else, including
            // null, returns an empty array rather than throwing.
            if (data == null || data.Length < 10 || data[data.Length - 1] != 0x03)
            {
                return new byte[0];
            }

            // Drops the 9 header bytes and the final end byte. A 12-byte frame gives 12 - 9 - 1 =
            // 2 bytes, at indices 9 and 10. In the layout built by GetSettingCode, those are the
            // data byte followed by the check byte. A 10-byte frame gives an empty result.
            int middleLength = data.Length - 9 - 1; // 总长度减去帧头和帧尾
            byte[] middleData = new byte[middleLength];
            Array.Copy(data, 9, middleData, 0, middleLength);

            return middleData;
        }

        /// <summary>
        /// 映射到范围内的值。
        /// </summary>
        public static int MapToRange(int value, int min, int max)
        {
            // Clamps the value into [min, max]. For example, MapToRange(300, 0, 255) returns 255
            // and MapToRange(-4, 0, 255) returns 0. The lower bound is tested first, so if min
            // exceeds max, a value below min returns min.
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }
            else
            {
                return value;
            }
        }


        /// <summary>
        /// Builds a one-value setting frame for a combo box or number item and returns it as a QR
        /// bitmap. The two branches build the same 12 bytes and differ only in how the value
        /// becomes a byte.
        /// </summary>
        public static System.Drawing.Bitmap PageGenerateQr(this SettingItemBase sib, string name)
        {
            // Parses a command written as "0x" plus hex digits, for example "0x05" gives 5,
            // because Convert.ToByte accepts that prefix in base 16. Any other form, such as a
            // four-character ASCII command, becomes tag 0. A value over 0xFF throws
            // OverflowException, and a null command throws at StartsWith.
            byte CommandHandle(string command)
            {
                if (command.StartsWith("0x"))
                {
                    return Convert.ToByte(command, 16);
                }

                return 0;
            }
            List<byte> cmdGroup = new List<byte>();

            if (sib is ComboBoxSettingItem comboBox)
            {
                cmdGroup = new List<byte>();
                byte command = CommandHandle(comboBox.Command);
                // Header bytes: 0x02 start, 0x00, 0x01, the length 5, 0x00, 0x04, the tag and two
                // zero bytes, then the one value byte. The length 5 counts the bytes from index 5
                // up to the check byte: 0x04, tag, 0x00, 0x00, value.
                cmdGroup.Add(0x02);
                cmdGroup.Add(0x00);
                cmdGroup.Add(1);
                cmdGroup.Add(5);
                cmdGroup.Add(0);
                cmdGroup.Add(0x04);
                cmdGroup.Add(command);
                cmdGroup.Add(0);
                cmdGroup.Add(0);
                // comboBox.Value goes in unchanged, so its type is already a byte.
                cmdGroup.Add(comboBox.Value);
                // The check byte XORs every byte from index 1 onward, leaving out the 0x02 start
                // byte. It is computed before the end byte is appended, so the end byte is not
                // part of it.
                byte bcc1 = 0x00;
                // 校验和
                for (int i = 1; i < cmdGroup.Count; i++)
                {
                    bcc1 ^= cmdGroup[i];
                }
                cmdGroup.Add(bcc1);
                cmdGroup.Add(ConstInfo.ETX);

                // BitConverter.ToString gives upper-case pairs joined by dashes. Replacing the
                // dashes gives the space-separated form that GetQrCode and HexStringToByteArray
                // parse back into bytes.
                string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                cmdGroup.Clear();

                // GetQrCode converts the text back to bytes, so the QR code carries the raw frame
                // rather than the hex characters.
                return GetQrCode(hexText);



            }
            else if (sib is NumberSettingItem numberSetting)
            {
                cmdGroup = new List<byte>();
                byte command = CommandHandle(numberSetting.Command);
                cmdGroup.Add(0x02);
                cmdGroup.Add(0x00);
                cmdGroup.Add(1);
                cmdGroup.Add(5);
                cmdGroup.Add(0);
                cmdGroup.Add(0x04);
                cmdGroup.Add(command);
                cmdGroup.Add(0);
                cmdGroup.Add(0);
                // The int value is narrowed with an unchecked cast that keeps the low 8 bits. For
                // example, 300 becomes 44 (0x2C) and -1 becomes 0xFF.
                cmdGroup.Add((byte)numberSetting.Value);
                byte bcc1 = 0x00;
                // 校验和
                for (int i = 1; i < cmdGroup.Count; i++)
                {
                    bcc1 ^= cmdGroup[i];
                }
                cmdGroup.Add(bcc1);
                cmdGroup.Add(ConstInfo.ETX);

                string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                Console.WriteLine(hexText);

                cmdGroup.Clear();

                return GetQrCode(hexText);





            }
            else
            {
                // Text items, buttons and any other item type produce no frame here. Callers
                // receive null and must check for it before displaying.
                Console.WriteLine("else");
                return null;
            }




        }


        /// <summary>
        /// 码制的前后缀模式、前缀、后缀 (type: 条码类型标识 Specialdata, 0..20, 255 为通用前后缀)
        /// </summary>
        public static (ComboBoxSettingItem, TextSettingItem, TextSettingItem) GetPreAfter(this DeviceSetting device, byte type)
        {
            // Codes 0 to 20 select one symbology each, and 255 selects the global prefix and
            // suffix. Adding a symbology means adding the same code to both this switch and the
            // one in GetDataFormatSettings.
            switch (type)
            {
                case 0:
                    return (device.Code39PrefixSuffix, device.Code39Prefix, device.Code39Suffix);
                case 1:
                    return (device.Code32PrefixSuffix, device.Code32Prefix, device.Code32Suffix);
                case 2:
                    return (device.Code128PrefixSuffix, device.Code128Prefix, device.Code128Suffix);
                case 3:
                    return (device.GS1128PrefixSuffix, device.GS1128Prefix, device.GS1128Suffix);
                case 4:
                    return (device.UpcaPrefixSuffix, device.UpcaPrefix, device.UpcaSuffix);
                case 5:
                    return (device.UpcePrefixSuffix, device.UpcePrefix, device.UpceSuffix);
                case 6:
                    return (device.EAN13PrefixSuffix, device.EAN13Prefix, device.EAN13Suffix);
                case 7:
                    return (device.EAN8PrefixSuffix, device.EAN8Prefix, device.EAN8Suffix);
                case 8:
                    return (device.EAN132DigitsPrefixSuffix, device.EAN132DigitsPrefix, device.EAN132DigitsSuffix);
                case 9:
                    return (device.EAN135DigitsPrefixSuffix, device.EAN135DigitsPrefix, device.EAN135DigitsSuffix);
                case 10:
                    return (device.EAN82DigitsPrefixSuffix, device.EAN82DigitsPrefix, device.EAN82DigitsSuffix);
                case 11:
                    return (device.EAN85DigitsPrefixSuffix, device.EAN85DigitsPrefix, device.EAN85DigitsSuffix);
                case 12:
                    return (device.Upca2DigitsPrefixSuffix, device.Upca2DigitsPrefix, device.Upca2DigitsSuffix);
                case 13:
                    return (device.Upca5DigitsPrefixSuffix, device.Upca5DigitsPrefix, device.Upca5DigitsSuffix);
                case 14:
                    return (device.Upce2DigitsPrefixSuffix, device.Upce2DigitsPrefix, device.Upce2DigitsSuffix);
                case 15:
                    return (device.Upce5DigitsPrefixSuffix, device.Upce5DigitsPrefix, device.Upce5DigitsSuffix);
                case 16:
                    return (device.Code93PrefixSuffix, device.Code93Prefix, device.Code93Suffix);
                case 17:
                    return (device.I25PrefixSuffix, device.I25Prefix, device.I25Suffix);
                case 18:
                    return (device.QRPrefixSuffix, device.QRPrefix, device.QRSuffix);
                case 19:
                    return (device.DMPrefixSuffix, device.DMPrefix, device.DMSuffix);
                case 20:
                    return (device.PDF417PrefixSuffix, device.PDF417Prefix, device.PDF417Suffix);
                case 255:
                    return (device.PrefixSuffix, device.Prefix, device.Suffix);
                default:
                    break;
            }
            // Any code outside 0 to 20 and 255 reaches this line. Callers get (null, null, null) and
            // must check the elements before using them.
            return (null, null, null);
        }

        /// <summary>
        /// 码制的输出格式、切除左侧码字数、切除右侧码字数 (type 同 GetPreAfter)
        /// </summary>
        public static (ComboBoxSettingItem, NumberSettingItem, NumberSettingItem) GetDataFormatSettings(this DeviceSetting device, byte type)
        {
            // Uses the same code numbering as GetPreAfter. The 0x0F branch of GetSettingFrame
            // walks codes 0 to 20 and reads .Value on all three results, so each of those cases
            // must return settings that are not null.
            switch (type)
            {
                case 0:
                    return (device.Code39DataFormat, device.Code39DataFormatHeadRemoveCharsSetting, device.Code39DataFormatTailRemoveCharsSetting);
                case 1:
                    return (device.Code32DataFormat, device.Code32DataFormatHeadRemoveCharsSetting, device.Code32DataFormatTailRemoveCharsSetting);
                case 2:
                    return (device.Code128DataFormat, device.Code128DataFormatHeadRemoveCharsSetting, device.Code128DataFormatTailRemoveCharsSetting);
                case 3:
                    return (device.GS1128DataFormat, device.GS1128DataFormatHeadRemoveCharsSetting, device.GS1128DataFormatTailRemoveCharsSetting);
                case 4:
                    return (device.UpcaDataFormat, device.UpcaDataFormatHeadRemoveCharsSetting, device.UpcaDataFormatTailRemoveCharsSetting);
                case 5:
                    return (device.UpceDataFormat, device.UpceDataFormatHeadRemoveCharsSetting, device.UpceDataFormatTailRemoveCharsSetting);
                case 6:
                    return (device.EAN13DataFormat, device.EAN13DataFormatHeadRemoveCharsSetting, device.EAN13DataFormatTailRemoveCharsSetting);
                case 7:
                    return (device.EAN8DataFormat, device.EAN8DataFormatHeadRemoveCharsSetting, device.EAN8DataFormatTailRemoveCharsSetting);
                case 8:
                    return (device.EAN132DigitsDataFormat, device.EAN132DigitsDataFormatHeadRemoveCharsSetting, device.EAN132DigitsDataFormatTailRemoveCharsSetting);
                case 9:
                    return (device.EAN135DigitsDataFormat, device.EAN135DigitsDataFormatHeadRemoveCharsSetting, device.EAN135DigitsDataFormatTailRemoveCharsSetting);
                case 10:
                    return (device.EAN82DigitsDataFormat, device.EAN82DigitsDataFormatHeadRemoveCharsSetting, device.EAN82DigitsDataFormatTailRemoveCharsSetting);
                case 11:
                    return (device.EAN85DigitsDataFormat, device.EAN85DigitsDataFormatHeadRemoveCharsSetting, device.EAN85DigitsDataFormatTailRemoveCharsSetting);
                case 12:
                    return (device.Upca2DigitsDataFormat, device.Upca2DigitsDataFormatHeadRemoveCharsSetting, device.Upca2DigitsDataFormatTailRemoveCharsSetting);
                case 13:
                    return (device.Upca5DigitsDataFormat, device.Upca5DigitsDataFormatHeadRemoveCharsSetting, device.Upca5DigitsDataFormatTailRemoveCharsSetting);
                case 14:
                    return (device.Upce2DigitsDataFormat, device.Upce2DigitsDataFormatHeadRemoveCharsSetting, device.Upce2DigitsDataFormatTailRemoveCharsSetting);
                case 15:
                    return (device.Upce5DigitsDataFormat, device.Upce5DigitsDataFormatHeadRemoveCharsSetting, device.Upce5DigitsDataFormatTailRemoveCharsSetting);
                case 16:
                    return (device.Code93DataFormat, device.Code93DataFormatHeadRemoveCharsSetting, device.Code93DataFormatTailRemoveCharsSetting);
                case 17:
                    return (device.I25DataFormat, device.I25DataFormatHeadRemoveCharsSetting, device.I25DataFormatTailRemoveCharsSetting);
                case 18:
                    return (device.QRDataFormat, device.QRDataFormatHeadRemoveCharsSetting, device.QRDataFormatTailRemoveCharsSetting);
                case 19:
                    return (device.DMDataFormat, device.DMDataFormatHeadRemoveCharsSetting, device.DMDataFormatTailRemoveCharsSetting);
                case 20:
                    return (device.PDF417DataFormat, device.PDF417DataFormatHeadRemoveCharsSetting, device.PDF417DataFormatTailRemoveCharsSetting);
                case 255:
                    return (device.DataFormat, device.DataFormatHeadRemoveCharsSetting, device.DataFormatTailRemoveCharsSetting);
                default:
                    break;
            }
            // Codes outside 0 to 20 and 255 give three nulls.
            return (null, null, null);
        }

        /// <summary>
        /// 前后缀文本转字节: "/CR" 等记号转为控制字符, 其余字符各取一个字节
        /// </summary>
        static byte[] StringToByteArray(string str)
            {
                // Token lookup ignores case, so "/cr" and "/CR" both give 0x0D. Every token is
                // three or four characters long, counting the slash.
                var dict = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
    {
        {"/NUL", 0x00}, {"/SOH", 0x01}, {"/STX", 0x02}, {"/ETX", 0x03}, {"/EOT", 0x04},
        {"/ENQ", 0x05}, {"/ACK", 0x06}, {"/BEL", 0x07}, {"/BS", 0x08}, {"/HT", 0x09},
        {"/LF", 0x0A}, {"/VT", 0x0B}, {"/FF", 0x0C}, {"/CR", 0x0D}, {"/SO", 0x0E},
        {"/SI", 0x0F}, {"/DLE", 0x10}, {"/DC1", 0x11}, {"/DC2", 0x12}, {"/DC3", 0x13},
        {"/DC4", 0x14}, {"/NAK", 0x15}, {"/SYN", 0x16}, {"/ETB", 0x17}, {"/CAN", 0x18},
        {"/EM", 0x19}, {"/SUB", 0x1A}, {"/ESC", 0x1B}, {"/FS", 0x1C}, {"/GS", 0x1D},
        {"/RS", 0x1E}, {"/US", 0x1F}, {"/SP", 0x20}, {"/DEL", 0x7F}
    };

                List<byte> result = new List<byte>();
                int i = 0;

                while (i < str.Length)
                {
                    // A slash may start a token only if at least one character follows it. A slash
                    // at the very end of the text is copied as the plain byte 0x2F.
                    if (str[i] == '/' && i + 1 < str.Length)
                    {
                        bool found = false;

                        // Four-character tokens are tried before three-character ones, so "/SOH"
                        // gives 0x01 rather than "/SO" (0x0E) followed by 'H'. The test i + 3 <
                        // Length checks that four characters remain.
                        if (i + 3 < str.Length)
                        {
                            string code = str.Substring(i, 4);
                            if (dict.TryGetValue(code, out byte value))
                            {
                                result.Add(value);
                                i += 4;
                                found = true;
                            }
                        }

                        // Falls back to three characters. In "/CRX", the four characters "/CRX"
                        // are unknown, so "/CR" matches and gives 0x0D, and 'X' is handled on the
                        // next pass.
                        if (!found && i + 2 < str.Length)
                        {
                            string code = str.Substring(i, 3);
                            if (dict.TryGetValue(code, out byte value))
                            {
                                result.Add(value);
                                i += 3;
                                found = true;
                            }
                        }

                        // An unrecognised slash sequence such as "/AB" keeps the slash as 0x2F and
                        // carries on from the character after it.
                        if (!found)
                        {
                            result.Add((byte)str[i]);
                            i++;
                        }
                    }
                    else
                    {
                        // Each character is cast to byte, keeping only the low 8 bits of its
                        // UTF-16 code unit. 'A' gives 0x41, while a character above U+00FF loses
                        // its high byte. For example, "A/CR" gives 0x41 0x0D.
                        result.Add((byte)str[i]);
                        i++;
                    }
                }

                return result.ToArray();
            }

        /// <summary>
        /// 生成二维码
        /// </summary>
        public static Bitmap GenerateQR(this DeviceSetting device, string name)
        {
            // GetSettingCode returns null for names it does not recognise, and that null is passed
            // on instead of drawing a code.
            var code = GetSettingCode(device, name);
            return code == null ? null : GetQrCode(code);
        }

        /// <summary>
        /// 一项或一组设置的设置码: 以空格分隔的十六进制帧, 生成二维码和写入设备共用
        /// </summary>
        public static string GetSettingCode(this DeviceSetting device, string name)
        {
            // One buffer is shared by the group branches. Each branch replaces it with a fresh
            // list, fills it and returns, so nothing carries over between calls.
            List<byte> cmdGroup = new List<byte>();
            // Both name matching and the group branches sit inside this loop. A name equal to an
            // item's Name goes through GetSettingFrame. For a group name, the first item whose
            // Name differs builds the group frame. With no items at all, group names fall through
            // to the fixed commands below and then to null.
            foreach (SettingItemBase item in device.AllSettingItems)
            {
               

                if (name == item.Name)
                {
                    // 按项出写入设备的帧 (GetSettingFrame); 没有帧的项跳过, 继续找同名的下一项
                    byte[] frame = device.GetSettingFrame(item);
                    // Buttons give a null frame, so their names reach the fixed commands after the
                    // loop.
                    if (frame == null)
                        continue;
                    return System.BitConverter.ToString(frame).Replace("-", " ");
                }
                else
                 if (name == "串口设置")
                {
                    // Serial port frame with length 7, covering indices 5 to 11. The three values
                    // come in the order baud rate, parity, stop bits. Unlike the other groups,
                    // index 5 is 0x00 and index 6 is 0xB8. SetSettingValues stores the same three
                    // values in a different order.
                    cmdGroup = new List<byte>();
                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(07);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x00);
cmdGroup.Add(0xB8);
                cmdGroup.Add(0x00);
cmdGroup.Add(0x00);
                    cmdGroup.Add(device.SerialPortBaudRateSetting.Value);
                    cmdGroup.Add(device.SerialPortParitySetting.Value);
                    cmdGroup.Add(device.SerialPortStopBitsSetting.Value);
                    // Same check rule as the other frames: XOR of indices 1 to 11, taken before
                    // the end byte is added.
                    byte bcc2 = 0x00;
                        // 校验和
                        for (int i = 1; i < cmdGroup.Count; i++)
                        {
                            bcc2 ^= cmdGroup[i];
                        }
                        cmdGroup.Add(bcc2);
cmdGroup.Add(ConstInfo.ETX);

                        string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                        cmdGroup.Clear();

                        return hexText;

                    }
                else
                if (name == "条码长度输出")
                {
                    // Barcode length output frame with two data bytes, each packing two 0/1 flags
                    // into nibbles, so the length byte is 6.
                    cmdGroup = new List<byte>();

                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(06);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x04);
cmdGroup.Add(0x21);
cmdGroup.Add(0x00);
cmdGroup.Add(0x00);

                    // First data byte: LengthOutputData0 sets the low nibble and LengthOutputData2
                    // the high nibble. For example, 1 and 1 give 0x11, and 0 and 1 give 0x10. If
                    // either value is not 0 or 1, no byte is appended for this pair, while the
                    // length byte still says 6.
                    if (device.LengthOutputData0.Value == 0 && device.LengthOutputData2.Value == 0)
                        cmdGroup.Add(0x00);
                    else
                      if (device.LengthOutputData0.Value == 0 && device.LengthOutputData2.Value == 1)
                        cmdGroup.Add(0x10);
                    else
                      if (device.LengthOutputData0.Value == 1 && device.LengthOutputData2.Value == 1)
                        cmdGroup.Add(0x11);
                    else
                     if (device.LengthOutputData0.Value == 1 && device.LengthOutputData2.Value == 0)
                        cmdGroup.Add(0x01);

                    // The second data byte uses the same packing, with LengthOutputData1 in the
                    // low nibble and LengthOutputData3 in the high nibble. The checks are written
                    // in a different order but map the same pairs.
                    if (device.LengthOutputData1.Value == 0 && device.LengthOutputData3.Value == 0)
                        cmdGroup.Add(0x00);
                    else
                      if (device.LengthOutputData1.Value == 1 && device.LengthOutputData3.Value == 0)
                        cmdGroup.Add(0x01);
                    else
                      if (device.LengthOutputData1.Value == 0 && device.LengthOutputData3.Value == 1)
                        cmdGroup.Add(0x10);
                    else
                     if (device.LengthOutputData1.Value == 1 && device.LengthOutputData3.Value == 1)
                        cmdGroup.Add(0x11);

                    byte bcc2 = 0x00;
                    // 校验和
                    for (int i = 1; i < cmdGroup.Count; i++)
                    {
                        bcc2 ^= cmdGroup[i];
                    }
                    cmdGroup.Add(bcc2);
cmdGroup.Add(ConstInfo.ETX);

                    string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    cmdGroup.Clear();

                    return hexText;

                }
                else
                 if (name == "蜂鸣器控制")
                {


                    // Buzzer control frame with one data byte, so the length byte is 5.
                    cmdGroup = new List<byte>();
                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(05);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x04);
cmdGroup.Add(0x05);
cmdGroup.Add(0x00);
cmdGroup.Add(0x00);
                    // Packs three 0/1 switches into bits: StartVoice is bit 0, QrIdentifyVoice bit
                    // 1 and QrSettingVoice bit 2. For example, 1, 0, 1 gives 0x05. All three on
                    // gives 0x07 through the final else, and so does any combination that contains
                    // a value other than 0 or 1.
                    if (device.StartVoice.Value == 0 && device.QrIdentifyVoice.Value == 0 &&
                        device.QrSettingVoice.Value == 0)
                        cmdGroup.Add(0x00);
                    else
                      if (device.StartVoice.Value == 1 && device.QrIdentifyVoice.Value == 0 &&
                        device.QrSettingVoice.Value == 0)
                        cmdGroup.Add(0x01);
                    else
                      if (device.StartVoice.Value == 0 && device.QrIdentifyVoice.Value == 1 &&
                        device.QrSettingVoice.Value == 0)
                        cmdGroup.Add(0x02);
                    else
                     if (device.StartVoice.Value == 1 && device.QrIdentifyVoice.Value == 1 &&
                        device.QrSettingVoice.Value == 0)
                        cmdGroup.Add(0x03);
                    else
                     if (device.StartVoice.Value == 0 && device.QrIdentifyVoice.Value == 0 &&
                        device.QrSettingVoice.Value == 1)
                        cmdGroup.Add(0x04);
                    else
                     if (device.StartVoice.Value == 1 && device.QrIdentifyVoice.Value == 0 &&
                        device.QrSettingVoice.Value == 1)
                        cmdGroup.Add(0x05);
                    else
                     if (device.StartVoice.Value == 0 && device.QrIdentifyVoice.Value == 1 &&
                        device.QrSettingVoice.Value == 1)
                        cmdGroup.Add(0x06);
                    else
                        cmdGroup.Add(0x07);

                    byte bcc2 = 0x00;
                    // 校验和
                    for (int i = 1; i < cmdGroup.Count; i++)
                    {
                        bcc2 ^= cmdGroup[i];
                    }
                    cmdGroup.Add(bcc2);
cmdGroup.Add(ConstInfo.ETX);

                    string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");
                    Console.WriteLine(hexText);

                    cmdGroup.Clear();

                    return hexText;

                }
                else
                 if (name == "超时时间")
                {
                    // Timeout frame with two data bytes, each narrowed by an unchecked cast, so
                    // the length byte is 6.
                    cmdGroup = new List<byte>();

                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(06);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x04);
cmdGroup.Add(0x08);
cmdGroup.Add(0x00);
cmdGroup.Add(0x00);
                    cmdGroup.Add((byte)device.TimeOutSet.Value);
                    cmdGroup.Add((byte)device.TimeOutSetData1.Value);

                    byte bcc2 = 0x00;
                    // 校验和
                    for (int i = 1; i < cmdGroup.Count; i++)
                    {
                        bcc2 ^= cmdGroup[i];
                    }
                    cmdGroup.Add(bcc2);
cmdGroup.Add(ConstInfo.ETX);

                    string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    cmdGroup.Clear();

                    return hexText;

                }
                else
                 if (name == "前后缀设置")
                {

                    // Prefix and suffix bytes come from AffixBytes, which applies the HEX flag and
                    // the /CR-style tokens.
                    List<byte> prefix = new List<byte>();
                    List<byte> suffix = new List<byte>();


                    if (device.Prefix.Value != null && device.Prefix.Value != "")


                    {
                        byte[] bytes = AffixBytes(device.Prefix);
                        prefix.AddRange(bytes);

                    }
                    else
                    {
                        prefix.Clear();
                    }

                    if (device.Suffix.Value != null && device.Suffix.Value != "")


                    {
                        byte[] bytes = AffixBytes(device.Suffix);
                        suffix.AddRange(bytes);

                    }
                    else
                    {
                        suffix.Clear();
                    }








                    // The length byte 6 written here is only provisional. It is recomputed from
                    // the final size once the variable-length prefix and suffix are in.
                    cmdGroup = new List<byte>();
                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(06);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x04);
cmdGroup.Add(0x0B);
cmdGroup.Add(0x00);
cmdGroup.Add(0x00);



                    // The mode byte is 0x01 for prefix only, 0x02 for suffix only, 0x03 for both
                    // and 0x83 for neither. Each part that is present follows as a length byte and
                    // then its bytes, prefix first. The 0x0E/0x0B branch of GetSettingFrame emits
                    // the same layout.
                    if (prefix.Count > 0 && suffix.Count > 0)
                    {
                        cmdGroup.Add(0x03);
                        // A part longer than 255 bytes wraps in this byte cast.
                        cmdGroup.Add((byte)prefix.Count);
                        cmdGroup.AddRange(prefix.ToArray());
                        cmdGroup.Add((byte)suffix.Count);
                        cmdGroup.AddRange(suffix.ToArray());
                    }

                    else
                 if (prefix.Count == 0 && suffix.Count == 0)
                    {
                        cmdGroup.Add(0x83);
                    }
                    else
                  if (prefix.Count == 0 && suffix.Count > 0)
                    {
                        cmdGroup.Add(0x02);
                        cmdGroup.Add((byte)suffix.Count);
                        cmdGroup.AddRange(suffix.ToArray());

                    }
                    else
                   if (prefix.Count > 0 && suffix.Count == 0)
                    {
                        cmdGroup.Add(0x01);
                        cmdGroup.Add((byte)prefix.Count);
                        cmdGroup.AddRange(prefix.ToArray());

                    }


                    // The length counts the bytes from index 5 to the end, before the check byte.
                    // For example, prefix "/CR" with no suffix gives 9 header bytes plus 0x01,
                    // 0x01, 0x0D, so 12 - 5 = 7. A result above 255 wraps when cast.
                    var count = cmdGroup.Count - 5;
                    cmdGroup[3] = (byte)(count);
                    byte bcc2 = 0x00;
                    // 校验和
                    for (int i = 1; i < cmdGroup.Count; i++)
                    {
                        bcc2 ^= cmdGroup[i];
                    }
                    cmdGroup.Add(bcc2);
                    cmdGroup.Add(ConstInfo.ETX);

                    string hexText = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    cmdGroup.Clear();

                    return hexText;
                }
                else
                   if (name == "降功耗模式")
                {

                    // Power mode frame with three data bytes, PowMode, SleepTime and DecodeMode,
                    // so the length byte is 7.
                    var tempCmd = new byte[] { 0x02,
                        0x00,
                        0x01,
                        07,
                        0x00,
                        0x04,
                        0x29,
                        0x00,
                        0x00 }.ToList();
                    tempCmd.Add(device.PowMode.Value);
                    tempCmd.Add((byte)device.SleepTime.Value);
                    tempCmd.Add((byte)device.DecodeMode.Value);

                    // Starting from index 1 and XORing from index 2 gives the same check byte as
                    // the other groups' loop from index 1.
                    byte bcc2 = tempCmd[1];
                    for (int i = 2; i < tempCmd.ToArray().Length; i++)
                    {
                        bcc2 ^= tempCmd.ToArray()[i];
                    }
                    tempCmd.Add(bcc2);
                    tempCmd.Add(0x03);

                    string hexText = System.BitConverter.ToString(tempCmd.ToArray()).Replace("-", " ");

                    tempCmd.Clear();

                    return hexText;


                }
                else
                  if (name == "HID键盘配置")
                {

                    // HID keyboard frame with length 0x0A. It covers 0x04, the tag, two zero
                    // bytes, four layout bytes and two code page bytes.
                    byte[] tempCmd = new byte[] { 0x02,
                        0x00,
                        0x01,
                        0x0A,
                        0x00,
                        0x04,
                        0x31,
                        0x00,
                        0x00 };
                    // The check byte starts from index 1 of the fixed header. The later loop XORs
                    // from index 2 of the full list, so together they cover index 1 onward.
                    byte bcc2 = tempCmd[1];
                    List<byte> tempCommand = new List<byte>(tempCmd);

                    // HidKeyBoard values 0 to 27 each select a fixed four-byte group. A value
                    // outside that range appends nothing, leaving the frame four bytes shorter
                    // than its length byte states.
                    byte temp = device.HidKeyBoard.Value;
                    switch (temp)
                    {
                        case 1:
                            tempCommand.AddRange(new byte[]
                            {
                    0x09,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 2:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0C,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;
                        case 3:
                            tempCommand.AddRange(new byte[]
                            {
                    0x16,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 4:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0C,
                    0x0C,
                    0x00,
                    0x00

                            });
                            break;
                        case 5:
                            tempCommand.AddRange(new byte[]
                            {
                    0x05,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 6:
                            tempCommand.AddRange(new byte[]
                            {
                    0x06,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 7:
                            tempCommand.AddRange(new byte[]
                            {
                    0x13,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 8:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0B,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 9:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0C,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 10:
                            tempCommand.AddRange(new byte[]
                            {
                    0x07,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 11:
                            tempCommand.AddRange(new byte[]
                            {
                    0x08,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 12:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0E,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 13:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0D,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 14:
                            tempCommand.AddRange(new byte[]
                            {
                    0x10,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 15:
                            tempCommand.AddRange(new byte[]
                            {
                     0x11,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 16:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0A,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;
                        case 17:
                            tempCommand.AddRange(new byte[]
                            {
                    0x14,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 18:
                            tempCommand.AddRange(new byte[]
                            {
                    0x15,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 19:
                            tempCommand.AddRange(new byte[]
                            {
                    0x16,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;
                        case 20:
                            tempCommand.AddRange(new byte[]
                            {
                    0x19,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;
                        case 21:
                            tempCommand.AddRange(new byte[]
                            {
                    0x18,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 22:
                            tempCommand.AddRange(new byte[]
                            {
                    0x0A,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 23:
                            tempCommand.AddRange(new byte[]
                            {
                    0x1D,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 24:
                            tempCommand.AddRange(new byte[]
                            {
                    0x1B,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 25:
                            tempCommand.AddRange(new byte[]
                            {
                    0x07,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;
                        case 26:
                            tempCommand.AddRange(new byte[]
                            {
                    0x1F,
                    0x04,
                    0x01,
                    0x00

                            });
                            break;
                        case 27:
                            tempCommand.AddRange(new byte[]
                            {
                    0x1F,
                    0x04,
                    0x00,
                    0x00

                            });
                            break;
                        case 0:
                            tempCommand.AddRange(new byte[]
                            {
                    0x09,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;

                    }

                    // CodePage values 0 to 7 each add a fixed two-byte pair. Other values add
                    // nothing.
                    temp = device.CodePage.Value;
                    switch (temp)
                    {
                        case 0:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE2,
                    0x04

                            });
                            break;
                        case 1:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE3,
                    0x04

                            });
                            break;
                        case 2:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE4,
                    0x04

                            });
                            break;
                        case 3:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE5,
                    0x04

                            });
                            break;
                        case 4:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE6,
                    0x04

                            });
                            break;
                        case 5:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE7,
                    0x04

                            });
                            break;
                        case 6:
                            tempCommand.AddRange(new byte[]
                            {
                    0xA8,
                    0x03

                            });
                            break;
                        case 7:
                            tempCommand.AddRange(new byte[]
                            {
                    0xE9,
                    0xFD

                            });
                            break;



                    }



                    // XORs indices 2 onward on top of index 1, which is already in bcc2, so the
                    // check byte follows the same rule as the other frames.
                    for (int i = 2; i < tempCommand.Count; i++)
                    {
                        bcc2 ^= tempCommand[i];
                    }
                    tempCommand.Add(bcc2);
                    tempCommand.Add(0x03);

                    string hexText = System.BitConverter.ToString(tempCommand.ToArray()).Replace("-", " ");



                    tempCommand.Clear();

                    return hexText;

                }


            }


            // Buttons carry their whole frame in Command, and dashes become spaces to match the
            // hex text of the other branches. These names are reached only when the loop has not
            // returned, for example because the matching item produced no frame.
            if (name == "恢复出厂设置")
            {
                return device.RestoreFactoryDefault.Command.Replace("-", " ");
            }
            else
            if (name == "复位")
            {
                return device.ReSet.Command.Replace("-", " ");
            }
            else
            if (name == "保存为用户默认配置")
            {
                return device.SaveUserSetting.Command.Replace("-", " ");
            }
            else
            if (name == "恢复为用户默认配置")
            {
                return device.RestoreUserSetting.Command.Replace("-", " ");
            }
            else
            if (name == "UVC模式")
            {
                return device.ToUVC.Command.Replace("-", " ");
            }
            else
            if (name == "BOOT模式")
            {
                return device.ToBoot.Command.Replace("-", " ");
            }








            // An unknown name, or one whose branches did not match, yields null. Callers must
            // handle a missing code.
            return null;

        }


        /// <summary>
        /// 一项设置写入设备的帧, 设置码 (GetSettingCode) 与写入 (SetDeviceAllSettingValue) 共用; 值不单独写入的项返回 null.
        /// 成组写入的项出整组的帧 (GetSettingCode 的中文组名); 配置标签 04 TAG 00 00 值; 0x0C、0x3C、0xF0 与 0x0F 的数据同读取的应答;
        /// 按码制的前后缀 04 0E 00 00 该码制的块 [码制][标识][前缀长度 前缀][后缀长度 后缀]; 报文识别模版 04 43 00 00 ['0'..'3'] 文本;
        /// 条码参数 04 20 00 04 "GG II 01 值"; ASCII 项 04 20 00 06 "命令值;"
        /// </summary>
        public static byte[] GetSettingFrame(this DeviceSetting device, SettingItemBase item)
        {
            // Text items keep value 0. Specialdata is the symbology code that is later passed to
            // GetPreAfter.
            string command = item.Command;
            int value = 0;
            byte type = 0xFF;
            if (item is NumberSettingItem numberSetting)
            {
                value = numberSetting.Value;
                type = numberSetting.Specialdata;
            }
            else if (item is ComboBoxSettingItem comboBox)
            {
                value = comboBox.Value;
                type = comboBox.Specialdata;
            }
            else if (item is TextSettingItem textSetting)
            {
                type = textSetting.Specialdata;
            }
            else
            {
                // 按钮的命令本身就是整帧
                return null;
            }
            // 传感器参数没有命令
            if (command == null)
                return null;

            // Every member of a grouped command gets the same frame. Any buzzer item, for
            // instance, returns the whole buzzer frame with all three switches. The ASCII forms
            // "40", "2900" and "2901" join the timeout and power groups. AddPrefix and AddSuffix
            // share 0x0B but are kept out of the group, so they reach the per-item prefix/suffix
            // branch below.
            string group = null;
            if (command == "0x05")
                group = "蜂鸣器控制";
            else if (command == "0x08" || command == "40")
                group = "超时时间";
            else if (command == "0x0B" && item != device.AddPrefix && item != device.AddSuffix)
                group = "前后缀设置";
            else if (command == "0x11")
                group = "串口设置";
            else if (command == "0x21")
                group = "条码长度输出";
            else if (command == "0x29" || command == "2900" || command == "2901")
                group = "降功耗模式";
            else if (command == "0x31")
                group = "HID键盘配置";
            // GetSettingCode builds the group frame as hex text, and it is parsed back to bytes
            // here. This way, the QR path and the device-write path send identical bytes.
            if (group != null)
                return HexStringToByteArray(GetSettingCode(device, group));

            List<byte> data = new List<byte>();
            if (command == "0x0C")
            {
                // The data is the format byte, then the head and tail counts as 16-bit integers in
                // BitConverter's machine byte order (little-endian on x86 and x64). For example,
                // head 3 and tail 1 give 03 00 01 00 after the format byte, five bytes in all.
                // Values outside the short range are truncated by the cast.
                data.Add(device.DataFormat.Value);
                data.AddRange(BitConverter.GetBytes((short)device.DataFormatHeadRemoveCharsSetting.Value));
                data.AddRange(BitConverter.GetBytes((short)device.DataFormatTailRemoveCharsSetting.Value));
            }
            else if (command == "0x3C")
            {
                // Two 16-bit offsets, X then Y, in the same byte order. An offset of -2 gives FE
                // FF.
                data.AddRange(BitConverter.GetBytes((short)device.AreaDecAimmerOffsetX.Value));
                data.AddRange(BitConverter.GetBytes((short)device.AreaDecAimmerOffsetY.Value));
            }
            else if (command == "0xF0")
            {
                data.Add(device.OCRTemplate.Value);
                data.Add(device.OCRScanDirection.Value);
            }
            else if (command == "0x0F")
            {
                // 21 组 [开关][左侧 LE16][右侧 LE16], 固件高于 2.19 时每组前加码制号
                bool withId = device.Device != null && FirmwareVersionChecker.IsFirmwareNewer(device.Device.Version, "2.19");
                // Codes 0 to 20 give 21 blocks of five bytes (105 bytes), or six bytes each with
                // the code in front (126 bytes).
                for (byte id = 0; id <= 20; id++)
                {
                    var (dataFormat, head, tail) = device.GetDataFormatSettings(id);
                    if (withId)
                        data.Add(id);
                    data.Add(dataFormat.Value);
                    data.AddRange(BitConverter.GetBytes((short)head.Value));
                    data.AddRange(BitConverter.GetBytes((short)tail.Value));
                }
            }
            else if (command == "0x0E" || command == "0x0B")
            {
                // 标识按前后缀是否为空得出, 同 SettingDialogViewModel.GetCodeSettings; 追加前缀/后缀 (含通用的 0x0B) 以其文本代替前缀/后缀
                var (mode, prefix, suffix) = device.GetPreAfter(type);
                // The item replaces the looked-up prefix or suffix only when its ChineseText
                // matches. That way the text being edited is framed together with the stored other
                // half. The cast expects such an item to be a TextSettingItem.
                if (item.ChineseText == "追加前缀")
                    prefix = (TextSettingItem)item;
                else if (item.ChineseText == "追加后缀")
                    suffix = (TextSettingItem)item;
                byte[] prefixBytes = AffixBytes(prefix);
                byte[] suffixBytes = AffixBytes(suffix);
                // Only the per-symbology 0x0E frame carries the code byte in front. The generic
                // 0x0B frame starts directly with the mode byte.
                if (command == "0x0E")
                    data.Add(type);
                // The mode byte follows the same rule as the prefix/suffix group in
                // GetSettingCode. Example: prefix "AB", no suffix and type 2 give 02 01 02 41 42.
                if (prefixBytes.Length == 0 && suffixBytes.Length == 0)
                    data.Add(0x83);
                else if (prefixBytes.Length == 0)
                    data.Add(0x02);
                else if (suffixBytes.Length == 0)
                    data.Add(0x01);
                else
                    data.Add(0x03);
                if (prefixBytes.Length > 0)
                {
                    data.Add((byte)prefixBytes.Length);
                    data.AddRange(prefixBytes);
                }
                if (suffixBytes.Length > 0)
                {
                    data.Add((byte)suffixBytes.Length);
                    data.AddRange(suffixBytes);
                }
            }
            else if (command == "0x43")
            {
                // DFM0 to DFM2 are marked '0' to '2'. Every other 0x43 item, not only DFM3, gets
                // '3'.
                if (item == device.DFM0)
                    data.Add((byte)'0');
                else if (item == device.DFM1)
                    data.Add((byte)'1');
                else if (item == device.DFM2)
                    data.Add((byte)'2');
                else
                    data.Add((byte)'3');
                // The template text follows as ASCII. Encoding.ASCII replaces each character above
                // 0x7F with '?', and a null value adds nothing.
                data.AddRange(Encoding.ASCII.GetBytes(((TextSettingItem)item).Value ?? ""));
            }
            else if (item is TextSettingItem)
            {
                // 其余文本项 (自定义 OEM 信息) 不写入
                return null;
            }
            else if (command.StartsWith("0x"))
            {
                // Single-byte tag items send the value as one byte, keeping the low 8 bits only:
                // 260 becomes 0x04.
                data.Add((byte)value);
            }
            else if (command.Length == 6)
            {
                // Six-character commands are sent as ASCII text made of the command, the value in
                // decimal and a semicolon. For example, value 12 appends "12;".
                return MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x06, Encoding.ASCII.GetBytes(command + value + ";"));
            }
            else
            {
                // The remaining commands are read as four hex digits: the first two and the next
                // two become bytes, followed by 0x01 and the value. The command needs at least
                // four characters, and Convert.ToByte(int) throws OverflowException for a value
                // outside 0 to 255.
                return MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x04, new byte[]
                    { Convert.ToByte(command.Substring(0, 2), 16), Convert.ToByte(command.Substring(2, 2), 16), 0x01, Convert.ToByte(value) });
            }
            // Tag items arrive here with their data list, and Convert.ToByte in base 16 parses the
            // "0x" tag. SetSettingValues expects the resulting frame to hold 9 bytes before the
            // data and 2 after it.
            return MessageBuilder.BuildMessage(DeviceCommandType.Setting, Convert.ToByte(command, 16), 0x00, 0x00, data.ToArray());
        }

        /// <summary>
        /// 把配置标签项 (Command "0xNN") 的当前值放入设备配置, 值为写入帧 (GetSettingFrame) 的数据, 串口参数按读取的顺序
        /// (波特率、停止位、校验位). 只更新读取时已有的标签; 0x0E 由全部配置另行打包
        /// </summary>
        public static void SetSettingValues(this DeviceConfiguration configuration, DeviceSetting device)
        {
            // When several items share a tag, the last one visited sets the value. For grouped
            // tags and for 0x0C, 0x3C, 0xF0 and 0x0F, the frame depends only on the device, so
            // every such item writes the same data.
            foreach (SettingItemBase item in device.AllSettingItems)
            {
                // ASCII commands and items without a command have no configuration tag and are
                // skipped.
                if (item.Command == null || !item.Command.StartsWith("0x"))
                    continue;
                // The tag must fit in a byte. For example, "0x21" gives 33.
                byte tag = Convert.ToByte(item.Command, 16);
                // 追加前缀/后缀不是设备的值
                if (tag == 0x0E || !configuration.ContainsTag(tag) || item == device.AddPrefix || item == device.AddSuffix)
                    continue;
                // The serial tag is packed here directly rather than taken from its frame, because
                // the frame lists parity before stop bits.
                if (tag == 0x11)
                {
                    configuration.SetSettingValue(tag, new byte[] { device.SerialPortBaudRateSetting.Value, device.SerialPortStopBitsSetting.Value, device.SerialPortParitySetting.Value });
                    continue;
                }
                // Skip(9) drops the header and Take(Length - 11) drops the check and end bytes,
                // leaving only the data. For example, a 12-byte single-value frame gives 12 - 11 =
                // 1 byte.
                byte[] frame = device.GetSettingFrame(item);
                if (frame != null)
                    configuration.SetSettingValue(tag, frame.Skip(9).Take(frame.Length - 11).ToArray());
            }
        }

        /// <summary>
        /// 前缀或后缀的字节: 空为无; 勾选 HEX 时按十六进制, 否则按文本 ("/CR" 等记号转为控制字符)
        /// </summary>
        static byte[] AffixBytes(TextSettingItem text)
        {
            // Null or empty text means no bytes. Callers treat that as an absent part when
            // choosing the 0x01, 0x02 or 0x83 mode.
            if (string.IsNullOrEmpty(text.Value))
                return new byte[0];
            // HEX text such as "0D 0A" gives 0x0D 0x0A. Spaces are dropped, but other separators
            // reach Convert.ToByte and throw.
            if (text.IsHexFormat)
                return HexStringToByteArray(text.Value);
            return StringToByteArray(text.Value);
        }

        /// <summary>
        /// Reverses the space-separated hex text produced above, so "02 00 01" gives 02 00 01. Only
        /// spaces are removed. An odd number of digits makes the last Substring throw
        /// ArgumentOutOfRangeException, and a pair that is not hex throws FormatException.
        /// </summary>
        public static byte[] HexStringToByteArray(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            int length = hexString.Length;
            byte[] bytes = new byte[length / 2];

            for (int i = 0; i < length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            }

            return bytes;
        }

        public static Bitmap GetQrCode(string hexString)
        {
            // Encodes the decoded frame bytes, not the hex text, at error-correction level Q.
            // GetGraphic(20) draws each QR module as 20 by 20 pixels, so the bitmap grows with the
            // frame length.
            byte[] bytes = HexStringToByteArray(hexString);
            QRCodeGenerator qrCodeEncoder = new QRCodeGenerator();
            QRCodeData qrCodeData = qrCodeEncoder.CreateQrCode(bytes, QRCodeGenerator.ECCLevel.Q); // 设置纠错级别
            QRCode qrCode = new QRCode(qrCodeData);

            return qrCode.GetGraphic(20); // 20是二维码的大小
        }

        public static bool GetGrabImage(this Device device, int cmdTimeOut = 200)
        {
            device.Comm.ReceivedData += (sender, e) =>
            {

            };

            return false;
        }
    }
}
