/*
 * Turns the settings dialog's chosen scanner settings and action names into hex text for a QR
 * code, and builds the byte blocks that go into that text. GetAllQr fills two command lookup lists
 * from the DeviceSetting. For a named action it copies one stored command frame. For full and
 * incremental configuration it walks every setting item and sorts each into a four-byte binary
 * record or an ASCII text record, depending on which list holds its command. Full configuration
 * first puts in the frames from GetAllSettingCode, which pushes the page values into the
 * DeviceConfiguration and wraps its write data and any CodePsSetting bytes with MessageBuilder.
 * GenerateBarcodePrefixSuffixBlock and GetBytesFromValue build length-prefixed prefix and suffix
 * data, reading values either as hex digit pairs or through StringToByteArray's slash escapes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DraraDor.Models;
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using DraraDor.Utils.Builder;
using DraraDor.Utils.Mvvm;

namespace DraraDor.ViewModels
{
    public partial class SettingDialogViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// Rebuilds the two command lookup lists, then packs the chosen settings into hex text for
        /// GetQrCode. The full and incremental configuration branches pack the settings; each
        /// other named branch puts the action item's own command frame into allMsg.
        /// </summary>
        private Bitmap GetAllQr(string name, string commands, DeviceSetting device, DraraDor.Models.Configuration.DeviceConfiguration deviceConfiguration)
        {
            // Both lookup lists are emptied first because they are not locals, so entries from an
            // earlier call would otherwise remain. AllCode holds commands whose values are packed
            // as binary records, and _28Add holds those packed as semicolon-terminated text. The
            // loops below choose a setting's format only by which list contains its Command
            // string.
            AllCode.Clear();
            _28Add.Clear();
            // The order of these Add calls does not shape the output. The loops below only ask
            // AllCode.Contains, and records come out in the order of device.AllSettingItems, not
            // in the order of this list.
            AllCode.Add(device.UPC_A.Command);    // A
            AllCode.Add(device.UPC_E.Command);    // B
            AllCode.Add(device.UPC_E1.Command);    // C
            AllCode.Add(device.EAN8_JAN8.Command);    // D
            AllCode.Add(device.EAN13_JAN13.Command);    // E
            AllCode.Add(device.ISBN.Command);    // F
            AllCode.Add(device.UPC_A_Check.Command);    // G
            AllCode.Add(device.UPC_E_Check.Command);    // H
            AllCode.Add(device.UPC_E1_Check.Command);    // I
            AllCode.Add(device.UPCEANJANextend.Command);    // J
            AllCode.Add(device.UPCEANJANsup.Command);    // K
            AllCode.Add(device.CODE128.Command);    // L
            AllCode.Add(device.GS1_128.Command);    // M
            AllCode.Add(device.GS1_128output.Command);    // N
            AllCode.Add(device.CODE128_outout.Command);    // O
            AllCode.Add(device.CODE39.Command);    // P
            AllCode.Add(device.CODE39_Trioptic.Command);    // Q
            AllCode.Add(device.CODE32.Command);    // R
            AllCode.Add(device.CODE32Prefix.Command);    // S
            AllCode.Add(device.CODE39_Check.Command);    // T
            AllCode.Add(device.CODE39_OutputCheck.Command);    // U
            AllCode.Add(device.CODE39_Ascii.Command);    // V
            AllCode.Add(device.CODE93.Command);    // W
            AllCode.Add(device.CODE11.Command);    // X
            AllCode.Add(device.CODE11_Check.Command);    // Y
            AllCode.Add(device.CODE11_Output_Check.Command);    // Z
            AllCode.Add(device.I25.Command);    // a
            AllCode.Add(device.I25Check.Command);    // b
            AllCode.Add(device.I25OutputCheck.Command);    // c
            AllCode.Add(device.D25.Command);    // d
            AllCode.Add(device.CODABAR.Command);    // e
            AllCode.Add(device.Codabar_notis.Command);    // f
            AllCode.Add(device.Codabar_char.Command);    // g
            AllCode.Add(device.MSI.Command);    // h
            AllCode.Add(device.MSICheck.Command);    // i
            AllCode.Add(device.MSIOutputCheck.Command);    // j
            AllCode.Add(device.MSIAlgorithm.Command);    // k
            AllCode.Add(device.C25.Command);    // l
            AllCode.Add(device.C25Length.Command);    // m
            AllCode.Add(device.M25.Command);    // n
            AllCode.Add(device.M25Check.Command);    // o
            AllCode.Add(device.M25OutputCheck.Command);    // p
            AllCode.Add(device.K35.Command);    // q
            AllCode.Add(device.GS1_DATABAR_OMNI.Command);    // r
            AllCode.Add(device.GS1_DATABAR_Limited.Command);    // s
            AllCode.Add(device.GS1_DATABAR_Expanded.Command);    // t
            AllCode.Add(device.OneDimensionalGlobalMaxLength.Command);    // u
            AllCode.Add(device.PDF417.Command);    // v
            AllCode.Add(device.MicroPDF417.Command);    // w
            AllCode.Add(device.DM.Command);    // x
            AllCode.Add(device.GS1_DM.Command);    // y
            AllCode.Add(device.Maxicode.Command);    // z
            AllCode.Add(device.QR.Command);    // A
            AllCode.Add(device.GS1_QR.Command);    // B
            AllCode.Add(device.MicroQR.Command);    // C
            AllCode.Add(device.Aztec.Command);    // D
            AllCode.Add(device.HanXin.Command);    // E
            AllCode.Add(device.GridMatrix.Command);    // F
            AllCode.Add(device.AztecInverse.Command);    // G
            AllCode.Add(device.GMInverse.Command);    // H
            AllCode.Add(device.HanXinInverse.Command);    // I
            AllCode.Add(device.DMInverse.Command);    // J
            AllCode.Add(device.GS1_QR_FNC1.Command);    // K
            AllCode.Add(device.GS1_DM_FNC1.Command);    // L
            AllCode.Add(device.GS1_AZ_FNC1.Command);    // M
            AllCode.Add(device.Mailmark.Command);    // N
            AllCode.Add(device.US_Postnet.Command);    // O
            AllCode.Add(device.US_Planet.Command);    // P
            AllCode.Add(device.UK_Postal.Command);    // Q
            AllCode.Add(device.USPS_4CB.Command);    // R
            AllCode.Add(device.Japan_Postal.Command);    // S
            AllCode.Add(device.Australia_Post.Command);    // T
            AllCode.Add(device.KIX_CODE.Command);    // U
            AllCode.Add(device.AIMID.Command);    // V
            AllCode.Add(device.OneDimensionalInverse.Command);    // W
            AllCode.Add(device.GS1Output.Command);    // X
            AllCode.Add(device.CodeID.Command);    // Y
            AllCode.Add(device.MSICheckDegit.Command);    // Z
            AllCode.Add(device.Codabar_check.Command);    // a
            AllCode.Add(device.Codabar_output_check.Command);    // b
            AllCode.Add(device.UPCEToUPCA.Command);    // c
            AllCode.Add(device.UPCE1ToUPCA.Command);    // d
            AllCode.Add(device.UPCAsyschar.Command);    // e
            AllCode.Add(device.UPCE1syschar.Command);    // f
            AllCode.Add(device.UPCEsyschar.Command);    // g
            // _28Add is checked only after AllCode in the loops, so a command found in both lists
            // is still packed as a binary record.
            _28Add.Add(device.CODE39MinLenSetting.Command);//1
            _28Add.Add(device.CODE39MaxLenSetting.Command);//2
            _28Add.Add(device.CODABARMinLenSetting.Command);//3
            _28Add.Add(device.CODABARMaxLenSetting.Command);//4
            _28Add.Add(device.D25MinLenSetting.Command);//5
            _28Add.Add(device.D25MaxLenSetting.Command);//6
            _28Add.Add(device.I25MinLenSetting.Command);//7
            _28Add.Add(device.I25MaxLenSetting.Command);//8
            _28Add.Add(device.CODE93MinLenSetting.Command);//9
            _28Add.Add(device.CODE93MaxLenSetting.Command);//10
            _28Add.Add(device.CODE11MinLenSetting.Command);//11
            _28Add.Add(device.CODE11MaxLenSetting.Command);//12
            _28Add.Add(device.MSIMinLenSetting.Command);//13
            _28Add.Add(device.MSIMaxLenSetting.Command);//14
            _28Add.Add(device.SafeLevel.Command);//15
            _28Add.Add(device.RedundanceLevel.Command);//16
            _28Add.Add(device.CharacterGapSize.Command);//17
            _28Add.Add(device.BarcodeBlankLevel.Command);//18
            _28Add.Add(device.CODE39SafeLevel.Command);//19
            _28Add.Add(device.CODE128SafeLevel.Command);//20
            _28Add.Add(device.I25SafeLevel.Command);//21
            _28Add.Add(device.GS1_DATABAR_Limited_Safe_Level.Command);//22
            _28Add.Add(device.CC_AB.Command);//23
            _28Add.Add(device.CC_C.Command);//24
            _28Add.Add(device.TLC_39.Command);//25
            _28Add.Add(device.UCC_EANCode128.Command);//26
            _28Add.Add(device.UPCCOM.Command);//27
            _28Add.Add(device.M25MinLenSetting.Command);//28
            _28Add.Add(device.M25MaxLenSetting.Command);//29
            _28Add.Add(device.CODE128MinLenSetting.Command);//30
            _28Add.Add(device.CODE128MaxLenSetting.Command);//31
            _28Add.Add(device.ISSN.Command);//32
            _28Add.Add(device.ISBN1.Command);//33
            _28Add.Add(device.Code39Safty.Command);//34
            _28Add.Add(device.EAN82bits.Command);//35
            _28Add.Add(device.EAN85bits.Command);//36
            _28Add.Add(device.EAN132bits.Command);//37
            _28Add.Add(device.EAN135bits.Command);//38

            _28Add.Add(device.UPCA2bits.Command);//39
            _28Add.Add(device.UPCA5bits.Command);//40
            _28Add.Add(device.UPCE2bits.Command);//41
            _28Add.Add(device.UPCE5bits.Command);//42
            _28Add.Add(device.QYDecode.Command);//43
            _28Add.Add(device.MidRight.Command);//44
            _28Add.Add(device.MidTop.Command);//45
            _28Add.Add(device.MidBot.Command);//46
            _28Add.Add(device.MidLeft.Command);//47
            _28Add.Add(device.QRCECI.Command);//48
            _28Add.Add(device.DMCECI.Command);//49
            _28Add.Add(device.AZCECI.Command);//50
            _28Add.Add(device.GMCECI.Command);//51
            _28Add.Add(device.HXCECI.Command);//52
            _28Add.Add(device.MAXECI.Command);//53
            _28Add.Add(device.PDFECI.Command);//54
            _28Add.Add(device.CODE93Blank.Command);//55
            _28Add.Add(device.Febraban.Command);//56
            _28Add.Add(device.EANATOEAN13.Command);//57
            _28Add.Add(device.MicroPDF417Reverse.Command);//58
            _28Add.Add(device.MicroQRReverse.Command);//59
            _28Add.Add(device.PDF417Reverse.Command);//60
            _28Add.Add(device.QrReverse.Command);//61

            // bytes collects the four-byte binary records and code28Bytes the ASCII text records.
            // Each is wrapped into its own frame only after every setting item has been visited.
            List<byte> bytes = new List<byte>(); // 创建一个空的字节列表，用于存储拼接后的字节串
            List<byte> code28Bytes = new List<byte>(); // 创建一个空的字节列表，用于存储拼接后的字节串
            // allMsg gathers the space-separated hex byte text that GetQrCode receives. If name
            // matches none of the branches below, it stays empty and an empty string is encoded.
            StringBuilder allMsg = new StringBuilder();
            // Each single-action branch appends exactly one stored command, whose hex text has its
            // dashes turned into the spaced form used throughout; for example "A1-B2" becomes "A1
            // B2". Name matching is exact and case-sensitive, so only these literal strings are
            // recognised.
            if (name == "恢复出厂设置")
            {
                allMsg.Append(device.RestoreFactoryDefault.Command.Replace("-", " "));
            }
            else if (name == "复位")
            {
                allMsg.Append(device.ReSet.Command.Replace("-", " "));
            }
            else if (name == "所有一维码关闭")
            {
                allMsg.Append(device.ALL1DC0.Command.Replace("-", " "));
            }
            else if (name == "所有一维码开启")
            {
                allMsg.Append(device.ALL1DC1.Command.Replace("-", " "));
            }
            else if (name == "所有二维码关闭")
            {
                allMsg.Append(device.ALL2DC0.Command.Replace("-", " "));
            }
            else if (name == "所有二维码开启")
            {
                allMsg.Append(device.ALL2DC1.Command.Replace("-", " "));
            }
            else if (name == "所有条码关闭")
            {
                allMsg.Append(device.ALLENA0.Command.Replace("-", " "));
            }
            else if (name == "所有条码开启")
            {
                allMsg.Append(device.ALLENA1.Command.Replace("-", " "));
            }
            else if (name == "保存用户设置")
            {
                allMsg.Append(device.SaveUserSetting.Command.Replace("-", " "));
            }
            else if (name == "恢复为用户默认配置")
            {
                allMsg.Append(device.RestoreUserSetting.Command.Replace("-", " "));
            }
            else if (name == "切换至UVC模式")
            {
                allMsg.Append(device.ToUVC.Command.Replace("-", " "));
            }
            else if (name == "切换至Boot模式")
            {
                allMsg.Append(device.ToBoot.Command.Replace("-", " "));
            }
            else if (name == "触发")
            {
                allMsg.Append(device.OtherTriggerSetting.Command.Replace("-", " "));
            }
            else if (name == "取消")
            {
                allMsg.Append(device.OtherCancelSetting.Command.Replace("-", " "));
            }
            else if (name == "全部配置" || name == "Full configuration")
            {
                // Full configuration starts with the frames from GetAllSettingCode, which also
                // writes the page's current values into deviceConfiguration before reading them
                // back. BitConverter.ToString yields text like "0A-1B", so the dashes become
                // spaces, and the trailing space keeps this part apart from the binary frame
                // appended later.
                var configurationHex = BitConverter.ToString(GetAllSettingCode(deviceConfiguration)).Replace("-", " ");
                // Console output only; removing it does not change the QR content.
                Console.WriteLine("meg:" + configurationHex);
                allMsg.Append(configurationHex + " ");
                AllCode.Add(device.UPC_A.Command);    // A
                AllCode.Add(device.UPC_E.Command);    // B
                AllCode.Add(device.UPC_E1.Command);    // C
                AllCode.Add(device.EAN8_JAN8.Command);    // D
                AllCode.Add(device.EAN13_JAN13.Command);    // E
                AllCode.Add(device.ISBN.Command);    // F
                AllCode.Add(device.UPC_A_Check.Command);    // G
                AllCode.Add(device.UPC_E_Check.Command);    // H
                AllCode.Add(device.UPC_E1_Check.Command);    // I
                AllCode.Add(device.UPCEANJANextend.Command);    // J
                AllCode.Add(device.UPCEANJANsup.Command);    // K
                AllCode.Add(device.CODE128.Command);    // L
                AllCode.Add(device.GS1_128.Command);    // M
                AllCode.Add(device.GS1_128output.Command);    // N
                AllCode.Add(device.CODE128_outout.Command);    // O
                AllCode.Add(device.CODE39.Command);    // P
                AllCode.Add(device.CODE39_Trioptic.Command);    // Q
                AllCode.Add(device.CODE32.Command);    // R
                AllCode.Add(device.CODE32Prefix.Command);    // S
                AllCode.Add(device.CODE39_Check.Command);    // T
                AllCode.Add(device.CODE39_OutputCheck.Command);    // U
                AllCode.Add(device.CODE39_Ascii.Command);    // V
                AllCode.Add(device.CODE93.Command);    // W
                AllCode.Add(device.CODE11.Command);    // X
                AllCode.Add(device.CODE11_Check.Command);    // Y
                AllCode.Add(device.CODE11_Output_Check.Command);    // Z
                AllCode.Add(device.I25.Command);    // a
                AllCode.Add(device.I25Check.Command);    // b
                AllCode.Add(device.I25OutputCheck.Command);    // c
                AllCode.Add(device.D25.Command);    // d
                AllCode.Add(device.CODABAR.Command);    // e
                AllCode.Add(device.Codabar_notis.Command);    // f
                AllCode.Add(device.Codabar_char.Command);    // g
                AllCode.Add(device.MSI.Command);    // h
                AllCode.Add(device.MSICheck.Command);    // i
                AllCode.Add(device.MSIOutputCheck.Command);    // j
                AllCode.Add(device.MSIAlgorithm.Command);    // k
                AllCode.Add(device.C25.Command);    // l
                AllCode.Add(device.C25Length.Command);    // m
                AllCode.Add(device.M25.Command);    // n
                AllCode.Add(device.M25Check.Command);    // o
                AllCode.Add(device.M25OutputCheck.Command);    // p
                AllCode.Add(device.K35.Command);    // q
                AllCode.Add(device.GS1_DATABAR_OMNI.Command);    // r
                AllCode.Add(device.GS1_DATABAR_Limited.Command);    // s
                AllCode.Add(device.GS1_DATABAR_Expanded.Command);    // t
                AllCode.Add(device.OneDimensionalGlobalMaxLength.Command);    // u
                AllCode.Add(device.PDF417.Command);    // v
                AllCode.Add(device.MicroPDF417.Command);    // w
                AllCode.Add(device.DM.Command);    // x
                AllCode.Add(device.GS1_DM.Command);    // y
                AllCode.Add(device.Maxicode.Command);    // z
                AllCode.Add(device.QR.Command);    // A
                AllCode.Add(device.GS1_QR.Command);    // B
                AllCode.Add(device.MicroQR.Command);    // C
                AllCode.Add(device.Aztec.Command);    // D
                AllCode.Add(device.HanXin.Command);    // E
                AllCode.Add(device.GridMatrix.Command);    // F
                AllCode.Add(device.AztecInverse.Command);    // G
                AllCode.Add(device.GMInverse.Command);    // H
                AllCode.Add(device.HanXinInverse.Command);    // I
                AllCode.Add(device.DMInverse.Command);    // J
                AllCode.Add(device.GS1_QR_FNC1.Command);    // K
                AllCode.Add(device.GS1_DM_FNC1.Command);    // L
                AllCode.Add(device.GS1_AZ_FNC1.Command);    // M
                AllCode.Add(device.Mailmark.Command);    // N
                AllCode.Add(device.US_Postnet.Command);    // O
                AllCode.Add(device.US_Planet.Command);    // P
                AllCode.Add(device.UK_Postal.Command);    // Q
                AllCode.Add(device.USPS_4CB.Command);    // R
                AllCode.Add(device.Japan_Postal.Command);    // S
                AllCode.Add(device.Australia_Post.Command);    // T
                AllCode.Add(device.KIX_CODE.Command);    // U
                AllCode.Add(device.AIMID.Command);    // V
                AllCode.Add(device.OneDimensionalInverse.Command);    // W
                AllCode.Add(device.GS1Output.Command);    // X
                AllCode.Add(device.CodeID.Command);    // Y
                AllCode.Add(device.MSICheckDegit.Command);    // Z
                AllCode.Add(device.Codabar_check.Command);    // a
                AllCode.Add(device.Codabar_output_check.Command);    // b
                AllCode.Add(device.UPCEToUPCA.Command);    // c
                AllCode.Add(device.UPCE1ToUPCA.Command);    // d
                AllCode.Add(device.UPCAsyschar.Command);    // e
                AllCode.Add(device.UPCE1syschar.Command);    // f
                AllCode.Add(device.UPCEsyschar.Command);    // g
                // Items are visited in AllSettingItems order, and that order fixes the order of
                // records in both frames. Items that are neither NumberSettingItem nor
                // ComboBoxSettingItem add nothing, and neither do items whose Command is in
                // neither list.
                foreach (SettingItemBase item in device.AllSettingItems)
                {
                    if (item is NumberSettingItem ns)
                    {
                        if (AllCode.Contains(ns.Command))
                        {
                            // A binary record has four bytes: the first two hex digit pairs of
                            // Command, then 0x01, then the value. For Command "1A2B" and Value 3
                            // the record is 1A 2B 01 03, and any characters after the fourth are
                            // ignored. A Command shorter than four characters or holding non-hex
                            // digits makes Substring or Convert.ToByte throw, as does a value that
                            // does not fit in a byte.
                            byte[] record = new byte[]
{
    Convert.ToByte(ns.Command.Substring(0, 2), 16),
    Convert.ToByte(ns.Command.Substring(2, 2), 16),
    0x01,
    Convert.ToByte(ns.Value)
};
                            bytes.AddRange(record);
                        }
                        else if (_28Add.Contains(ns.Command))
                        {
                            // A text record is the Command, then the value's ToString text, then a
                            // semicolon. For Command "P1" and Value 8 this gives "P18;", which
                            // encodes to 50 31 38 3B. Records are packed back to back, so the
                            // semicolon is the only boundary between them.
                            string recordText = ns.Command + ns.Value.ToString() + ";";
                            // Encoding.ASCII writes '?' (0x3F) for any character outside ASCII, so
                            // such a character is not kept as itself.
                            byte[] msg = Encoding.ASCII.GetBytes(recordText);

                            code28Bytes.AddRange(msg);
                        }
                    }
                    else if (item is ComboBoxSettingItem cs)
                    {
                        // ComboBox items use the same two record formats and the same list
                        // precedence as number items.
                        if (AllCode.Contains(cs.Command))
                        {
                            byte[] record = new byte[]
    {
    Convert.ToByte(cs.Command.Substring(0, 2), 16),
    Convert.ToByte(cs.Command.Substring(2, 2), 16),
    0x01,
    Convert.ToByte(cs.Value)
    };
                            bytes.AddRange(record);
                        }
                        else if (_28Add.Contains(cs.Command))
                        {
                            string recordText = cs.Command + cs.Value.ToString() + ";";
                            byte[] msg = Encoding.ASCII.GetBytes(recordText);

                            code28Bytes.AddRange(msg);
                        }
                    }
                }
                // Both payloads get the same MessageBuilder arguments except the last, which is
                // 0x04 for the binary records and 0x06 for the text records. A frame is built even
                // from an empty payload, so this branch always appends both frames.
                byte[] newBytes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x04, bytes.ToArray());
                byte[] code28NewByte = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x06, code28Bytes.ToArray());
                // Both frames are rendered as space-separated hex pairs, matching the text form of
                // the other branches.
                string binaryHex = BitConverter.ToString(newBytes).Replace("-", " ");
                string textHex = BitConverter.ToString(code28NewByte).Replace("-", " ");
                Console.WriteLine("allcode:" + binaryHex);
                allMsg.Append(binaryHex);
                // textHex follows binaryHex directly, with no space between them.
                allMsg.Append(textHex);
                bytes.Clear();
                code28Bytes.Clear();
            }
            else if (name == "增量配置" || name == "Incremental configuration")
            {
                // Incremental configuration builds the same records as full configuration but
                // without the GetAllSettingCode frames in front, so allMsg starts directly with
                // the binary frame.
                AllCode.Add(device.UPC_A.Command);    // A
                AllCode.Add(device.UPC_E.Command);    // B
                AllCode.Add(device.UPC_E1.Command);    // C
                AllCode.Add(device.EAN8_JAN8.Command);    // D
                AllCode.Add(device.EAN13_JAN13.Command);    // E
                AllCode.Add(device.ISBN.Command);    // F
                AllCode.Add(device.UPC_A_Check.Command);    // G
                AllCode.Add(device.UPC_E_Check.Command);    // H
                AllCode.Add(device.UPC_E1_Check.Command);    // I
                AllCode.Add(device.UPCEANJANextend.Command);    // J
                AllCode.Add(device.UPCEANJANsup.Command);    // K
                AllCode.Add(device.CODE128.Command);    // L
                AllCode.Add(device.GS1_128.Command);    // M
                AllCode.Add(device.GS1_128output.Command);    // N
                AllCode.Add(device.CODE128_outout.Command);    // O
                AllCode.Add(device.CODE39.Command);    // P
                AllCode.Add(device.CODE39_Trioptic.Command);    // Q
                AllCode.Add(device.CODE32.Command);    // R
                AllCode.Add(device.CODE32Prefix.Command);    // S
                AllCode.Add(device.CODE39_Check.Command);    // T
                AllCode.Add(device.CODE39_OutputCheck.Command);    // U
                AllCode.Add(device.CODE39_Ascii.Command);    // V
                AllCode.Add(device.CODE93.Command);    // W
                AllCode.Add(device.CODE11.Command);    // X
                AllCode.Add(device.CODE11_Check.Command);    // Y
                AllCode.Add(device.CODE11_Output_Check.Command);    // Z
                AllCode.Add(device.I25.Command);    // a
                AllCode.Add(device.I25Check.Command);    // b
                AllCode.Add(device.I25OutputCheck.Command);    // c
                AllCode.Add(device.D25.Command);    // d
                AllCode.Add(device.CODABAR.Command);    // e
                AllCode.Add(device.Codabar_notis.Command);    // f
                AllCode.Add(device.Codabar_char.Command);    // g
                AllCode.Add(device.MSI.Command);    // h
                AllCode.Add(device.MSICheck.Command);    // i
                AllCode.Add(device.MSIOutputCheck.Command);    // j
                AllCode.Add(device.MSIAlgorithm.Command);    // k
                AllCode.Add(device.C25.Command);    // l
                AllCode.Add(device.C25Length.Command);    // m
                AllCode.Add(device.M25.Command);    // n
                AllCode.Add(device.M25Check.Command);    // o
                AllCode.Add(device.M25OutputCheck.Command);    // p
                AllCode.Add(device.K35.Command);    // q
                AllCode.Add(device.GS1_DATABAR_OMNI.Command);    // r
                AllCode.Add(device.GS1_DATABAR_Limited.Command);    // s
                AllCode.Add(device.GS1_DATABAR_Expanded.Command);    // t
                AllCode.Add(device.OneDimensionalGlobalMaxLength.Command);    // u
                AllCode.Add(device.PDF417.Command);    // v
                AllCode.Add(device.MicroPDF417.Command);    // w
                AllCode.Add(device.DM.Command);    // x
                AllCode.Add(device.GS1_DM.Command);    // y
                AllCode.Add(device.Maxicode.Command);    // z
                AllCode.Add(device.QR.Command);    // A
                AllCode.Add(device.GS1_QR.Command);    // B
                AllCode.Add(device.MicroQR.Command);    // C
                AllCode.Add(device.Aztec.Command);    // D
                AllCode.Add(device.HanXin.Command);    // E
                AllCode.Add(device.GridMatrix.Command);    // F
                AllCode.Add(device.AztecInverse.Command);    // G
                AllCode.Add(device.GMInverse.Command);    // H
                AllCode.Add(device.HanXinInverse.Command);    // I
                AllCode.Add(device.DMInverse.Command);    // J
                AllCode.Add(device.GS1_QR_FNC1.Command);    // K
                AllCode.Add(device.GS1_DM_FNC1.Command);    // L
                AllCode.Add(device.GS1_AZ_FNC1.Command);    // M
                AllCode.Add(device.Mailmark.Command);    // N
                AllCode.Add(device.US_Postnet.Command);    // O
                AllCode.Add(device.US_Planet.Command);    // P
                AllCode.Add(device.UK_Postal.Command);    // Q
                AllCode.Add(device.USPS_4CB.Command);    // R
                AllCode.Add(device.Japan_Postal.Command);    // S
                AllCode.Add(device.Australia_Post.Command);    // T
                AllCode.Add(device.KIX_CODE.Command);    // U
                AllCode.Add(device.AIMID.Command);    // V
                AllCode.Add(device.OneDimensionalInverse.Command);    // W
                AllCode.Add(device.GS1Output.Command);    // X
                AllCode.Add(device.CodeID.Command);    // Y
                AllCode.Add(device.MSICheckDegit.Command);    // Z
                AllCode.Add(device.Codabar_check.Command);    // a
                AllCode.Add(device.Codabar_output_check.Command);    // b
                AllCode.Add(device.UPCEToUPCA.Command);    // c
                AllCode.Add(device.UPCE1ToUPCA.Command);    // d
                AllCode.Add(device.UPCAsyschar.Command);    // e
                AllCode.Add(device.UPCE1syschar.Command);    // f
                AllCode.Add(device.UPCEsyschar.Command);    // g

                // The packing is the same as in the full-configuration loop, so a change to either
                // record format has to be made in both loops to keep the two outputs alike.
                foreach (SettingItemBase item in device.AllSettingItems)
                {
                    if (item is NumberSettingItem ns)
                    {
                        if (AllCode.Contains(ns.Command))
                        {
                            byte[] record = new byte[]
    {
    Convert.ToByte(ns.Command.Substring(0, 2), 16),
    Convert.ToByte(ns.Command.Substring(2, 2), 16),
    0x01,
    Convert.ToByte(ns.Value)
    };
                            bytes.AddRange(record);
                        }
                        else if (_28Add.Contains(ns.Command))
                        {
                            string recordText = ns.Command + ns.Value.ToString() + ";";

                            byte[] msg = Encoding.ASCII.GetBytes(recordText);

                            code28Bytes.AddRange(msg);
                        }
                    }
                    else if (item is ComboBoxSettingItem cs)
                    {
                        if (AllCode.Contains(cs.Command))
                        {
                            byte[] record = new byte[]
                            {
                            Convert.ToByte(cs.Command.Substring(0, 2), 16),
Convert.ToByte(cs.Command.Substring(2, 2), 16),
0x01,
Convert.ToByte(cs.Value)
                            };
                            bytes.AddRange(record);
                        }
                        else if (_28Add.Contains(cs.Command))
                        {
                            string recordText = cs.Command + cs.Value.ToString() + ";";

                            byte[] msg = Encoding.ASCII.GetBytes(recordText);

                            code28Bytes.AddRange(msg);
                        }
                    }
                }
                // The arguments match the full-configuration branch, so both branches produce
                // identical frames for the same setting items.
                byte[] newBytes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x04, bytes.ToArray());//引用构造方法
                byte[] code28NewByte = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x20, 0x00, 0x06, code28Bytes.ToArray());
                string binaryHex = BitConverter.ToString(newBytes).Replace("-", " ");
                string textHex = BitConverter.ToString(code28NewByte).Replace("-", " ");
                Console.WriteLine("allcode:" + binaryHex);
                allMsg.Append(binaryHex);
                allMsg.Append(textHex);
                bytes.Clear();
                code28Bytes.Clear();
            }
            // The final Replace turns any dashes still left in the gathered text into spaces, so
            // GetQrCode gets only spaces between hex pairs.
            return GetQrCode(allMsg.ToString().Replace("-", " "));
        }



        /// <summary>
        /// Parses a command of the form "0x.." as a hexadecimal byte and returns 0 for anything
        /// else; Convert.ToByte with base 16 accepts the 0x prefix. The check is case-sensitive, so
        /// "0X1F" returns 0 while "0x1F" returns 0x1F. A value above 0xFF such as "0x1FF" throws
        /// OverflowException, and a null command throws on StartsWith.
        /// </summary>
        private byte CommandHandle(string command)
        {
            if (command.StartsWith(@"0x"))
            {
                return Convert.ToByte(command, 16);
            }
            return 0;
        }
        /// <summary>
        /// Converts text to bytes one character per byte, except that a slash followed by a
        /// control-character name from escapeMap becomes that single byte. Names match in any
        /// letter case, so "/cr" and "/CR" both give 0x0D; for example "A/CRB" becomes 41 0D 42.
        /// </summary>
        private byte[] StringToByteArray(string str)
        {
            // 转义序列与字节的映射表
            var escapeMap = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
    {
        { @"/NUL", 0x00 },
        { @"/SOH", 0x01 },
        { @"/STX", 0x02 },
        { @"/ETX", 0x03 },
        { @"/EOT", 0x04 },
        { @"/ENQ", 0x05 },
        { @"/ACK", 0x06 },
        { @"/BEL", 0x07 },
        { @"/BS",  0x08 },
        { @"/HT",  0x09 },
        { @"/LF",  0x0A },
        { @"/VT",  0x0B },
        { @"/FF",  0x0C },
        { @"/CR",  0x0D },
        { @"/SO",  0x0E },
        { @"/SI",  0x0F },
        { @"/DLE", 0x10 },
        { @"/DC1", 0x11 },
        { @"/DC2", 0x12 },
        { @"/DC3", 0x13 },
        { @"/DC4", 0x14 },
        { @"/NAK", 0x15 },
        { @"/SYN", 0x16 },
        { @"/ETB", 0x17 },
        { @"/CAN", 0x18 },
        { @"/EM",  0x19 },
        { @"/SUB", 0x1A },
        { @"/ESC", 0x1B },
        { @"/FS",  0x1C },
        { @"/GS",  0x1D },
        { @"/RS",  0x1E },
        { @"/US",  0x1F },
        { @"/SP",  0x20 },
        { @"/DEL", 0x7F }
    };
            List<byte> bytes = new List<byte>();


            // 检查每个字符，并查找对应的转义序列
            int i = 0;
            // i only moves forward, by 4, 3 or 1, so the loop ends after at most str.Length
            // passes; a null str throws on Length.
            while (i < str.Length)
            {
                // A slash needs at least one character after it to start an escape. A slash as the
                // last character falls to the plain branch and is written as 0x2F.
                if (str[i] == '/' && i + 1 < str.Length)
                {
                    // 检查前4个字符（例如：/STX）
                    bool matched = false;
                    // Four-character names are tried before three-character ones, which is why
                    // "/SOH" gives 0x01 rather than "/SO" 0x0E followed by 'H'. The condition i +
                    // 3 < str.Length means characters i to i+3 exist. When those four form no
                    // name, the first three are still tried, so "/SPX" yields 0x20 then 'X'.
                    if (i + 3 < str.Length)
                    {
                        string potentialEscape4 = str.Substring(i, 4);
                        if (escapeMap.TryGetValue(potentialEscape4, out byte value))
                        {
                            bytes.Add(value);
                            i += 4; // 跳过这4个字符
                            matched = true;
                        }
                    }

                    // 检查前3个字符（例如：/SP）
                    if (!matched && i + 2 < str.Length)
                    {
                        // Three-character names such as "/LF" still match at the very end of the
                        // string, where the four-character check was skipped.
                        string potentialEscape3 = str.Substring(i, 3);
                        if (escapeMap.TryGetValue(potentialEscape3, out byte value))
                        {
                            bytes.Add(value);
                            i += 3; // 跳过这3个字符
                            matched = true;
                        }
                    }

                    // 如果没有匹配到，则当作普通字符'/'处理
                    if (!matched)
                    {
                        // An unmatched slash is written as 0x2F and scanning resumes at the next
                        // character, so "/XY" gives 2F 58 59.
                        bytes.Add((byte)str[i]);
                        i++;
                    }
                }
                else
                {
                    // 否则当作普通字符处理
                    bytes.Add((byte)str[i]);
                    i++;
                }
            }

            // 返回转换后的字节数组
            return bytes.ToArray();
        }

        /// <summary>
        /// Builds the data for full configuration. The page values are pushed into the
        /// DeviceConfiguration first, because BuildDataForWriteCommand is called on that same
        /// object next.
        /// </summary>
        private byte[] GetAllSettingCode(DeviceConfiguration device)
        {
            // 页面上的修改: 配置标签项的当前值先放入设备配置
            device.SetSettingValues(DeviceAllSettingItems);
            byte[] all = device.BuildDataForWriteCommand();
            // The write data becomes the first frame, and the list starts from it so that a second
            // frame can be appended directly after.
            List<byte> bytes = new List<byte>(MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x12, 0x00, 0x00, all));
            // GetCodeSettings is called before CodePsSetting is read, so the count check below
            // sees CodePsSetting as it stands after that call.
            GetCodeSettings();
            // The second frame is added only when CodePsSetting has bytes; with none, the result
            // is just the write-data frame.
            if (CodePsSetting.Count > 0)
            {
                bytes.AddRange(MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x0E, 0x00, 0x00, CodePsSetting.ToArray()));
            }


            // Frames are joined with no separator, and GetAllQr turns the whole array into one hex
            // string.
            return bytes.ToArray();

        }

        /// <summary>
        /// Builds one barcode type's prefix/suffix block: a type byte, a flag byte, then, for each
        /// part the flag selects, a one-byte length followed by that part's bytes, prefix before
        /// suffix. Flag 0x03 writes both parts, 0x01 only the prefix and 0x02 only the suffix; any
        /// other flag gives just the two header bytes. For type 0x05, flag 0x01 and plain prefix
        /// "AB" the block is 05 01 02 41 42, and an empty or null part is written as length 0 with
        /// no data.
        /// </summary>
        private byte[] GenerateBarcodePrefixSuffixBlock(byte barcodeType, byte prefixSuffixFlag, string prefixValue, bool prefixIsHex, string suffixValue, bool suffixIsHex)
        {
            List<byte> block = new List<byte>();

            // 条码类型标识 (1 Byte)
            block.Add(barcodeType);

            // 单个条码类型的前后缀数据子集的标识 (1 Byte）
            block.Add(prefixSuffixFlag);

            // 根据前后缀数据子集的标识，添加长度和数据
            if (prefixSuffixFlag == 0x03) // 添加前后缀
            {
                byte[] prefixBytes = GetBytesFromValue(prefixValue, prefixIsHex);
                // The length is counted after conversion, so plain "/CR" counts as 1 and hex
                // "0D0A" as 2. It is stored as one byte.
                byte prefixLength = (byte)prefixBytes.Length;
                block.Add(prefixLength);
                block.AddRange(prefixBytes);

                // The suffix is converted on its own with its own hex flag, so a hex prefix can be
                // paired with a plain-text suffix.
                byte[] suffixBytes = GetBytesFromValue(suffixValue, suffixIsHex);
                byte suffixLength = (byte)suffixBytes.Length;
                block.Add(suffixLength);
                block.AddRange(suffixBytes);
            }
            else if (prefixSuffixFlag == 0x01) // 只添加前缀
            {
                byte[] prefixBytes = GetBytesFromValue(prefixValue, prefixIsHex);
                byte prefixLength = (byte)prefixBytes.Length;
                block.Add(prefixLength);
                block.AddRange(prefixBytes);
            }
            else if (prefixSuffixFlag == 0x02) // 只添加后缀
            {
                // With flag 0x02 the prefix arguments are not used at all.
                byte[] suffixBytes = GetBytesFromValue(suffixValue, suffixIsHex);
                byte suffixLength = (byte)suffixBytes.Length;
                block.Add(suffixLength);
                block.AddRange(suffixBytes);
            }

            return block.ToArray();
        }

        /// <summary>
        /// Returns an empty array for null or empty input, which GenerateBarcodePrefixSuffixBlock
        /// writes as a zero length byte. Hex mode reads consecutive digit pairs, and an odd
        /// trailing digit is dropped because Length / 2 rounds down, so "ABC" gives only AB.
        /// Non-hex digits make Convert.ToByte throw FormatException. Any other text goes through
        /// StringToByteArray and its slash escapes.
        /// </summary>
        private byte[] GetBytesFromValue(string value, bool isHexFormat)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new byte[0];
            }
            if (isHexFormat)
            {
                // Index i reads characters 2i and 2i+1; for "0D0A", i = 0 reads "0D" and i = 1
                // reads "0A".
                return Enumerable.Range(0, value.Length / 2)
                    .Select(i => Convert.ToByte(value.Substring(i * 2, 2), 16))
                    .ToArray();
            }
            else
            {
                return StringToByteArray(value);
            }
        }
    }
}
