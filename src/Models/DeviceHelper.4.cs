using DraraDor.Models.Setting;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;


namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// This list is shared static state. generateQR refills it with the long-form symbology
        /// commands on each call and clears it before each frame it returns. A setting whose
        /// Command is in this list is encoded with the long frame.
        /// </summary>
        static List<string> AllCode = new List<string>();

        /// <summary>
        /// 提取帧中间部分的数据。
        /// </summary>
        /// <param name="data">原始帧数据。</param>
        /// <returns>提取后的数据。</returns>
        public static byte[] ExtractMiddleData(byte[] data)
        {
            // A reply frame is accepted only if it has at least 10 bytes and its last byte is
            // 0x03. Anything shorter, null, or with another final byte gives an empty array rather
            // than an exception.
            if (data == null || data.Length < 10 || data[data.Length - 1] != 0x03)
            {
                return new byte[0];
            }

            // The first 9 bytes (header) and the single trailing byte are dropped. For example, a
            // 12-byte frame yields the 2 bytes at indices 9 and 10. A 10-byte frame yields an
            // empty array.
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
            // This is a plain clamp: values below min return min, values above max return max, and
            // values in range are returned unchanged. For example, 300 with a range of 0 to 255
            // gives 255.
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


        public static System.Drawing.Bitmap PageGenerateQr(this SettingItemBase sib, string name)
        {
            // A command written with a "0x" prefix is parsed as hex, since Convert.ToByte with
            // base 16 accepts that prefix. Any other text becomes command byte 0. A value above
            // 0xFF throws OverflowException.
            byte CommandHandle(string command)
            {
                if (command.StartsWith("0x"))
                {
                    return Convert.ToByte(command, 16);
                }

                return 0;
            }
            List<byte> cmdGroup = new List<byte>();

            // Combo and number settings share the same short frame. Only the value byte differs: a
            // combo value is added as is, and a number value is cast to a byte.
            if (sib is ComboBoxSettingItem comboBox)
            {
                cmdGroup = new List<byte>();
                byte command = CommandHandle(comboBox.Command);
                cmdGroup.Add(0x02);
                cmdGroup.Add(0x00);
                cmdGroup.Add((byte)1);
                cmdGroup.Add(5);
                cmdGroup.Add(0);
                cmdGroup.Add(0x04);
                cmdGroup.Add(command);
                cmdGroup.Add(0);
                cmdGroup.Add(0);
                cmdGroup.Add(comboBox.Value);
                byte bcc1 = 0x00;
                // 校验和
                for (int i = 1; i < cmdGroup.Count; i++)
                {
                    // The checksum is the XOR of every byte after the leading 0x02, up to and
                    // including the value byte. In this 10-byte frame the fixed bytes 00 01 05 00
                    // 04 00 00 cancel out, so the checksum equals command XOR value. For example,
                    // command 0x10 with value 0x01 gives 0x11.
                    bcc1 ^= cmdGroup[i];
                }
                cmdGroup.Add(bcc1);
                cmdGroup.Add(ConstInfo.ETX);

                // BitConverter gives "02-00-…". The dashes become spaces so the string can go
                // through GetQrCode, which turns it back into raw bytes.
                string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                // The shared list is cleared before returning so that a later generateQR call
                // starts from an empty list.
                AllCode.Clear();
                cmdGroup.Clear();

                return GetQrCode(bezeichner);



            }
            else if (sib is NumberSettingItem numberSetting)
            {
                cmdGroup = new List<byte>();
                byte command = CommandHandle(numberSetting.Command);
                cmdGroup.Add(0x02);
                cmdGroup.Add(0x00);
                cmdGroup.Add((byte)1);
                cmdGroup.Add(5);
                cmdGroup.Add(0);
                cmdGroup.Add(0x04);
                cmdGroup.Add(command);
                cmdGroup.Add(0);
                cmdGroup.Add(0);
                // The cast keeps only the low 8 bits of the number value.
                cmdGroup.Add((byte)numberSetting.Value);
                byte bcc1 = 0x00;
                // 校验和
                for (int i = 1; i < cmdGroup.Count; i++)
                {
                    bcc1 ^= cmdGroup[i];
                }
                cmdGroup.Add(bcc1);
                cmdGroup.Add(ConstInfo.ETX);

                string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                Console.WriteLine(bezeichner);

                AllCode.Clear();
                cmdGroup.Clear();

                return GetQrCode(bezeichner);





            }
            else
            {
                // Only combo and number settings produce a code. Any other setting type returns
                // null.
                Console.WriteLine("else");
                return null;
            }




        }


        /// <summary>
        /// 前后缀文本转字节: "/CR" 等记号转为控制字符, 其余字符各取一个字节
        /// </summary>
        static byte[] StringToByteArray(string str)
            {
                // Token lookup ignores case, so "/cr" and "/CR" both map to the same byte.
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
                    if (str[i] == '/' && i + 1 < str.Length)
                    {
                        bool found = false;

                        // Four-character tokens are tried before three-character ones. That way
                        // "/SOH" becomes 0x01 instead of "/SO" (0x0E) followed by a literal 'H'.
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

                        // A slash that starts no known token is kept as the literal '/' byte.
                        // Scanning then resumes at the next character, so "/X" yields the two
                        // bytes '/' and 'X'.
                        if (!found)
                        {
                            result.Add((byte)str[i]);
                            i++;
                        }
                    }
                    else
                    {
                        // Each ordinary character is cast straight to a byte, which keeps only its
                        // low 8 bits. Characters above U+00FF therefore do not come through
                        // unchanged.
                        result.Add((byte)str[i]);
                        i++;
                    }
                }

                return result.ToArray();
            }

        /// <summary>
        /// 生成二维码
        /// </summary>
        public static Bitmap generateQR(this DeviceSetting device, string name)
        {
            var code = GetSettingCode(device, name);
            return code == null ? null : GetQrCode(code);
        }

        /// <summary>
        /// 一项或一组设置的设置码: 以空格分隔的十六进制帧, 生成二维码和写入设备共用
        /// </summary>
        public static string GetSettingCode(this DeviceSetting device, string name)
        {
            // Same parsing rule as in PageGenerateQr: "0x"-prefixed hex gives one byte, and
            // anything else gives 0.
            byte CommandHandle(string command)
            {
                if (command.StartsWith("0x"))
                {
                    return Convert.ToByte(command, 16);
                }

                return 0;
            }


            // The fixed header for long-form symbology commands. Byte 3 already counts the 4 bytes
            // appended later (two command bytes, a 1, and the value).
            byte[] codeCommand = new byte[] {
                0x02,
                0x00,
                0x01,
8,
                0x00,
0x04,
0x20,
0x00,
(byte)0x04 };


            // The list must be filled before the loop below, because membership in it decides
            // between the long two-byte-command frame and the short single-byte-command frame.
            AllCode.Add(device.UPC_A.Command);
            AllCode.Add(device.UPC_E.Command);
            AllCode.Add(device.UPC_E1.Command);
            AllCode.Add(device.EAN8_JAN8.Command);
            AllCode.Add(device.EAN13_JAN13.Command);
            AllCode.Add(device.ISBN.Command);
            AllCode.Add(device.UPC_A_Check.Command);
            AllCode.Add(device.UPC_E_Check.Command);
            AllCode.Add(device.UPC_E1_Check.Command);
            AllCode.Add(device.UPCEANJANextend.Command);
            AllCode.Add(device.UPCEANJANsup.Command);
            AllCode.Add(device.CODE128.Command);
            AllCode.Add(device.GS1_128.Command);
            AllCode.Add(device.GS1_128output.Command);
            AllCode.Add(device.CODE128_outout.Command);
            AllCode.Add(device.CODE39.Command);
            AllCode.Add(device.CODE39_Trioptic.Command);
            AllCode.Add(device.CODE32.Command);
            AllCode.Add(device.CODE32Prefix.Command);
            AllCode.Add(device.CODE39_Check.Command);
            AllCode.Add(device.CODE39_OutputCheck.Command);
            AllCode.Add(device.CODE39_Ascii.Command);
            AllCode.Add(device.CODE93.Command);
            AllCode.Add(device.CODE11.Command);
            AllCode.Add(device.CODE11_Check.Command);
            AllCode.Add(device.CODE11_Output_Check.Command);
            AllCode.Add(device.I25.Command);
            AllCode.Add(device.I25Check.Command);
            AllCode.Add(device.I25OutputCheck.Command);
            AllCode.Add(device.D25.Command);
            AllCode.Add(device.CODABAR.Command);
            AllCode.Add(device.Codabar_notis.Command);
            AllCode.Add(device.Codabar_char.Command);
            AllCode.Add(device.MSI.Command);
            AllCode.Add(device.MSICheck.Command);
            AllCode.Add(device.MSIOutputCheck.Command);
            AllCode.Add(device.MSIAlgorithm.Command);
            AllCode.Add(device.C25.Command);
            AllCode.Add(device.C25Length.Command);
            AllCode.Add(device.M25.Command);
            AllCode.Add(device.M25Check.Command);
            AllCode.Add(device.M25OutputCheck.Command);
            AllCode.Add(device.K35.Command);
            AllCode.Add(device.GS1_DATABAR_OMNI.Command);
            AllCode.Add(device.GS1_DATABAR_Limited.Command);
            AllCode.Add(device.GS1_DATABAR_Expanded.Command);

            AllCode.Add(device.OneDimensionalGlobalMaxLength.Command);
            AllCode.Add(device.PDF417.Command);
            AllCode.Add(device.MicroPDF417.Command);
            AllCode.Add(device.DM.Command);
            AllCode.Add(device.GS1_DM.Command);
            AllCode.Add(device.Maxicode.Command);
            AllCode.Add(device.QR.Command);
            AllCode.Add(device.GS1_QR.Command);
            AllCode.Add(device.MicroQR.Command);

            AllCode.Add(device.Aztec.Command);

            AllCode.Add(device.HanXin.Command);
            AllCode.Add(device.GridMatrix.Command);


            AllCode.Add(device.AztecInverse.Command);
            AllCode.Add(device.GMInverse.Command);
            AllCode.Add(device.HanXinInverse.Command);
            AllCode.Add(device.DMInverse.Command);

            AllCode.Add(device.GS1_QR_FNC1.Command);
            AllCode.Add(device.GS1_DM_FNC1.Command);
            AllCode.Add(device.GS1_AZ_FNC1.Command);
            AllCode.Add(device.Mailmark.Command);
            AllCode.Add(device.US_Postnet.Command);
            AllCode.Add(device.US_Planet.Command);
            AllCode.Add(device.UK_Postal.Command);
            AllCode.Add(device.USPS_4CB.Command);
            AllCode.Add(device.Japan_Postal.Command);
            AllCode.Add(device.Australia_Post.Command);
            AllCode.Add(device.KIX_CODE.Command);
            AllCode.Add(device.AIMID.Command);
            AllCode.Add(device.OneDimensionalInverse.Command);
            AllCode.Add(device.GS1Output.Command);
            AllCode.Add(device.CodeID.Command);
            AllCode.Add(device.MSICheckDegit.Command);
            AllCode.Add(device.Codabar_check.Command);
            AllCode.Add(device.Codabar_output_check.Command);
            AllCode.Add(device.UPCEToUPCA.Command);


            AllCode.Add(device.UPCE1ToUPCA.Command);
            AllCode.Add(device.UPCAsyschar.Command);
            AllCode.Add(device.UPCE1syschar.Command);
            AllCode.Add(device.UPCEsyschar.Command);


            List<byte> cmdGroup = new List<byte>();
            // Every branch below returns on its first match. A name equal to an item's Name is
            // handled from that item. The fixed names "串口设置" through "HID键盘配置" are checked on the
            // first item whose Name differs from the requested name. If AllSettingItems is empty,
            // those fixed names are never reached.
            foreach (SettingItemBase item in device.AllSettingItems)
            {
               

                if (name == item.Name)
                {
                    if (item is NumberSettingItem numberSetting)
                    {
                        // Long form: the fixed header from codeCommand, then two command bytes
                        // parsed from the first four hex characters of Command, a 1, and the
                        // value. Command must therefore hold at least four hex digits, otherwise
                        // Substring or Convert.ToByte throws.
                        if (AllCode.Contains(numberSetting.Command))
                        {
                            cmdGroup = codeCommand.ToList();
                            // The two command bytes replace the single command byte and the two
                            // zero bytes of the short form. That is why codeCommand declares 8
                            // payload bytes in byte 3: 13 bytes minus 5.
                            cmdGroup.Add(Convert.ToByte(numberSetting.Command.Substring(0, 2), 16));
                            cmdGroup.Add(Convert.ToByte(numberSetting.Command.Substring(2, 2), 16));
                            cmdGroup.Add(1);
                            // Convert.ToByte throws OverflowException for values outside 0 to 255,
                            // unlike the plain cast used in the short form.
                            cmdGroup.Add(Convert.ToByte(numberSetting.Value));
                            byte bcc2 = 0x00;
                            // 校验和
                            for (int i = 1; i < cmdGroup.Count; i++)
                            {
                                bcc2 ^= cmdGroup[i];
                            }
                            cmdGroup.Add(bcc2);
                            cmdGroup.Add(ConstInfo.ETX);

                            string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                            AllCode.Clear();
                            cmdGroup.Clear();

                            return bezeichner;




                        }
                        else
                        {
                            cmdGroup = new List<byte>();
                            byte command = CommandHandle(numberSetting.Command);
                            cmdGroup.Add(0x02);
                            cmdGroup.Add(0x00);
                            cmdGroup.Add((byte)1);
                            cmdGroup.Add(5);
                            cmdGroup.Add(0);
                            cmdGroup.Add(0x04);
                            cmdGroup.Add(command);
                            cmdGroup.Add(0);
                            cmdGroup.Add(0);
                            // The cast keeps only the low 8 bits, so a value of 256 is sent as
                            // 0x00.
                            cmdGroup.Add((byte)numberSetting.Value);
                            byte bcc1 = 0x00;
                            // 校验和
                            for (int i = 1; i < cmdGroup.Count; i++)
                            {
                                bcc1 ^= cmdGroup[i];
                            }
                            cmdGroup.Add(bcc1);
                            cmdGroup.Add(ConstInfo.ETX);

                            string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                            Console.WriteLine(bezeichner);

                            AllCode.Clear();
                            cmdGroup.Clear();

                            return bezeichner;


                        }

                    }
                    else
                    {
                        // Items that are neither number nor combo settings are skipped, so the
                        // search continues with the next item of the same name.
                        if (!(item is ComboBoxSettingItem comboBox))
                            continue;

                        if (AllCode.Contains(comboBox.Command))
                        {
                            cmdGroup = codeCommand.ToList();
                            cmdGroup.Add(Convert.ToByte(comboBox.Command.Substring(0, 2), 16));
                            cmdGroup.Add(Convert.ToByte(comboBox.Command.Substring(2, 2), 16));
                            cmdGroup.Add(1);
                            cmdGroup.Add(comboBox.Value);
                            byte bcc2 = 0x00;
                            // 校验和
                            for (int i = 1; i < cmdGroup.Count; i++)
                            {
                                bcc2 ^= cmdGroup[i];
                            }
                            cmdGroup.Add(bcc2);
                            cmdGroup.Add(ConstInfo.ETX);

                            string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                            AllCode.Clear();
                            cmdGroup.Clear();

                            return bezeichner;


                        }
                        else
                        {
                            cmdGroup = new List<byte>();
                            byte command = CommandHandle(comboBox.Command);
                            cmdGroup.Add(0x02);
                            cmdGroup.Add(0x00);
                            cmdGroup.Add((byte)1);
                            cmdGroup.Add(5);
                            cmdGroup.Add(0);
                            cmdGroup.Add(0x04);
                            cmdGroup.Add(command);
                            cmdGroup.Add(0);
                            cmdGroup.Add(0);
                            cmdGroup.Add(comboBox.Value);
                            byte bcc1 = 0x00;
                            // 校验和
                            for (int i = 1; i < cmdGroup.Count; i++)
                            {
                                bcc1 ^= cmdGroup[i];
                            }
                            cmdGroup.Add(bcc1);
                            cmdGroup.Add(ConstInfo.ETX);

                            string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                            AllCode.Clear();
                            cmdGroup.Clear();

                            return bezeichner;
                           


                        }
                    }


                }
                else
                 if (name == "串口设置")
                {
                    // The serial frame carries three data bytes (baud rate, parity, stop bits) in
                    // that order, so byte 3 is 7.
                    cmdGroup = new List<byte>();
                    cmdGroup.Add(0x02);
cmdGroup.Add(0x00);
cmdGroup.Add(0x01);
                cmdGroup.Add(07);
cmdGroup.Add(0x00);
                cmdGroup.Add(0x00);
cmdGroup.Add((byte)0xB8);
                cmdGroup.Add(0x00);
cmdGroup.Add(0x00);
                    cmdGroup.Add(device.SerialPortBaudRateSetting.Value);
                    cmdGroup.Add(device.SerialPortParitySetting.Value);
                    cmdGroup.Add(device.SerialPortStopBitsSetting.Value);
                    byte bcc2 = 0x00;
                        // 校验和
                        for (int i = 1; i < cmdGroup.Count; i++)
                        {
                            bcc2 ^= cmdGroup[i];
                        }
                        cmdGroup.Add(bcc2);
cmdGroup.Add(ConstInfo.ETX);

                        string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                        AllCode.Clear();
                        cmdGroup.Clear();

                        return bezeichner;

                    }
                else
                if (name == "条码长度输出")
                {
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

                    // The two flags are packed into nibbles: LengthOutputData0 sets the low nibble
                    // and LengthOutputData2 sets the high nibble. Both set gives 0x11.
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

                    // The same packing applies to the second byte: LengthOutputData1 sets the low
                    // nibble and LengthOutputData3 sets the high nibble. Byte 3 is 6 because the
                    // frame carries two data bytes.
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

                    string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    AllCode.Clear();
                    cmdGroup.Clear();

                    return bezeichner;

                }
                else
                 if (name == "蜂鸣器控制")
                {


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
                    // The three beeper flags form a bit mask: StartVoice is bit 0, QrIdentifyVoice
                    // is bit 1 and QrSettingVoice is bit 2. For example, StartVoice and
                    // QrSettingVoice on gives 0x05. Any combination not listed, including all
                    // three on, falls through to 0x07.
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

                    string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");
                    Console.WriteLine(bezeichner);

                    AllCode.Clear();
                    cmdGroup.Clear();

                    return bezeichner;

                }
                else
                 if (name == "超时时间")
                {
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
                    // Both timeout values are sent as single bytes with a plain cast, so each
                    // keeps only its low 8 bits.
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

                    string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    AllCode.Clear();
                    cmdGroup.Clear();

                    return bezeichner;

                }
                else
                 if (name == "前后缀设置")
                {

                    List<byte> prefix = new List<byte>();
                    List<byte> suffix = new List<byte>();


                    // Null and empty text are both treated as no prefix, which leads to the 0x83
                    // frame when the suffix is empty too.
                    if (device.Prefix.Value != null && device.Prefix.Value != "")


                    {
                        byte[] bytes = StringToByteArray(device.Prefix.Value);
                        prefix.AddRange(bytes);

                    }
                    else
                    {
                        prefix.Clear();
                    }

                    if (device.Suffix.Value != null && device.Suffix.Value != "")


                    {
                        byte[] bytes = StringToByteArray(device.Suffix.Value);
                        suffix.AddRange(bytes);

                    }
                    else
                    {
                        suffix.Clear();
                    }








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



                    // The mode byte comes first: 0x03 means prefix and suffix, 0x01 prefix only,
                    // 0x02 suffix only, and 0x83 alone carries no strings. Each string is preceded
                    // by its own length byte.
                    if (prefix.Count > 0 && suffix.Count > 0)
                    {
                        var pre = prefix.Count;
                        var su = suffix.Count;
                        cmdGroup.Add(0x03);
                        // The length byte is a plain cast, so only the low 8 bits of the string
                        // length are sent.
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
                        var pre = prefix.Count;
                        var su = suffix.Count;
                        cmdGroup.Add(0x02);
                        cmdGroup.Add((byte)suffix.Count);
                        cmdGroup.AddRange(suffix.ToArray());

                    }
                    else
                   if (prefix.Count > 0 && suffix.Count == 0)
                    {
                        var pre = prefix.Count;
                        var su = suffix.Count;
                        cmdGroup.Add(0x01);
                        cmdGroup.Add((byte)prefix.Count);
                        cmdGroup.AddRange(prefix.ToArray());

                    }


                    // Byte 3 must equal the number of bytes from index 5 up to the last payload
                    // byte, i.e. the current count minus 5, before the checksum is added. Every
                    // other frame here fixes it by hand to match this rule: a 10-byte short frame
                    // gives 5, and a 13-byte long frame gives 8. Here the payload length varies,
                    // so it is computed. Prefix "A" with suffix "/CR" gives 9 + 1 + 1 + 1 + 1 + 1
                    // = 14 bytes, so byte 3 becomes 9.
                    var count = cmdGroup.Count - 5;
                    // This must run after the prefix and suffix bytes are appended and before the
                    // checksum loop. Otherwise both the length byte and the checksum would
                    // describe a different frame.
                    cmdGroup[3] = (byte)(count);
                    byte bcc2 = 0x00;
                    // 校验和
                    for (int i = 1; i < cmdGroup.Count; i++)
                    {
                        bcc2 ^= cmdGroup[i];
                    }
                    cmdGroup.Add(bcc2);
                    cmdGroup.Add(ConstInfo.ETX);

                    string bezeichner = System.BitConverter.ToString(cmdGroup.ToArray()).Replace("-", " ");

                    AllCode.Clear();
                    cmdGroup.Clear();

                    return bezeichner;
                }
                else
                   if (name == "降功耗模式")
                {

                    var tempCmd = new byte[] { 0x02,
                        0x00,
                        0x01,
                        07,
                        0x00,
                        0x04,
                        0x29,
                        0x00,
                        0x00 }.ToList();
                    // Three data bytes follow the header, which is why byte 3 is 7 (12 bytes minus
                    // 5).
                    tempCmd.Add(device.PowMode.Value);
                    tempCmd.Add((byte)device.SleepTime.Value);
                    tempCmd.Add((byte)device.DecodeMode.Value);

                    // Seeding the checksum with byte 1 and XORing from index 2 gives the same
                    // result as the loop starting at index 1 used elsewhere.
                    byte bcc2 = tempCmd[1];
                    for (int i = 2; i < tempCmd.ToArray().Length; i++)
                    {
                        bcc2 ^= tempCmd.ToArray()[i];
                    }
                    tempCmd.Add(bcc2);
                    tempCmd.Add(0x03);

                    string bezeichner = System.BitConverter.ToString(tempCmd.ToArray()).Replace("-", " ");

                    AllCode.Clear();
                    tempCmd.Clear();

                    return bezeichner;


                }
                else
                  if (name == "HID键盘配置")
                {

                    // Byte 3 is 0x0A because this frame always carries 4 keyboard bytes and 2
                    // code-page bytes after the 9-byte header: 15 minus 5 is 10.
                    byte[] tempCmd = new byte[] { 0x02,
                        0x00,
                        0x01,
                        0x0A,
                        0x00,
                        0x04,
                        0x31,
                        0x00,
                        0x00 };
                    // The checksum is seeded with byte 1 and XORed from index 2 to the end, which
                    // is equivalent to XORing everything after the leading 0x02.
                    byte bcc2 = tempCmd[1];
                    List<byte> tempCommand = new List<byte>(tempCmd);

                    byte temp = device.HidKeyBoard.Value;
                    // Each supported keyboard choice appends exactly 4 bytes. A value with no case
                    // appends nothing, which leaves byte 3 larger than the real payload.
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
                        case 28:
                            tempCommand.AddRange(new byte[]
                            {
                    0x09,
                    0x08,
                    0x00,
                    0x00

                            });
                            break;

                    }

                    temp = device.CodePage.Value;
                    // Each supported code page appends exactly 2 bytes. A value with no case
                    // appends nothing.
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



                    // The checksum loop must run after both switches, so that it covers the
                    // keyboard and code-page bytes.
                    for (int i = 2; i < tempCommand.Count; i++)
                    {
                        bcc2 ^= tempCommand[i];
                    }
                    tempCommand.Add(bcc2);
                    tempCommand.Add(0x03);

                    string bezeichner = System.BitConverter.ToString(tempCommand.ToArray().ToArray()).Replace("-", " ");



                    AllCode.Clear();
                    tempCommand.Clear();

                    return bezeichner;

                }


            }


            // These commands are taken from the stored Command text as given, with dashes turned
            // into spaces. They get no framing or checksum here, so the stored text must already
            // be a complete hex frame.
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


        public static byte[] HexStringToByteArray(string hexString)
        {
            // Spaces are removed first, so "02 00 01" and "020001" give the same bytes.
            hexString = hexString.Replace(" ", "");
            int length = hexString.Length;
            byte[] bytes = new byte[length / 2];

            // The input must have an even number of hex digits after spaces are removed. With an
            // odd count, the last Substring call throws ArgumentOutOfRangeException. Any non-hex
            // pair makes Convert.ToByte throw FormatException.
            for (int i = 0; i < length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            }

            return bytes;
        }

        public static Bitmap GetQrCode(string hexString)
        {
            // The QR code holds the raw frame bytes, not the hex text, so the scanner reads the
            // binary command directly.
            byte[] bytes = HexStringToByteArray(hexString);
            QRCodeGenerator qrCodeEncoder = new QRCodeGenerator();
            // Level Q lets the code be read even when part of the symbol is damaged, at the cost
            // of a larger symbol for the same frame.
            QRCodeData qrCodeData = qrCodeEncoder.CreateQrCode(bytes, QRCodeGenerator.ECCLevel.Q); // 设置纠错级别
            QRCode qrCode = new QRCode(qrCodeData);

            // The argument is pixels per module, so the bitmap width is the module count times 20.
            return qrCode.GetGraphic(20); // 20是二维码的大小
        }

        public static bool GetGrabImage(this Device device, int cmdTimeOut = 200)
        {
            List<byte> recBuff = new List<byte>();
            device.Comm.ReceivedData += (sender, e) =>
            {

            };

            return false;
        }
    }
}
