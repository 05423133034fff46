/*
 * Reads a connected scanner's full configuration and copies every value it can decode into
 * device.DeviceSetting, giving each item's Value and OldValue the same number. A handler appends
 * incoming bytes to one shared list and signals one AutoResetEvent, and a local ProcessMessage
 * sends a request and waits on both, so requests run one after another. The device-info reply sets
 * Arg and a model-tagged Version, and UVC and BOOT links stop there. Other links go on to the TLV
 * settings block, per-symbology switches, sensor values, output format, HID, OCR, masking and
 * per-symbology trimming. The handler is removed in finally on every exit.
 */
using System;
using System.Buffers;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DraraDor.Models.Comm;
using DraraDor.Models.Setting;
using DraraDor.Utils;
using DraraDor.Utils.Builder;
using DraraDor.Utils.Helpers;

namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// Returns true from the UVC or BOOT early exits, or after every later read has run without
        /// throwing. It returns false when the device-info read never succeeds, when
        /// LoadFromDeviceResponse rejects the settings block, or when any exception reaches the
        /// outer catch. cmdTimeOut is passed unchanged to each wait, so one call can last many
        /// multiples of it plus the final one-second pause. Settings assigned before a failure keep
        /// their new values, since nothing here resets them.
        /// </summary>
        public static bool GetDeviceAllSettingValue(this Device device, String operation, int cmdTimeOut = 200)
        {
            // Stays false until the success path at the end assigns it, so the empty catch turns
            // any exception into a false return.
            bool result = false;
            // The one receive buffer in this method. The event handler, every ProcessMessage wait
            // and the direct reads after the all-settings request all use it, and the handler
            // writes to nothing else.
            List<byte> recBuff = new List<byte>();
            //使用异或校验
            //校验位=命令头、包头（USB时忽略）、长度和数据部分的异或结果。
            var autoResetWait = new AutoResetEvent(false);
            // Scans from the start for the first index holding targetByte and returns -1 when
            // there is none. Callers add fixed offsets to the result, so when a reply has no 0x02
            // every offset is counted from -1 instead of from a real position.
            int FindFirstByte(byte[] byteArray, byte targetByte)
            {
                for (int i = 0; i < byteArray.Length; i++)
                {
                    if (byteArray[i] == targetByte)
                    {
                        return i;
                    }
                }
                return -1;
            }
            //从设备成功后读取内容流程
            void receivedDataHandleDelegate(object sender, byte[] receivedBytes)
            {
                // Appends under a lock on recBuff itself, so code that wants a consistent view of
                // the list must lock the same object. The event is set only after the bytes are
                // in, so a woken waiter already sees them. An AutoResetEvent set several times
                // before anyone waits still releases only one waiter, so several chunks collapse
                // into one signal.
                lock (recBuff) recBuff.AddRange(receivedBytes);
                autoResetWait.Set();
            }
            try
            {
                // Called before the handler is attached below, so whatever it clears can never
                // have been copied into recBuff.
                device.Comm.ClearBuffer();
                // 清空 recBuff 后发送, 在 cmdTimeOut 内等待一帧完整应答; 超时返回 false, reply 为 null
                bool ProcessMessage(byte[] cmd, out byte[] reply)
                {
                    // Every request in this method goes through this call with the same recBuff,
                    // event, timeout and CompleteFrame. No two requests can therefore be
                    // outstanding at once, and the boolean result only says whether a reply came
                    // back.
                    reply = SendWait(device.Comm, cmd, recBuff, autoResetWait, cmdTimeOut, CompleteFrame);
                    return reply != null;
                }
                
                // Attached inside the try so the finally block can always detach it. From here on,
                // every byte the link reports lands in recBuff.
                device.Comm.ReceivedData += receivedDataHandleDelegate;

                // Retry counter for the device-info request. It is tested before each send and
                // decremented after it, so sends happen at 25, 24 and so on down to 0, which is
                // twenty-six attempts before the -1 test gives up.
                int getDeviceInfoIndex = 25;
                // This array is replaced by the first call's out parameter. It holds the reply
                // after a success, and it is null after a timed-out attempt until a later attempt
                // succeeds.
                byte[] getDeviceInfo = new byte[100];
                while (true)
                {
                    // A return from inside the try still runs the finally, so the handler is
                    // detached even when no device-info reply ever arrives. result is still false
                    // at this point.
                    if (getDeviceInfoIndex < 0) return false;

                    var state = false;
                    if (getDeviceInfoIndex == 25)
                    {
                        state = ProcessMessage(ConstInfo.GetDeviceMes, out getDeviceInfo);
                        getDeviceInfoIndex--;
                    }
                    else
                    {
                        state = ProcessMessage(ConstInfo.GetDeviceMes, out getDeviceInfo);
                        getDeviceInfoIndex--;
                    }

                    // The loop ends on the first attempt that yields a non-null reply. A timed-out
                    // attempt is followed at once by the next send, with no pause of its own.
                    if (state)
                    {
                        break;
                    }
                }
                Console.WriteLine("bitconver:" + BitConverter.ToString(getDeviceInfo));
                // Drops the first nine bytes and the last two, then passes the rest to
                // ParseTlvData as a dash-separated hex string such as 0A-1B. For a 30-byte reply
                // that is bytes 9 through 27. A reply of eleven bytes or fewer gives a zero or
                // negative Take count, which LINQ treats as an empty sequence.
                var tlvDatas = ParseTlvData(BitConverter.ToString(getDeviceInfo.Skip(9).Take(getDeviceInfo.Length - 9 - 2).ToArray()));
                // Tag 0x23 becomes device.Arg only when its parsed value is a string. A missing
                // tag or a value of any other type leaves Arg as it was. Arg is the value the
                // firmware-threshold checks on the text-command list compare against.
                if (tlvDatas.TryGetValue(0x23, out var arg))
                {
                    // A type test comes before the cast, so a tag 0x23 value of another type is
                    // skipped rather than throwing.
                    if (arg is string)
                    {
                        device.Arg = (string)arg;
                    }
                }
                // Every regex match is appended here with no separator, so the APP checks below
                // see one continuous string. The pattern accepts either FM followed by letters,
                // digits, hyphens and dots, or V followed by dotted digits and at least one
                // letter. The whole reply is decoded as UTF-8 first, and bytes that fit neither
                // form just split one match from the next.
                var combinedString = "";
                // 定义正则表达式
                var pattern = @"(FM[0-9A-Za-z-.]+|V[0-9]+(\.[0-9]+)*[A-Za-z]+)";

                // 使用 Matches 方法找到所有匹配的结果
                var matches = Regex.Matches(Encoding.UTF8.GetString(getDeviceInfo), pattern);

                // Stays empty when the combined string has no APP. An empty Version later counts
                // as not starting with FM, so such a device takes the single-code settings branch.
                var versionString = "";
                foreach (Match m in matches)
                {
                    combinedString += m.Value;
                    Console.WriteLine("匹配到的字符串: " + m.Value);
                }

                if (combinedString.Contains("APP"))
                {

                    // Only the text after the first APP is kept, with a model tag chosen by
                    // searching the whole combined string. For example, "FMX-100G-APPV2.20" has
                    // APP at index 9, the tail is "V2.20", and the 100G test produces "SX10V2.20".
                    var index = combinedString.IndexOf("APP");
                    //判定大机
                    if (combinedString.Contains("100G"))
                    {
                        // The tests run in order and the first hit wins, so a string holding both
                        // 100G and 030G is tagged SX10. The sensor section later looks for these
                        // tags with Contains("SX10") and Contains("SD13V").
                        versionString = "SX10" + combinedString.Substring(index + "APP".Length);
                    }
                    else if (combinedString.Contains("030G"))
                    {
                        versionString = "SX13" + combinedString.Substring(index + "APP".Length);
                    }
                    else if (combinedString.Contains("030R"))
                    {
                        // The 030R tag ends in V and is joined straight to the tail. A tail that
                        // begins with V, as in the example above, therefore yields two V
                        // characters in a row.
                        versionString = "SD13V" + combinedString.Substring(index + "APP".Length); ;
                    }
                    else if (combinedString.Contains("FM8413U20-100-01-APP"))
                    {
                        // This branch needs the complete module string ending in APP, and it is
                        // tried only after the three shorter markers have all failed.
                        versionString = "H100" + combinedString.Substring(index + "APP".Length);
                    }
                    else 
                    {
                        // With no known marker, the whole combined string is kept, including its
                        // APP part. If the first match began with FM, Version then starts with FM,
                        // and the later IndexOf("FM") == 0 test sends the device down the
                        // multi-code branch.
                        versionString = combinedString;
                    }
                }

                // UVC and BOOT links report success straight after the info read. Arg may have
                // been set, but Version is never assigned and no settings are requested. The
                // return passes through finally and skips the one-second pause at the end.
                if (device.CommunicateType == "UVC")
                {
                    result = true;
                    return result;
                }
                else if (device.CommunicateType == "BOOT")
                {
                    result = true;
                    return result;
                }

                // Assigned only for other link types. Every later version test reads this value
                // rather than Arg: the 2.19 parser choice, the FM branch test and the sensor model
                // tags.
                device.Version = versionString;
                //读取设备配置
                ProcessMessage(ConstInfo.GetAllSetting, out _);
                // The settings request has already been sent once above, and this loop sends it at
                // least once more and up to five times. It stops as soon as recBuff holds any
                // bytes after a send, so there are between two and six sends in all, and whatever
                // bytes have gathered are then parsed.
                var retryCount = 5;
                do
                {
                    ProcessMessage(ConstInfo.GetAllSetting, out _);
                    retryCount--;
                }
                while (retryCount > 0 && recBuff.Count == 0);

                // Dumps the raw response for debugging, and the same byte snapshot then goes to
                // LoadFromDeviceResponse.
                TlvDebugHelper.AnalyzeResponseData(recBuff.ToArray());
                // A rejected response ends the method with false. Version is already set at that
                // point, but no individual setting item has been touched.
                if (device.DeviceConfiguration.LoadFromDeviceResponse(recBuff.ToArray()))
                {
                    Console.WriteLine("配置加载成功");
                }
                else
                {
                    return false;
                }

                // Snapshot of recBuff taken after the configuration has loaded. The TLV walk below
                // reads this array rather than the live list, so bytes that arrive later cannot
                // shift its offsets.
                var mesArray = recBuff.ToArray();
                // Items whose values are read back through text commands rather than fixed byte
                // offsets. The list is used only in the single-code branch further down, where
                // each item's Command is sent in this order and matched by text.
                var settingItemBases = new List<SettingItemBase>();
                // Minimum and maximum length items are added as a pair for each symbology, minimum
                // first.
                settingItemBases.Add(device.DeviceSetting.CODE39MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE39MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODABARMinLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODABARMaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.D25MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.D25MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.I25MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.I25MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE93MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE93MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE11MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE11MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.MSIMinLenSetting);
                settingItemBases.Add(device.DeviceSetting.MSIMaxLenSetting);
                // SafeLevel through UPCCOM sit between the length pairs. Their position only sets
                // the order of commands in the request, because replies are matched by Command
                // text and not by position.
                settingItemBases.Add(device.DeviceSetting.SafeLevel);
                settingItemBases.Add(device.DeviceSetting.RedundanceLevel);
                settingItemBases.Add(device.DeviceSetting.CharacterGapSize);
                settingItemBases.Add(device.DeviceSetting.BarcodeBlankLevel);
                settingItemBases.Add(device.DeviceSetting.CODE39SafeLevel);
                settingItemBases.Add(device.DeviceSetting.CODE128SafeLevel);
                settingItemBases.Add(device.DeviceSetting.I25SafeLevel);
                settingItemBases.Add(device.DeviceSetting.GS1_DATABAR_Limited_Safe_Level);
                settingItemBases.Add(device.DeviceSetting.CC_AB);
                settingItemBases.Add(device.DeviceSetting.CC_C);
                settingItemBases.Add(device.DeviceSetting.TLC_39);
                settingItemBases.Add(device.DeviceSetting.UCC_EANCode128);
                settingItemBases.Add(device.DeviceSetting.UPCCOM);
                // A second group of length limits follows the level items. Since replies are
                // matched on the first six characters of each entry, adding an item anywhere in
                // this list is enough for it to be requested and read back.
                settingItemBases.Add(device.DeviceSetting.M25MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.M25MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE128MinLenSetting);
                settingItemBases.Add(device.DeviceSetting.CODE128MaxLenSetting);
                settingItemBases.Add(device.DeviceSetting.ISSN);
                settingItemBases.Add(device.DeviceSetting.ISBN1);
                settingItemBases.Add(device.DeviceSetting.Code39Safty);
                settingItemBases.Add(device.DeviceSetting.EAN82bits);
                settingItemBases.Add(device.DeviceSetting.EAN85bits);
                settingItemBases.Add(device.DeviceSetting.EAN132bits);
                settingItemBases.Add(device.DeviceSetting.EAN135bits);
                settingItemBases.Add(device.DeviceSetting.UPCA2bits);
                settingItemBases.Add(device.DeviceSetting.UPCA5bits);
                settingItemBases.Add(device.DeviceSetting.UPCE2bits);
                settingItemBases.Add(device.DeviceSetting.UPCE5bits);
                settingItemBases.Add(device.DeviceSetting.UPCEANJANsup1);
                // QYDecode and the four Mid items end the part of the list that is always built.
                // Everything after this is appended only when a firmware check passes.
                settingItemBases.Add(device.DeviceSetting.QYDecode);
                settingItemBases.Add(device.DeviceSetting.MidRight);
                settingItemBases.Add(device.DeviceSetting.MidTop);
                settingItemBases.Add(device.DeviceSetting.MidLeft);
                settingItemBases.Add(device.DeviceSetting.MidBot);

                // Each threshold is checked on its own against device.Arg from the info reply, not
                // against Version. A device that passed a later threshold but not an earlier one
                // would therefore get only the later group.
                if (FirmwareVersionChecker.IsFirmwareNewer(device.Arg, "0.87"))
                {
                    settingItemBases.Add(device.DeviceSetting.QRCECI);
                    settingItemBases.Add(device.DeviceSetting.DMCECI);
                    settingItemBases.Add(device.DeviceSetting.AZCECI);
                    settingItemBases.Add(device.DeviceSetting.GMCECI);
                    settingItemBases.Add(device.DeviceSetting.HXCECI);
                    settingItemBases.Add(device.DeviceSetting.MAXECI);
                    settingItemBases.Add(device.DeviceSetting.PDFECI);
                }

                // The reverse and conversion items join the request only when the 0.90 check
                // passes. Below that, their commands are never sent, so these items keep their
                // previous values.
                if (FirmwareVersionChecker.IsFirmwareNewer(device.Arg, "0.90"))
                {
                    settingItemBases.Add(device.DeviceSetting.MicroPDF417Reverse);
                    settingItemBases.Add(device.DeviceSetting.MicroQRReverse);
                    settingItemBases.Add(device.DeviceSetting.PDF417Reverse);
                    settingItemBases.Add(device.DeviceSetting.QrReverse);
                    settingItemBases.Add(device.DeviceSetting.EANATOEAN13);
                    settingItemBases.Add(device.DeviceSetting.Febraban);
                }

                // Code93Blank is requested only when the 0.94 check passes.
                if (FirmwareVersionChecker.IsFirmwareNewer(device.Arg, "0.94"))
                {
                    settingItemBases.Add(device.DeviceSetting.CODE93Blank);
                }

                // The DC items are the last gated group. Because the list is sent in order, their
                // commands come last in the request.
                if (FirmwareVersionChecker.IsFirmwareNewer(device.Arg, "1.06"))
                {
                    settingItemBases.Add(device.DeviceSetting.DC);
                    settingItemBases.Add(device.DeviceSetting.DCReverse);
                    settingItemBases.Add(device.DeviceSetting.DCMirror);
                }
                // A response of 20 bytes or fewer is not walked at all, so the TLV-coded settings
                // keep their previous values even though LoadFromDeviceResponse has accepted it.
                if (mesArray.Length > 20)
                {
                    {
                        // One try covers the whole walk. The first item that throws, for example
                        // by indexing past a short settingValue, stops every item after it, while
                        // items already applied keep their values.
                        try
                        {
                            // The TLV area starts nine bytes past the first 0x02. For a 60-byte
                            // array with 0x02 at index 0, the start is 9 and the length is 60 - 2
                            // - 9 = 49, which covers bytes 9 through 57 and leaves out the last
                            // two.
                            var syncWordsLengh = FindFirstByte(mesArray, 0x02) + 9;
                            var tlvLength = mesArray.Length - 2 - syncWordsLengh; //剔除头部同步字和校验要减去2 
                            var tlvData = mesArray.Skip(syncWordsLengh).Take(tlvLength).ToArray();
                            // ParseTlvDatas yields entries with a settingName, a settingLength and
                            // the settingValue bytes. The names are compared against two-character
                            // labels such as "0B" and "3A", and any name not listed falls to
                            // default and is ignored.
                            var settingListInfo = ParseTlvDatas(tlvData);
                            // Entries are applied in the order ParseTlvDatas returns them. A name
                            // that appears twice is applied twice, and the later entry wins.
                            foreach (var item in settingListInfo)
                            {
                                Console.WriteLine(string.Format("settingName:{0},settingLen:{1},settingValue:{2}", item.settingName, item.settingLength, BitConverter.ToString(item.settingValue)));
                                var settingName = item.settingName;
                                #region switch
                                // Every case writes one value to both Value and OldValue, so an
                                // item just read from the device starts out equal to its stored
                                // copy.
                                switch (settingName)
                                {
                                    case "11":
                                        {
                                            // Three bytes in a row give the baud-rate, stop-bits
                                            // and parity items, in that order, so this entry must
                                            // carry at least three bytes.
                                            device.DeviceSetting.SerialPortBaudRateSetting.Value = device.DeviceSetting.SerialPortBaudRateSetting.OldValue = item.settingValue[0];
                                            device.DeviceSetting.SerialPortStopBitsSetting.Value = device.DeviceSetting.SerialPortStopBitsSetting.OldValue = item.settingValue[1];
                                            device.DeviceSetting.SerialPortParitySetting.Value = device.DeviceSetting.SerialPortParitySetting.OldValue = item.settingValue[2];
                                        }
                                        break;
                                    case "21":
                                        {
                                            // Each of the first two bytes packs two flags, one in
                                            // the low nibble and one in the high nibble. A byte 0
                                            // of 0x10, for example, gives LengthOutputData0 = 0
                                            // and LengthOutputData2 = 1. Byte 1 drives
                                            // LengthOutputData1 and LengthOutputData3 the same
                                            // way. A byte other than 0, 1, 0x10 or 0x11 leaves its
                                            // two items unchanged.
                                            if (item.settingValue[0] == 0)
                                            {
                                                device.DeviceSetting.LengthOutputData0.Value = device.DeviceSetting.LengthOutputData0.OldValue = 0;
                                                device.DeviceSetting.LengthOutputData2.Value = device.DeviceSetting.LengthOutputData2.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 1)
                                            {
                                                device.DeviceSetting.LengthOutputData0.Value = device.DeviceSetting.LengthOutputData0.OldValue = 1;
                                                device.DeviceSetting.LengthOutputData2.Value = device.DeviceSetting.LengthOutputData2.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 0x10)
                                            {
                                                device.DeviceSetting.LengthOutputData0.Value = device.DeviceSetting.LengthOutputData0.OldValue = 0;
                                                device.DeviceSetting.LengthOutputData2.Value = device.DeviceSetting.LengthOutputData2.OldValue = 1;
                                            }
                                            else if (item.settingValue[0] == 0x11)
                                            {
                                                device.DeviceSetting.LengthOutputData0.Value = device.DeviceSetting.LengthOutputData0.OldValue = 1;
                                                device.DeviceSetting.LengthOutputData2.Value = device.DeviceSetting.LengthOutputData2.OldValue = 1;
                                            }

                                            if (item.settingValue[1] == 0)
                                            {
                                                device.DeviceSetting.LengthOutputData1.Value = device.DeviceSetting.LengthOutputData1.OldValue = 0;
                                                device.DeviceSetting.LengthOutputData3.Value = device.DeviceSetting.LengthOutputData3.OldValue = 0;
                                            }
                                            else if (item.settingValue[1] == 1)
                                            {
                                                device.DeviceSetting.LengthOutputData1.Value = device.DeviceSetting.LengthOutputData1.OldValue = 1;
                                                device.DeviceSetting.LengthOutputData3.Value = device.DeviceSetting.LengthOutputData3.OldValue = 0;
                                            }
                                            else if (item.settingValue[1] == 0x10)
                                            {
                                                device.DeviceSetting.LengthOutputData1.Value = device.DeviceSetting.LengthOutputData1.OldValue = 0;
                                                device.DeviceSetting.LengthOutputData3.Value = device.DeviceSetting.LengthOutputData3.OldValue = 1;
                                            }
                                            else if (item.settingValue[1] == 0x11)
                                            {
                                                device.DeviceSetting.LengthOutputData1.Value = device.DeviceSetting.LengthOutputData1.OldValue = 1;
                                                device.DeviceSetting.LengthOutputData3.Value = device.DeviceSetting.LengthOutputData3.OldValue = 1;
                                            }
                                        }
                                        break;
                                    case "22":
                                        // Single-byte settings. Only settingValue[0] is read, and
                                        // the raw byte from 0 to 255 goes into the item with no
                                        // range check here.
                                        device.DeviceSetting.ContinuousInterval.Value = device.DeviceSetting.ContinuousInterval.OldValue = item.settingValue[0];
                                        break;
                                    case "25":
                                        device.DeviceSetting.Sensitive.Value = device.DeviceSetting.Sensitive.OldValue = item.settingValue[0];
                                        break;
                                    case "27":
                                        device.DeviceSetting.FocLight.Value = device.DeviceSetting.FocLight.OldValue = item.settingValue[0];
                                        break;
                                    case "28":
                                        device.DeviceSetting.AutoBrightPloyCfg.Value = device.DeviceSetting.AutoBrightPloyCfg.OldValue = item.settingValue[0];
                                        break;
                                    case "29":
                                        {
                                            // How many items are filled depends on the value's
                                            // length. One byte sets PowMode, two bytes add
                                            // SleepTime, and three or more add DecodeMode, with
                                            // any bytes after the third ignored.
                                            if (item.settingValue.Length == 1)
                                            {
                                                device.DeviceSetting.PowMode.Value = device.DeviceSetting.PowMode.OldValue = item.settingValue[0];
                                            }
                                            else if (item.settingValue.Length == 2)
                                            {
                                                device.DeviceSetting.PowMode.Value = device.DeviceSetting.PowMode.OldValue = item.settingValue[0];
                                                device.DeviceSetting.SleepTime.Value = device.DeviceSetting.SleepTime.OldValue = item.settingValue[1];
                                            }
                                            else
                                            {
                                                device.DeviceSetting.PowMode.Value = device.DeviceSetting.PowMode.OldValue = item.settingValue[0];
                                                device.DeviceSetting.SleepTime.Value = device.DeviceSetting.SleepTime.OldValue = item.settingValue[1];
                                                device.DeviceSetting.DecodeMode.Value = device.DeviceSetting.DecodeMode.OldValue = item.settingValue[2];
                                            }
                                        }
                                        break;
                                    // Cases are matched by name, so their order in the switch
                                    // makes no difference; 04 listed after 06 behaves the same as
                                    // any other order.
                                    case "01":
                                        device.DeviceSetting.CodeSwitch.Value = device.DeviceSetting.CodeSwitch.OldValue = item.settingValue[0];
                                        break;
                                    case "02":
                                        device.DeviceSetting.OutputChannel.Value = device.DeviceSetting.OutputChannel.OldValue = item.settingValue[0];
                                        break;
                                    case "03":
                                        device.DeviceSetting.BackLight.Value = device.DeviceSetting.BackLight.OldValue = item.settingValue[0];
                                        break;
                                    case "06":
                                        device.DeviceSetting.ModeSet.Value = device.DeviceSetting.ModeSet.OldValue = item.settingValue[0];
                                        break;
                                    case "04":
                                        device.DeviceSetting.BeepVolume.Value = device.DeviceSetting.BeepVolume.OldValue = item.settingValue[0];
                                        break;
                                    case "05":
                                        {
                                            // Byte 0 is a three-bit mask: bit 0 is StartVoice, bit
                                            // 1 is QrIdentifyVoice and bit 2 is QrSettingVoice. A
                                            // value of 5 (binary 101) turns StartVoice and
                                            // QrSettingVoice on and QrIdentifyVoice off. Values
                                            // above 7 leave all three unchanged.
                                            if (item.settingValue[0] == 0)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 0;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 0;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 1)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 1;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 0;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 2)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 0;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 1;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 3)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 1;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 1;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 0;
                                            }
                                            else if (item.settingValue[0] == 4)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 0;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 0;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 1;
                                            }
                                            else if (item.settingValue[0] == 5)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 1;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 0;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 1;
                                            }
                                            else if (item.settingValue[0] == 6)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 0;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 1;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 1;
                                            }
                                            else if (item.settingValue[0] == 7)
                                            {
                                                device.DeviceSetting.StartVoice.Value = device.DeviceSetting.StartVoice.OldValue = 1;
                                                device.DeviceSetting.QrIdentifyVoice.Value = device.DeviceSetting.QrIdentifyVoice.OldValue = 1;
                                                device.DeviceSetting.QrSettingVoice.Value = device.DeviceSetting.QrSettingVoice.OldValue = 1;
                                            }
                                        }
                                        break;
                                    case "07":
                                        device.DeviceSetting.InverseColorRecognition.Value = device.DeviceSetting.InverseColorRecognition.OldValue = item.settingValue[0];
                                        break;
                                    case "08":
                                        device.DeviceSetting.TimeOutSet.Value = device.DeviceSetting.TimeOutSet.OldValue = item.settingValue[0];
                                        // TimeOutSetData1 is read only when settingLength is
                                        // exactly 2. The test uses the declared length rather than
                                        // the array length, and any other length leaves
                                        // TimeOutSetData1 unchanged.
                                        if (item.settingLength == 2)
                                        {
                                            device.DeviceSetting.TimeOutSetData1.Value = device.DeviceSetting.TimeOutSetData1.OldValue = item.settingValue[1];
                                        }
                                        break;
                                    case "09":
                                        device.DeviceSetting.LEDBlinkTimer.Value = device.DeviceSetting.LEDBlinkTimer.OldValue = item.settingValue[0];
                                        break;
                                    case "3A":
                                        device.DeviceSetting.GSOutput.Value = device.DeviceSetting.GSOutput.OldValue = item.settingValue[0];
                                        break;
                                    case "3B":
                                        device.DeviceSetting.UartGSOutput.Value = device.DeviceSetting.UartGSOutput.OldValue = item.settingValue[0];
                                        break;
                                    case "37":
                                        device.DeviceSetting.KeyboardCharConvert.Value = device.DeviceSetting.KeyboardCharConvert.OldValue = item.settingValue[0];
                                        break;
                                    case "39":
                                        device.DeviceSetting.KeyboardControlChar.Value = device.DeviceSetting.KeyboardControlChar.OldValue = item.settingValue[0];
                                        break;
                                    case "0A":
                                        device.DeviceSetting.InfoOutputSet.Value = device.DeviceSetting.InfoOutputSet.OldValue = item.settingValue[0];
                                        break;
                                    case "0B":
                                        {
                                            // Byte 0 is stored as the PrefixSuffix mode and also
                                            // picks the layout of the rest. Mode 1 is prefix only,
                                            // 2 is suffix only, 3 is both with lengths, and 0x83
                                            // clears both. Any other mode updates PrefixSuffix and
                                            // leaves the prefix and suffix strings alone.
                                            device.DeviceSetting.PrefixSuffix.Value = device.DeviceSetting.PrefixSuffix.OldValue = item.settingValue[0];
                                            // Mode 1 takes every byte from index 2 onward as the
                                            // prefix and clears the suffix, and byte 1 is not
                                            // read. Nothing changes at all if the Prefix item is
                                            // null.
                                            if (item.settingValue[0] == 1)
                                            {
                                                var prefixSetting = device.DeviceSetting.Prefix;
                                                if (prefixSetting != null)
                                                {
                                                    // The Prefix item's IsHexFormat flag, not anything
                                                    // in the reply, chooses hex or text form. The same
                                                    // bytes 41 0D become "410D" in hex form or "A/CR" in
                                                    // text form.
                                                    if (prefixSetting.IsHexFormat)
                                                    {
                                                        // Replace removes the dashes that
                                                        // BitConverter.ToString puts between bytes, leaving
                                                        // one unbroken hex string.
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = BitConverter.ToString(item.settingValue.Skip(2).ToArray()).Replace("-", "");
                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = "";
                                                    }
                                                    else
                                                    {
                                                        var convertedValue = new StringBuilder();
                                                        var bytes = item.settingValue.Skip(2).ToArray();
                                                        for (var i = 0; i < bytes.Length; i++)
                                                        {
                                                            var b = bytes[i];
                                                            // This prefix table turns 8 to 15, 25 and 28 to 31
                                                            // into slash mnemonics. Every other byte, including
                                                            // 0x00, 0x1B and 0x7F, goes through the default
                                                            // cast. The mode 2 and mode 3 tables cover all of 0
                                                            // to 31 plus 127.
                                                            switch (b)
                                                            {
                                                                case 13:
                                                                    convertedValue.Append("/CR");
                                                                    break;
                                                                case 8:
                                                                    convertedValue.Append("/BS");
                                                                    break;
                                                                case 9:
                                                                    convertedValue.Append("/HT");
                                                                    break;
                                                                case 10:
                                                                    convertedValue.Append("/LF");
                                                                    break;
                                                                case 11:
                                                                    convertedValue.Append("/VT");
                                                                    break;
                                                                case 12:
                                                                    convertedValue.Append("/FF");
                                                                    break;
                                                                case 14:
                                                                    convertedValue.Append("/SO");
                                                                    break;
                                                                case 15:
                                                                    convertedValue.Append("/SI");
                                                                    break;
                                                                case 28:
                                                                    convertedValue.Append("/FS");
                                                                    break;
                                                                case 29:
                                                                    convertedValue.Append("/GS");
                                                                    break;
                                                                case 30:
                                                                    convertedValue.Append("/RS");
                                                                    break;
                                                                case 31:
                                                                    convertedValue.Append("/US");
                                                                    break;
                                                                case 25:
                                                                    convertedValue.Append("/EM");
                                                                    break;
                                                                default:
                                                                    // (char)b maps each byte straight to the UTF-16 code
                                                                    // unit with the same number. So 0x41 gives 'A' and
                                                                    // 0xE9 gives U+00E9, whatever code page the device
                                                                    // uses.
                                                                    convertedValue.Append((char)b);
                                                                    break;
                                                            }
                                                        }
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = convertedValue.ToString();
                                                        // The suffix is cleared on both the hex path and the
                                                        // text path, so mode 1 never leaves an older suffix
                                                        // in place.
                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = "";
                                                    }
                                                }
                                            }
                                            else if (item.settingValue[0] == 2)
                                            {
                                                // Mode 2 mirrors mode 1 for the suffix. It uses
                                                // bytes from index 2 onward, clears the prefix, lets
                                                // the Suffix item's IsHexFormat choose the form, and
                                                // changes nothing when Suffix is null.
                                                var suffixSetting = device.DeviceSetting.Suffix;
                                                if (suffixSetting != null)
                                                {
                                                    if (suffixSetting.IsHexFormat)
                                                    {
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = "";
                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = BitConverter.ToString(item.settingValue.Skip(2).ToArray()).Replace("-", "");
                                                    }
                                                    else
                                                    {
                                                        var convertedValue = new StringBuilder();
                                                        Console.WriteLine(BitConverter.ToString(item.settingValue.Skip(2).ToArray()));
                                                        var sourceSuffix = item.settingValue.Skip(2).ToArray();
                                                        for (var i = 0; i < sourceSuffix.Length; i++)
                                                        {
                                                            var b = sourceSuffix[i];
                                                            // This table turns every byte from 0x00 to 0x1F, and
                                                            // 0x7F, into a slash mnemonic. For example, 0D 0A
                                                            // becomes "/CR/LF", and any other byte goes through
                                                            // the direct char cast.
                                                            switch (b)
                                                            {
                                                                case 0x00:
                                                                    convertedValue.Append("/NUL");
                                                                    break;
                                                                case 0x01:
                                                                    convertedValue.Append("/SOH");
                                                                    break;
                                                                case 0x02:
                                                                    convertedValue.Append("/STX");
                                                                    break;
                                                                case 0x03:
                                                                    convertedValue.Append("/ETX");
                                                                    break;
                                                                case 0x04:
                                                                    convertedValue.Append("/EOT");
                                                                    break;
                                                                case 0x05:
                                                                    convertedValue.Append("/ENQ");
                                                                    break;
                                                                case 0x06:
                                                                    convertedValue.Append("/ACK");
                                                                    break;
                                                                case 0x07:
                                                                    convertedValue.Append("/BEL");
                                                                    break;
                                                                case 0x08:
                                                                    convertedValue.Append("/BS");
                                                                    break;
                                                                case 0x09:
                                                                    convertedValue.Append("/HT");
                                                                    break;
                                                                case 0x0A:
                                                                    convertedValue.Append("/LF");
                                                                    break;
                                                                case 0x0B:
                                                                    convertedValue.Append("/VT");
                                                                    break;
                                                                case 0x0C:
                                                                    convertedValue.Append("/FF");
                                                                    break;
                                                                case 0x0D:
                                                                    convertedValue.Append("/CR");
                                                                    break;
                                                                case 0x0E:
                                                                    convertedValue.Append("/SO");
                                                                    break;
                                                                case 0x0F:
                                                                    convertedValue.Append("/SI");
                                                                    break;
                                                                case 0x10:
                                                                    convertedValue.Append("/DLE");
                                                                    break;
                                                                case 0x11:
                                                                    convertedValue.Append("/DC1");
                                                                    break;
                                                                case 0x12:
                                                                    convertedValue.Append("/DC2");
                                                                    break;
                                                                case 0x13:
                                                                    convertedValue.Append("/DC3");
                                                                    break;
                                                                case 0x14:
                                                                    convertedValue.Append("/DC4");
                                                                    break;
                                                                case 0x15:
                                                                    convertedValue.Append("/NAK");
                                                                    break;
                                                                case 0x16:
                                                                    convertedValue.Append("/SYN");
                                                                    break;
                                                                case 0x17:
                                                                    convertedValue.Append("/ETB");
                                                                    break;
                                                                case 0x18:
                                                                    convertedValue.Append("/CAN");
                                                                    break;
                                                                case 0x19:
                                                                    convertedValue.Append("/EM");
                                                                    break;
                                                                case 0x1A:
                                                                    convertedValue.Append("/SUB");
                                                                    break;
                                                                case 0x1B:
                                                                    convertedValue.Append("/ESC");
                                                                    break;
                                                                case 0x1C:
                                                                    convertedValue.Append("/FS");
                                                                    break;
                                                                case 0x1D:
                                                                    convertedValue.Append("/GS");
                                                                    break;
                                                                case 0x1E:
                                                                    convertedValue.Append("/RS");
                                                                    break;
                                                                case 0x1F:
                                                                    convertedValue.Append("/US");
                                                                    break;
                                                                case 0x7F:
                                                                    convertedValue.Append("/DEL");
                                                                    break;
                                                                default:
                                                                    // Same direct byte-to-char cast as the prefix table.
                                                                    // It applies to 0x20 to 0x7E and to every byte from
                                                                    // 0x80 up.
                                                                    convertedValue.Append((char)b);
                                                                    break;
                                                            }
                                                        }

                                                        // Both strings are written together, so whenever the
                                                        // Suffix item exists a mode-2 reply leaves the
                                                        // prefix empty.
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = "";
                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = convertedValue.ToString();
                                                    }
                                                }
                                            }
                                            else if (item.settingValue[0] == 3)
                                            {
                                                // Mode 3 layout: byte 1 is the prefix length and the
                                                // prefix follows from index 2. One suffix-length
                                                // byte comes next at index 2 + prefixLength,
                                                // followed by the suffix. Example: 03 02 41 42 01 0D
                                                // gives prefixLength 2, prefix 41 42, suffixLength 1
                                                // from index 4 and suffix 0D. That shows as "AB" and
                                                // "/CR" in text form, or "4142" and "0D" in hex.
                                                var prefixLength = item.settingValue[1];
                                                // Read before either null check, so the
                                                // suffix-length byte has to be present even when the
                                                // Suffix item is null.
                                                var suffixLength = item.settingValue[1 + prefixLength + 1];
                                                var prefix = new StringBuilder();
                                                var suffix = new StringBuilder();
                                                var prefixSetting = device.DeviceSetting.Prefix;
                                                if (prefixSetting != null)
                                                {
                                                    // Prefix and suffix each follow their own item's
                                                    // IsHexFormat, so one can be shown as hex while the
                                                    // other is text.
                                                    if (prefixSetting.IsHexFormat)
                                                    {
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = BitConverter.ToString(item.settingValue.Skip(2).Take(prefixLength).ToArray()).Replace("-", "");
                                                    }
                                                    else
                                                    {
                                                        // Take(prefixLength) stops at the declared length
                                                        // even if the value is longer. The mnemonic table
                                                        // matches the suffix tables.
                                                        var sourcePrefixValue = item.settingValue.Skip(2).Take(prefixLength).ToArray();
                                                        for (var i = 0; i < sourcePrefixValue.Length; i++)
                                                        {
                                                            var b = sourcePrefixValue[i];
                                                            switch (b)
                                                            {
                                                                case 0x00:
                                                                    prefix.Append("/NUL");
                                                                    break;
                                                                case 0x01:
                                                                    prefix.Append("/SOH");
                                                                    break;
                                                                case 0x02:
                                                                    prefix.Append("/STX");
                                                                    break;
                                                                case 0x03:
                                                                    prefix.Append("/ETX");
                                                                    break;
                                                                case 0x04:
                                                                    prefix.Append("/EOT");
                                                                    break;
                                                                case 0x05:
                                                                    prefix.Append("/ENQ");
                                                                    break;
                                                                case 0x06:
                                                                    prefix.Append("/ACK");
                                                                    break;
                                                                case 0x07:
                                                                    prefix.Append("/BEL");
                                                                    break;
                                                                case 0x08:
                                                                    prefix.Append("/BS");
                                                                    break;
                                                                case 0x09:
                                                                    prefix.Append("/HT");
                                                                    break;
                                                                case 0x0A:
                                                                    prefix.Append("/LF");
                                                                    break;
                                                                case 0x0B:
                                                                    prefix.Append("/VT");
                                                                    break;
                                                                case 0x0C:
                                                                    prefix.Append("/FF");
                                                                    break;
                                                                case 0x0D:
                                                                    prefix.Append("/CR");
                                                                    break;
                                                                case 0x0E:
                                                                    prefix.Append("/SO");
                                                                    break;
                                                                case 0x0F:
                                                                    prefix.Append("/SI");
                                                                    break;
                                                                case 0x10:
                                                                    prefix.Append("/DLE");
                                                                    break;
                                                                case 0x11:
                                                                    prefix.Append("/DC1");
                                                                    break;
                                                                case 0x12:
                                                                    prefix.Append("/DC2");
                                                                    break;
                                                                case 0x13:
                                                                    prefix.Append("/DC3");
                                                                    break;
                                                                case 0x14:
                                                                    prefix.Append("/DC4");
                                                                    break;
                                                                case 0x15:
                                                                    prefix.Append("/NAK");
                                                                    break;
                                                                case 0x16:
                                                                    prefix.Append("/SYN");
                                                                    break;
                                                                case 0x17:
                                                                    prefix.Append("/ETB");
                                                                    break;
                                                                case 0x18:
                                                                    prefix.Append("/CAN");
                                                                    break;
                                                                case 0x19:
                                                                    prefix.Append("/EM");
                                                                    break;
                                                                case 0x1A:
                                                                    prefix.Append("/SUB");
                                                                    break;
                                                                case 0x1B:
                                                                    prefix.Append("/ESC");
                                                                    break;
                                                                case 0x1C:
                                                                    prefix.Append("/FS");
                                                                    break;
                                                                case 0x1D:
                                                                    prefix.Append("/GS");
                                                                    break;
                                                                case 0x1E:
                                                                    prefix.Append("/RS");
                                                                    break;
                                                                case 0x1F:
                                                                    prefix.Append("/US");
                                                                    break;
                                                                case 0x7F:
                                                                    prefix.Append("/DEL");
                                                                    break;
                                                                default:
                                                                    prefix.Append((char)b);
                                                                    break;
                                                            }
                                                        }

                                                        // Stored only in text mode and only when Prefix
                                                        // exists. Otherwise the prefix builder stays empty
                                                        // and is never assigned.
                                                        device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = prefix.ToString();
                                                    }
                                                }

                                                // The suffix block runs even when the Prefix item
                                                // was null. It starts at index 3 + prefixLength, one
                                                // byte past the suffix-length byte.
                                                var suffixSetting = device.DeviceSetting.Suffix;
                                                if (suffixSetting != null)
                                                {
                                                    if (suffixSetting.IsHexFormat)
                                                    {
                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = BitConverter.ToString(item.settingValue.Skip(2 + prefixLength + 1).Take(suffixLength).ToArray()).Replace("-", "");
                                                    }
                                                    else
                                                    {
                                                        // Skip and Take stop at the end of the array, so a
                                                        // value shorter than suffixLength yields fewer bytes
                                                        // rather than an error.
                                                        var sourceSuffix = item.settingValue.Skip(2 + prefixLength + 1).Take(suffixLength).ToArray();
                                                        for (var i = 0; i < sourceSuffix.Length; i++)
                                                        {
                                                            var b = sourceSuffix[i];
                                                            switch (b)
                                                            {
                                                                case 0x00:
                                                                    suffix.Append("/NUL");
                                                                    break;
                                                                case 0x01:
                                                                    suffix.Append("/SOH");
                                                                    break;
                                                                case 0x02:
                                                                    suffix.Append("/STX");
                                                                    break;
                                                                case 0x03:
                                                                    suffix.Append("/ETX");
                                                                    break;
                                                                case 0x04:
                                                                    suffix.Append("/EOT");
                                                                    break;
                                                                case 0x05:
                                                                    suffix.Append("/ENQ");
                                                                    break;
                                                                case 0x06:
                                                                    suffix.Append("/ACK");
                                                                    break;
                                                                case 0x07:
                                                                    suffix.Append("/BEL");
                                                                    break;
                                                                case 0x08:
                                                                    suffix.Append("/BS");
                                                                    break;
                                                                case 0x09:
                                                                    suffix.Append("/HT");
                                                                    break;
                                                                case 0x0A:
                                                                    suffix.Append("/LF");
                                                                    break;
                                                                case 0x0B:
                                                                    suffix.Append("/VT");
                                                                    break;
                                                                case 0x0C:
                                                                    suffix.Append("/FF");
                                                                    break;
                                                                case 0x0D:
                                                                    suffix.Append("/CR");
                                                                    break;
                                                                case 0x0E:
                                                                    suffix.Append("/SO");
                                                                    break;
                                                                case 0x0F:
                                                                    suffix.Append("/SI");
                                                                    break;
                                                                case 0x10:
                                                                    suffix.Append("/DLE");
                                                                    break;
                                                                case 0x11:
                                                                    suffix.Append("/DC1");
                                                                    break;
                                                                case 0x12:
                                                                    suffix.Append("/DC2");
                                                                    break;
                                                                case 0x13:
                                                                    suffix.Append("/DC3");
                                                                    break;
                                                                case 0x14:
                                                                    suffix.Append("/DC4");
                                                                    break;
                                                                case 0x15:
                                                                    suffix.Append("/NAK");
                                                                    break;
                                                                case 0x16:
                                                                    suffix.Append("/SYN");
                                                                    break;
                                                                case 0x17:
                                                                    suffix.Append("/ETB");
                                                                    break;
                                                                case 0x18:
                                                                    suffix.Append("/CAN");
                                                                    break;
                                                                case 0x19:
                                                                    suffix.Append("/EM");
                                                                    break;
                                                                case 0x1A:
                                                                    suffix.Append("/SUB");
                                                                    break;
                                                                case 0x1B:
                                                                    suffix.Append("/ESC");
                                                                    break;
                                                                case 0x1C:
                                                                    suffix.Append("/FS");
                                                                    break;
                                                                case 0x1D:
                                                                    suffix.Append("/GS");
                                                                    break;
                                                                case 0x1E:
                                                                    suffix.Append("/RS");
                                                                    break;
                                                                case 0x1F:
                                                                    suffix.Append("/US");
                                                                    break;
                                                                case 0x7F:
                                                                    suffix.Append("/DEL");
                                                                    break;
                                                                default:
                                                                    suffix.Append((char)b);
                                                                    break;
                                                            }
                                                        }

                                                        device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = suffix.ToString();
                                                    }
                                                }
                                            }
                                            else if (item.settingValue[0] == 0x83)
                                            {
                                                // Mode 0x83 clears both strings without reading any
                                                // further bytes of the value.
                                                device.DeviceSetting.Prefix.Value = device.DeviceSetting.Prefix.OldValue = "";
                                                device.DeviceSetting.Suffix.Value = device.DeviceSetting.Suffix.OldValue = "";
                                            }
                                        }
                                        break;
                                    case "2C":
                                        // 2C and 32 log their raw byte before storing it and are
                                        // otherwise ordinary single-byte settings.
                                        Console.WriteLine(string.Format("Nr setting.value[0]:{0}", item.settingValue[0]));
                                        device.DeviceSetting.NGsw.Value = device.DeviceSetting.NGsw.OldValue = item.settingValue[0];
                                        break;
                                    case "32":
                                        Console.WriteLine(string.Format("setting.value[0]:{0}", item.settingValue[0]));
                                        device.DeviceSetting.HidPolling.Value = device.DeviceSetting.HidPolling.OldValue = item.settingValue[0];
                                        break;
                                    case "33":
                                        device.DeviceSetting.Motor.Value = device.DeviceSetting.Motor.OldValue = item.settingValue[0];
                                        break;
                                    case "35":
                                        device.DeviceSetting.LumColor.Value = device.DeviceSetting.LumColor.OldValue = item.settingValue[0];
                                        break;
                                    case "31":
                                        {
                                            // Needs at least six bytes: bytes 4 and 5 choose the
                                            // code page and bytes 0 to 3 the keyboard layout, each
                                            // compared as dash-separated hex text. Bytes 4-5 of
                                            // E4-04 give CodePage 2. A pair missing from the table
                                            // leaves CodePage as it was.
                                            switch (BitConverter.ToString(item.settingValue, 4, 2))
                                            {
                                                case "E2-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 0;
                                                    break;
                                                case "E3-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 1;
                                                    break;
                                                case "E4-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 2;
                                                    break;
                                                case "E5-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 3;
                                                    break;
                                                case "E6-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 4;
                                                    break;
                                                case "E7-04":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 5;
                                                    break;
                                                case "A8-03":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 6;
                                                    break;
                                                case "E9-FD":
                                                    device.DeviceSetting.CodePage.Value = device.DeviceSetting.CodePage.OldValue = 7;
                                                    break;
                                            }

                                            // The four-byte key maps to HidKeyBoard indexes 0 to
                                            // 27. 09-08-00-00 gives 0 even though it is listed
                                            // last, and 1F-04-01-00 and 1F-04-00-00 differ only in
                                            // their third byte, giving 26 and 27. An unknown key
                                            // leaves HidKeyBoard as it was.
                                            switch (BitConverter.ToString(item.settingValue, 0, 4))
                                            {
                                                case "09-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 1;
                                                    break;
                                                case "0C-08-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 2;
                                                    break;
                                                case "16-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 3;
                                                    break;
                                                case "0C-0C-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 4;
                                                    break;
                                                case "05-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 5;
                                                    break;
                                                case "06-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 6;
                                                    break;
                                                case "13-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 7;
                                                    break;
                                                case "0B-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 8;
                                                    break;
                                                case "0C-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 9;
                                                    break;
                                                case "07-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 10;
                                                    break;
                                                case "08-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 11;
                                                    break;
                                                case "0E-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 12;
                                                    break;
                                                case "0D-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 13;
                                                    break;
                                                case "10-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 14;
                                                    break;
                                                case "11-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 15;
                                                    break;
                                                case "0A-08-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 16;
                                                    break;
                                                case "14-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 17;
                                                    break;
                                                case "15-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 18;
                                                    break;
                                                case "16-08-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 19;
                                                    break;
                                                case "19-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 20;
                                                    break;
                                                case "18-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 21;
                                                    break;
                                                case "0A-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 22;
                                                    break;
                                                case "1D-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 23;
                                                    break;
                                                case "1B-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 24;
                                                    break;
                                                case "07-08-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 25;
                                                    break;
                                                case "1F-04-01-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 26;
                                                    break;
                                                case "1F-04-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 27;
                                                    break;
                                                case "09-08-00-00":
                                                    device.DeviceSetting.HidKeyBoard.Value = device.DeviceSetting.HidKeyBoard.OldValue = 0;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "0E":
                                        {
                                            var prefixSuffixParser = new BarcodeSettingsParser();
                                            var receivedSettings = new List<BarcodeSettingsParser.BarcodeSetting>();
                                            Console.WriteLine("device.Version:" + device.Version);
                                            // The parser is chosen by the full device.Version
                                            // string passing the 2.19 check, not by Arg. The
                                            // version assembled from the info reply therefore
                                            // decides which layout Parse220 or Parse reads.
                                            if (FirmwareVersionChecker.IsFirmwareNewer(device.Version, "2.19"))
                                            {
                                                receivedSettings = prefixSuffixParser.Parse220(item.settingValue);
                                            }
                                            else
                                            {
                                                receivedSettings = prefixSuffixParser.Parse(item.settingValue);
                                            }
                                            #region 添加前后缀信息
                                            // The parsed list must hold at least 21 entries in a
                                            // fixed order, from Code39 first to PDF417 last, each
                                            // giving an OpCode, a Prefix and a Suffix. With fewer
                                            // entries an index throws, which ends the TLV walk and
                                            // leaves later symbologies and later TLV items
                                            // unchanged.
                                            device.DeviceSetting.Code39PrefixSuffix.Value = device.DeviceSetting.Code39PrefixSuffix.OldValue = receivedSettings[0].OpCode;
                                            device.DeviceSetting.Code39Prefix.Value = device.DeviceSetting.Code39Prefix.OldValue = receivedSettings[0].Prefix;
                                            device.DeviceSetting.Code39Suffix.Value = device.DeviceSetting.Code39Suffix.OldValue = receivedSettings[0].Suffix;

                                            device.DeviceSetting.Code32PrefixSuffix.Value = device.DeviceSetting.Code32PrefixSuffix.OldValue = receivedSettings[1].OpCode;
                                            device.DeviceSetting.Code32Prefix.Value = device.DeviceSetting.Code32Prefix.OldValue = receivedSettings[1].Prefix;
                                            device.DeviceSetting.Code32Suffix.Value = device.DeviceSetting.Code32Suffix.OldValue = receivedSettings[1].Suffix;

                                            device.DeviceSetting.Code128PrefixSuffix.Value = device.DeviceSetting.Code128PrefixSuffix.OldValue = receivedSettings[2].OpCode;
                                            device.DeviceSetting.Code128Prefix.Value = device.DeviceSetting.Code128Prefix.OldValue = receivedSettings[2].Prefix;
                                            device.DeviceSetting.Code128Suffix.Value = device.DeviceSetting.Code128Suffix.OldValue = receivedSettings[2].Suffix;

                                            device.DeviceSetting.GS1128PrefixSuffix.Value = device.DeviceSetting.GS1128PrefixSuffix.OldValue = receivedSettings[3].OpCode;
                                            device.DeviceSetting.GS1128Prefix.Value = device.DeviceSetting.GS1128Prefix.OldValue = receivedSettings[3].Prefix;
                                            device.DeviceSetting.GS1128Suffix.Value = device.DeviceSetting.GS1128Suffix.OldValue = receivedSettings[3].Suffix;

                                            // The base UPC-A, UPC-E, EAN13 and EAN8 items take
                                            // slots 4 to 7, and their digit variants follow in
                                            // slots 8 to 15.
                                            device.DeviceSetting.UpcaPrefixSuffix.Value = device.DeviceSetting.UpcaPrefixSuffix.OldValue = receivedSettings[4].OpCode;
                                            device.DeviceSetting.UpcaPrefix.Value = device.DeviceSetting.UpcaPrefix.OldValue = receivedSettings[4].Prefix;
                                            device.DeviceSetting.UpcaSuffix.Value = device.DeviceSetting.UpcaSuffix.OldValue = receivedSettings[4].Suffix;

                                            device.DeviceSetting.UpcePrefixSuffix.Value = device.DeviceSetting.UpcePrefixSuffix.OldValue = receivedSettings[5].OpCode;
                                            device.DeviceSetting.UpcePrefix.Value = device.DeviceSetting.UpcePrefix.OldValue = receivedSettings[5].Prefix;
                                            device.DeviceSetting.UpceSuffix.Value = device.DeviceSetting.UpceSuffix.OldValue = receivedSettings[5].Suffix;

                                            device.DeviceSetting.EAN13PrefixSuffix.Value = device.DeviceSetting.EAN13PrefixSuffix.OldValue = receivedSettings[6].OpCode;
                                            device.DeviceSetting.EAN13Prefix.Value = device.DeviceSetting.EAN13Prefix.OldValue = receivedSettings[6].Prefix;
                                            device.DeviceSetting.EAN13Suffix.Value = device.DeviceSetting.EAN13Suffix.OldValue = receivedSettings[6].Suffix;

                                            device.DeviceSetting.EAN8PrefixSuffix.Value = device.DeviceSetting.EAN8PrefixSuffix.OldValue = receivedSettings[7].OpCode;
                                            device.DeviceSetting.EAN8Prefix.Value = device.DeviceSetting.EAN8Prefix.OldValue = receivedSettings[7].Prefix;
                                            device.DeviceSetting.EAN8Suffix.Value = device.DeviceSetting.EAN8Suffix.OldValue = receivedSettings[7].Suffix;

                                            // Slots 8 to 15 follow the order EAN132Digits,
                                            // EAN135Digits, EAN82Digits, EAN85Digits, Upca2Digits,
                                            // Upca5Digits, Upce2Digits, Upce5Digits.
                                            device.DeviceSetting.EAN132DigitsPrefixSuffix.Value = device.DeviceSetting.EAN132DigitsPrefixSuffix.OldValue = receivedSettings[8].OpCode;
                                            device.DeviceSetting.EAN132DigitsPrefix.Value = device.DeviceSetting.EAN132DigitsPrefix.OldValue = receivedSettings[8].Prefix;
                                            device.DeviceSetting.EAN132DigitsSuffix.Value = device.DeviceSetting.EAN132DigitsSuffix.OldValue = receivedSettings[8].Suffix;

                                            device.DeviceSetting.EAN135DigitsPrefixSuffix.Value = device.DeviceSetting.EAN135DigitsPrefixSuffix.OldValue = receivedSettings[9].OpCode;
                                            device.DeviceSetting.EAN135DigitsPrefix.Value = device.DeviceSetting.EAN135DigitsPrefix.OldValue = receivedSettings[9].Prefix;
                                            device.DeviceSetting.EAN135DigitsSuffix.Value = device.DeviceSetting.EAN135DigitsSuffix.OldValue = receivedSettings[9].Suffix;

                                            device.DeviceSetting.EAN82DigitsPrefixSuffix.Value = device.DeviceSetting.EAN82DigitsPrefixSuffix.OldValue = receivedSettings[10].OpCode;
                                            device.DeviceSetting.EAN82DigitsPrefix.Value = device.DeviceSetting.EAN82DigitsPrefix.OldValue = receivedSettings[10].Prefix;
                                            device.DeviceSetting.EAN82DigitsSuffix.Value = device.DeviceSetting.EAN82DigitsSuffix.OldValue = receivedSettings[10].Suffix;

                                            device.DeviceSetting.EAN85DigitsPrefixSuffix.Value = device.DeviceSetting.EAN85DigitsPrefixSuffix.OldValue = receivedSettings[11].OpCode;
                                            device.DeviceSetting.EAN85DigitsPrefix.Value = device.DeviceSetting.EAN85DigitsPrefix.OldValue = receivedSettings[11].Prefix;
                                            device.DeviceSetting.EAN85DigitsSuffix.Value = device.DeviceSetting.EAN85DigitsSuffix.OldValue = receivedSettings[11].Suffix;

                                            device.DeviceSetting.Upca2DigitsPrefixSuffix.Value = device.DeviceSetting.Upca2DigitsPrefixSuffix.OldValue = receivedSettings[12].OpCode;
                                            device.DeviceSetting.Upca2DigitsPrefix.Value = device.DeviceSetting.Upca2DigitsPrefix.OldValue = receivedSettings[12].Prefix;
                                            device.DeviceSetting.Upca2DigitsSuffix.Value = device.DeviceSetting.Upca2DigitsSuffix.OldValue = receivedSettings[12].Suffix;

                                            device.DeviceSetting.Upca5DigitsPrefixSuffix.Value = device.DeviceSetting.Upca5DigitsPrefixSuffix.OldValue = receivedSettings[13].OpCode;
                                            device.DeviceSetting.Upca5DigitsPrefix.Value = device.DeviceSetting.Upca5DigitsPrefix.OldValue = receivedSettings[13].Prefix;
                                            device.DeviceSetting.Upca5DigitsSuffix.Value = device.DeviceSetting.Upca5DigitsSuffix.OldValue = receivedSettings[13].Suffix;

                                            device.DeviceSetting.Upce2DigitsPrefixSuffix.Value = device.DeviceSetting.Upce2DigitsPrefixSuffix.OldValue = receivedSettings[14].OpCode;
                                            device.DeviceSetting.Upce2DigitsPrefix.Value = device.DeviceSetting.Upce2DigitsPrefix.OldValue = receivedSettings[14].Prefix;
                                            device.DeviceSetting.Upce2DigitsSuffix.Value = device.DeviceSetting.Upce2DigitsSuffix.OldValue = receivedSettings[14].Suffix;

                                            device.DeviceSetting.Upce5DigitsPrefixSuffix.Value = device.DeviceSetting.Upce5DigitsPrefixSuffix.OldValue = receivedSettings[15].OpCode;
                                            device.DeviceSetting.Upce5DigitsPrefix.Value = device.DeviceSetting.Upce5DigitsPrefix.OldValue = receivedSettings[15].Prefix;
                                            device.DeviceSetting.Upce5DigitsSuffix.Value = device.DeviceSetting.Upce5DigitsSuffix.OldValue = receivedSettings[15].Suffix;

                                            device.DeviceSetting.Code93PrefixSuffix.Value = device.DeviceSetting.Code93PrefixSuffix.OldValue = receivedSettings[16].OpCode;
                                            device.DeviceSetting.Code93Prefix.Value = device.DeviceSetting.Code93Prefix.OldValue = receivedSettings[16].Prefix;
                                            device.DeviceSetting.Code93Suffix.Value = device.DeviceSetting.Code93Suffix.OldValue = receivedSettings[16].Suffix;

                                            device.DeviceSetting.I25PrefixSuffix.Value = device.DeviceSetting.I25PrefixSuffix.OldValue = receivedSettings[17].OpCode;
                                            device.DeviceSetting.I25Prefix.Value = device.DeviceSetting.I25Prefix.OldValue = receivedSettings[17].Prefix;
                                            device.DeviceSetting.I25Suffix.Value = device.DeviceSetting.I25Suffix.OldValue = receivedSettings[17].Suffix;

                                            // Slots 18 to 20 are QR, DM and PDF417, the last slots
                                            // read here. Any entries past index 20 are ignored.
                                            device.DeviceSetting.QRPrefixSuffix.Value = device.DeviceSetting.QRPrefixSuffix.OldValue = receivedSettings[18].OpCode;
                                            device.DeviceSetting.QRPrefix.Value = device.DeviceSetting.QRPrefix.OldValue = receivedSettings[18].Prefix;
                                            device.DeviceSetting.QRSuffix.Value = device.DeviceSetting.QRSuffix.OldValue = receivedSettings[18].Suffix;

                                            device.DeviceSetting.DMPrefixSuffix.Value = device.DeviceSetting.DMPrefixSuffix.OldValue = receivedSettings[19].OpCode;
                                            device.DeviceSetting.DMPrefix.Value = device.DeviceSetting.DMPrefix.OldValue = receivedSettings[19].Prefix;
                                            device.DeviceSetting.DMSuffix.Value = device.DeviceSetting.DMSuffix.OldValue = receivedSettings[19].Suffix;

                                            device.DeviceSetting.PDF417PrefixSuffix.Value = device.DeviceSetting.PDF417PrefixSuffix.OldValue = receivedSettings[20].OpCode;
                                            device.DeviceSetting.PDF417Prefix.Value = device.DeviceSetting.PDF417Prefix.OldValue = receivedSettings[20].Prefix;
                                            device.DeviceSetting.PDF417Suffix.Value = device.DeviceSetting.PDF417Suffix.OldValue = receivedSettings[20].Suffix;

                                            #endregion
                                        }
                                        break;
                                    default:
                                        break;
                                }


                                #endregion

                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the message is printed. The method goes on with the
                            // code-setting reads below, so a TLV block that throws does not stop
                            // the rest of the configuration from loading.
                            Console.WriteLine(ex.Message);
                        }
                    }
                }

                Console.WriteLine("======================device.Firmware:" + device.Firmware);
                // A Version that does not start with FM and does not contain 2.02 takes the
                // single-code request plus the text-command exchange. An FM-prefixed version, or
                // one containing 2.02, takes the retrying multi-code request. An empty Version
                // gives IndexOf -1, so it counts as not starting with FM.
                if (device.Version.IndexOf("FM") != 0 && !device.Version.Contains("2.02"))
                {
                    byte[] singCodeSettingArray;
                    // Sent once, with no retry. A null reply skips both the offset reads and the
                    // text-command exchange, because both sit inside the length check below.
                    ProcessMessage(ConstInfo.GetSingleCodeSetting, out singCodeSettingArray);
                    // Each value sits at a fixed offset from the first 0x02. Offset 85 is skipped,
                    // and UPC_A is at +9.
                    // No reply, or one too short for the last offset (+94), leaves the items as
                    // they were.
                    if (singCodeSettingArray != null && singCodeSettingArray.Length > 94)
                    {
                        // Base index of the first 0x02, to which each item adds its fixed offset.
                        // With 0x02 at index 2, UPC_A is byte 11 and UPCE1syschar is byte 96.
                        var syncWordsLengh = FindFirstByte(singCodeSettingArray, 0x02);
                        device.DeviceSetting.UPC_A.OldValue = device.DeviceSetting.UPC_A.Value = singCodeSettingArray[syncWordsLengh + 9];
                        device.DeviceSetting.UPC_E.OldValue = device.DeviceSetting.UPC_E.Value = singCodeSettingArray[syncWordsLengh + 10];
                        device.DeviceSetting.UPC_E1.OldValue = device.DeviceSetting.UPC_E1.Value = singCodeSettingArray[syncWordsLengh + 11];
                        device.DeviceSetting.EAN8_JAN8.OldValue = device.DeviceSetting.EAN8_JAN8.Value = singCodeSettingArray[syncWordsLengh + 12];
                        device.DeviceSetting.EAN13_JAN13.OldValue = device.DeviceSetting.EAN13_JAN13.Value = singCodeSettingArray[syncWordsLengh + 13];
                        device.DeviceSetting.ISBN.OldValue = device.DeviceSetting.ISBN.Value = singCodeSettingArray[syncWordsLengh + 14];
                        device.DeviceSetting.UPC_A_Check.OldValue = device.DeviceSetting.UPC_A_Check.Value = singCodeSettingArray[syncWordsLengh + 15];
                        device.DeviceSetting.UPC_E_Check.OldValue = device.DeviceSetting.UPC_E_Check.Value = singCodeSettingArray[syncWordsLengh + 16];
                        device.DeviceSetting.UPC_E1_Check.OldValue = device.DeviceSetting.UPC_E1_Check.Value = singCodeSettingArray[syncWordsLengh + 17];
                        device.DeviceSetting.UPCEANJANextend.OldValue = device.DeviceSetting.UPCEANJANextend.Value = singCodeSettingArray[syncWordsLengh + 18];
                        device.DeviceSetting.UPCEANJANsup.OldValue = device.DeviceSetting.UPCEANJANsup.Value = singCodeSettingArray[syncWordsLengh + 19];
                        // Each item is tied to one byte position. An item inserted in the middle
                        // would need every later offset renumbered to keep matching the reply.
                        device.DeviceSetting.CODE128.OldValue = device.DeviceSetting.CODE128.Value = singCodeSettingArray[syncWordsLengh + 20];
                        device.DeviceSetting.GS1_128.OldValue = device.DeviceSetting.GS1_128.Value = singCodeSettingArray[syncWordsLengh + 21];
                        device.DeviceSetting.GS1_128output.OldValue = device.DeviceSetting.GS1_128output.Value = singCodeSettingArray[syncWordsLengh + 22];
                        device.DeviceSetting.CODE128_outout.OldValue = device.DeviceSetting.CODE128_outout.Value = singCodeSettingArray[syncWordsLengh + 23];
                        device.DeviceSetting.CODE39.OldValue = device.DeviceSetting.CODE39.Value = singCodeSettingArray[syncWordsLengh + 24];
                        device.DeviceSetting.CODE39_Trioptic.OldValue = device.DeviceSetting.CODE39_Trioptic.Value = singCodeSettingArray[syncWordsLengh + 25];
                        device.DeviceSetting.CODE32.OldValue = device.DeviceSetting.CODE32.Value = singCodeSettingArray[syncWordsLengh + 26];
                        device.DeviceSetting.CODE32Prefix.OldValue = device.DeviceSetting.CODE32Prefix.Value = singCodeSettingArray[syncWordsLengh + 27];
                        device.DeviceSetting.CODE39_Check.OldValue = device.DeviceSetting.CODE39_Check.Value = singCodeSettingArray[syncWordsLengh + 28];
                        device.DeviceSetting.CODE39_OutputCheck.OldValue = device.DeviceSetting.CODE39_OutputCheck.Value = singCodeSettingArray[syncWordsLengh + 29];
                        device.DeviceSetting.CODE39_Ascii.OldValue = device.DeviceSetting.CODE39_Ascii.Value = singCodeSettingArray[syncWordsLengh + 30];
                        device.DeviceSetting.CODE93.OldValue = device.DeviceSetting.CODE93.Value = singCodeSettingArray[syncWordsLengh + 31];
                        device.DeviceSetting.CODE11.OldValue = device.DeviceSetting.CODE11.Value = singCodeSettingArray[syncWordsLengh + 32];
                        device.DeviceSetting.CODE11_Check.OldValue = device.DeviceSetting.CODE11_Check.Value = singCodeSettingArray[syncWordsLengh + 33];
                        device.DeviceSetting.CODE11_Output_Check.OldValue = device.DeviceSetting.CODE11_Output_Check.Value = singCodeSettingArray[syncWordsLengh + 34];
                        device.DeviceSetting.I25.OldValue = device.DeviceSetting.I25.Value = singCodeSettingArray[syncWordsLengh + 35];
                        device.DeviceSetting.I25Check.OldValue = device.DeviceSetting.I25Check.Value = singCodeSettingArray[syncWordsLengh + 36];
                        device.DeviceSetting.I25OutputCheck.OldValue = device.DeviceSetting.I25OutputCheck.Value = singCodeSettingArray[syncWordsLengh + 37];
                        device.DeviceSetting.D25.OldValue = device.DeviceSetting.D25.Value = singCodeSettingArray[syncWordsLengh + 38];
                        device.DeviceSetting.CODABAR.OldValue = device.DeviceSetting.CODABAR.Value = singCodeSettingArray[syncWordsLengh + 39];
                        device.DeviceSetting.Codabar_notis.OldValue = device.DeviceSetting.Codabar_notis.Value = singCodeSettingArray[syncWordsLengh + 40];
                        device.DeviceSetting.Codabar_char.OldValue = device.DeviceSetting.Codabar_char.Value = singCodeSettingArray[syncWordsLengh + 41];
                        device.DeviceSetting.MSI.OldValue = device.DeviceSetting.MSI.Value = singCodeSettingArray[syncWordsLengh + 42];
                        device.DeviceSetting.MSICheckDegit.OldValue = device.DeviceSetting.MSICheckDegit.Value = singCodeSettingArray[syncWordsLengh + 43];
                        device.DeviceSetting.MSIOutputCheck.OldValue = device.DeviceSetting.MSIOutputCheck.Value = singCodeSettingArray[syncWordsLengh + 44];
                        device.DeviceSetting.MSIAlgorithm.OldValue = device.DeviceSetting.MSIAlgorithm.Value = singCodeSettingArray[syncWordsLengh + 45];
                        device.DeviceSetting.C25.OldValue = device.DeviceSetting.C25.Value = singCodeSettingArray[syncWordsLengh + 46];
                        device.DeviceSetting.C25Length.OldValue = device.DeviceSetting.C25Length.Value = singCodeSettingArray[syncWordsLengh + 47];
                        device.DeviceSetting.M25.OldValue = device.DeviceSetting.M25.Value = singCodeSettingArray[syncWordsLengh + 48];
                        device.DeviceSetting.M25Check.OldValue = device.DeviceSetting.M25Check.Value = singCodeSettingArray[syncWordsLengh + 49];
                        device.DeviceSetting.M25OutputCheck.OldValue = device.DeviceSetting.M25OutputCheck.Value = singCodeSettingArray[syncWordsLengh + 50];
                        device.DeviceSetting.K35.OldValue = device.DeviceSetting.K35.Value = singCodeSettingArray[syncWordsLengh + 51];
                        device.DeviceSetting.GS1_DATABAR_OMNI.OldValue = device.DeviceSetting.GS1_DATABAR_OMNI.Value = singCodeSettingArray[syncWordsLengh + 52];
                        device.DeviceSetting.GS1_DATABAR_Limited.OldValue = device.DeviceSetting.GS1_DATABAR_Limited.Value = singCodeSettingArray[syncWordsLengh + 53];
                        device.DeviceSetting.GS1_DATABAR_Expanded.OldValue = device.DeviceSetting.GS1_DATABAR_Expanded.Value = singCodeSettingArray[syncWordsLengh + 54];
                        // Stored as one raw byte like its neighbours, so the largest value this
                        // read can yield is 255.
                        device.DeviceSetting.OneDimensionalGlobalMaxLength.OldValue = device.DeviceSetting.OneDimensionalGlobalMaxLength.Value = singCodeSettingArray[syncWordsLengh + 55];
                        device.DeviceSetting.PDF417.OldValue = device.DeviceSetting.PDF417.Value = singCodeSettingArray[syncWordsLengh + 56];
                        device.DeviceSetting.MicroPDF417.OldValue = device.DeviceSetting.MicroPDF417.Value = singCodeSettingArray[syncWordsLengh + 57];
                        device.DeviceSetting.DM.OldValue = device.DeviceSetting.DM.Value = singCodeSettingArray[syncWordsLengh + 58];
                        device.DeviceSetting.GS1_DM.OldValue = device.DeviceSetting.GS1_DM.Value = singCodeSettingArray[syncWordsLengh + 59];
                        device.DeviceSetting.Maxicode.OldValue = device.DeviceSetting.Maxicode.Value = singCodeSettingArray[syncWordsLengh + 60];
                        device.DeviceSetting.QR.OldValue = device.DeviceSetting.QR.Value = singCodeSettingArray[syncWordsLengh + 61];
                        device.DeviceSetting.GS1_QR.OldValue = device.DeviceSetting.GS1_QR.Value = singCodeSettingArray[syncWordsLengh + 62];
                        device.DeviceSetting.MicroQR.OldValue = device.DeviceSetting.MicroQR.Value = singCodeSettingArray[syncWordsLengh + 63];
                        device.DeviceSetting.Aztec.OldValue = device.DeviceSetting.Aztec.Value = singCodeSettingArray[syncWordsLengh + 64];
                        device.DeviceSetting.HanXin.OldValue = device.DeviceSetting.HanXin.Value = singCodeSettingArray[syncWordsLengh + 65];
                        device.DeviceSetting.GridMatrix.OldValue = device.DeviceSetting.GridMatrix.Value = singCodeSettingArray[syncWordsLengh + 66];
                        device.DeviceSetting.AztecInverse.OldValue = device.DeviceSetting.AztecInverse.Value = singCodeSettingArray[syncWordsLengh + 67];
                        device.DeviceSetting.GMInverse.OldValue = device.DeviceSetting.GMInverse.Value = singCodeSettingArray[syncWordsLengh + 68];
                        device.DeviceSetting.HanXinInverse.OldValue = device.DeviceSetting.HanXinInverse.Value = singCodeSettingArray[syncWordsLengh + 69];
                        device.DeviceSetting.DMInverse.OldValue = device.DeviceSetting.DMInverse.Value = singCodeSettingArray[syncWordsLengh + 70];
                        device.DeviceSetting.GS1_QR_FNC1.OldValue = device.DeviceSetting.GS1_QR_FNC1.Value = singCodeSettingArray[syncWordsLengh + 71];
                        device.DeviceSetting.GS1_DM_FNC1.OldValue = device.DeviceSetting.GS1_DM_FNC1.Value = singCodeSettingArray[syncWordsLengh + 72];
                        device.DeviceSetting.GS1_AZ_FNC1.OldValue = device.DeviceSetting.GS1_AZ_FNC1.Value = singCodeSettingArray[syncWordsLengh + 73];
                        device.DeviceSetting.Mailmark.OldValue = device.DeviceSetting.Mailmark.Value = singCodeSettingArray[syncWordsLengh + 74];
                        device.DeviceSetting.US_Postnet.OldValue = device.DeviceSetting.US_Postnet.Value = singCodeSettingArray[syncWordsLengh + 75];
                        device.DeviceSetting.US_Planet.OldValue = device.DeviceSetting.US_Planet.Value = singCodeSettingArray[syncWordsLengh + 76];
                        device.DeviceSetting.UK_Postal.OldValue = device.DeviceSetting.UK_Postal.Value = singCodeSettingArray[syncWordsLengh + 77];
                        device.DeviceSetting.USPS_4CB.OldValue = device.DeviceSetting.USPS_4CB.Value = singCodeSettingArray[syncWordsLengh + 78];
                        device.DeviceSetting.Japan_Postal.OldValue = device.DeviceSetting.Japan_Postal.Value = singCodeSettingArray[syncWordsLengh + 79];
                        device.DeviceSetting.Australia_Post.OldValue = device.DeviceSetting.Australia_Post.Value = singCodeSettingArray[syncWordsLengh + 80];
                        device.DeviceSetting.KIX_CODE.OldValue = device.DeviceSetting.KIX_CODE.Value = singCodeSettingArray[syncWordsLengh + 81];
                        device.DeviceSetting.AIMID.OldValue = device.DeviceSetting.AIMID.Value = singCodeSettingArray[syncWordsLengh + 82];
                        device.DeviceSetting.OneDimensionalInverse.OldValue = device.DeviceSetting.OneDimensionalInverse.Value = singCodeSettingArray[syncWordsLengh + 83];
                        // +84 is the last offset the multi-code branch also reads. CodeID and the
                        // items after it are read only on this path.
                        device.DeviceSetting.GS1Output.OldValue = device.DeviceSetting.GS1Output.Value = singCodeSettingArray[syncWordsLengh + 84];
                        device.DeviceSetting.CodeID.OldValue = device.DeviceSetting.CodeID.Value = singCodeSettingArray[syncWordsLengh + 86];
                        device.DeviceSetting.MSICheck.OldValue = device.DeviceSetting.MSICheck.Value = singCodeSettingArray[syncWordsLengh + 87];
                        device.DeviceSetting.Codabar_check.OldValue = device.DeviceSetting.Codabar_check.Value = singCodeSettingArray[syncWordsLengh + 88];
                        device.DeviceSetting.Codabar_output_check.OldValue = device.DeviceSetting.Codabar_output_check.Value = singCodeSettingArray[syncWordsLengh + 89];
                        device.DeviceSetting.UPCEToUPCA.OldValue = device.DeviceSetting.UPCEToUPCA.Value = singCodeSettingArray[syncWordsLengh + 90];
                        device.DeviceSetting.UPCE1ToUPCA.OldValue = device.DeviceSetting.UPCE1ToUPCA.Value = singCodeSettingArray[syncWordsLengh + 91];
                        device.DeviceSetting.UPCAsyschar.OldValue = device.DeviceSetting.UPCAsyschar.Value = singCodeSettingArray[syncWordsLengh + 92];
                        device.DeviceSetting.UPCEsyschar.OldValue = device.DeviceSetting.UPCEsyschar.Value = singCodeSettingArray[syncWordsLengh + 93];
                        device.DeviceSetting.UPCE1syschar.OldValue = device.DeviceSetting.UPCE1syschar.Value = singCodeSettingArray[syncWordsLengh + 94];
                        
                        // The request is built by hand: 0x02, the bytes 00 01, a two-byte payload
                        // length, the payload, an XOR checksum and 0x03.
                        var singleCodeSettingArray = new List<byte>();
                        var itemDatas = new List<byte>();
                        // The payload starts with the header 04 20 00 07, and each item then adds
                        // its Command text plus ';' in ASCII. Two items with commands ABCDEF and
                        // GHIJKL add 14 bytes.
                        itemDatas.AddRange(new byte[] { 0x04, 0x20, 0x00, 0x07 });
                        singleCodeSettingArray.AddRange(new byte[] { 0x02, 0x00, 0x01 });
                        // Every item in settingItemBases is requested, so the firmware-gated
                        // groups reach the device only when their checks passed above.
                        foreach (var item in settingItemBases)
                        {
                            Console.WriteLine("item:" + item.Name);
                            // Encoding.ASCII turns any character outside ASCII into '?', so only
                            // ASCII characters of a Command survive into the request.
                            var tlvStringCommands = Encoding.ASCII.GetBytes(item.Command + ";");
                            itemDatas.AddRange(tlvStringCommands);
                        }
                        // The length counts only the payload, header bytes plus commands.
                        // BitConverter writes it in the machine's byte order, which is low byte
                        // first on x86 and x64, so 4 + 14 = 18 bytes becomes 12 00. The ushort
                        // cast wraps a payload longer than 65535 bytes.
                        singleCodeSettingArray.AddRange(BitConverter.GetBytes((ushort)itemDatas.ToArray().Length));
                        // The payload is added after its length, so the length field sits between
                        // the three-byte start and the bytes it counts.
                        singleCodeSettingArray.AddRange(itemDatas.ToArray());
                        //处理一次性异或校验
                        byte checkResult = singleCodeSettingArray[1];
                        // The XOR starts from the byte at index 1 and takes in every later byte,
                        // so the leading 0x02 is left out. For example, 00 01 12 00 04 XOR to
                        // 0x17.
                        for (int i = 2; i < singleCodeSettingArray.ToArray().Length; i++)
                        {
                            checkResult ^= singleCodeSettingArray.ToArray()[i];
                        }
                        // The checksum is appended and then the 0x03 terminator, so the checksum
                        // covers neither itself nor 0x03.
                        singleCodeSettingArray.Add(checkResult);
                        singleCodeSettingArray.Add(0x03);
                        Console.WriteLine("output：" + BitConverter.ToString(singleCodeSettingArray.ToArray()));
                        // The reply goes into its own out variable. The handling below relies only
                        // on the marker test and on the layout of the text.
                        ProcessMessage(singleCodeSettingArray.ToArray(), out byte[] singleCodeReply);
                        // Without a reply no entry matches below, so the queued items keep their values.
                        singleCodeReply ??= new byte[0];

                        // If the reply's dash-separated hex text contains 84-20-00-40 anywhere,
                        // every NumberSettingItem and ComboBoxSettingItem in the list is set to 0.
                        // Items of other types keep their values.
                        if (BitConverter.ToString(singleCodeReply).Contains("84-20-00-40"))
                        {
                            foreach (var item in settingItemBases)
                            {
                                if (item is NumberSettingItem)
                                {
                                    var num = (NumberSettingItem)item;
                                    num.Value = num.OldValue = 0;
                                }
                                else if (item is ComboBoxSettingItem)
                                {
                                    var combo = (ComboBoxSettingItem)item;
                                    combo.Value = combo.OldValue = 0;
                                }
                            }
                        }
                        else
                        {
                            // Otherwise nine leading bytes and two trailing ones are dropped, and
                            // the rest is read as ASCII, trimmed and split on ';'. A payload such
                            // as "ABCDEF12;GHIJKL3;" yields "ABCDEF12", "GHIJKL3" and a final
                            // empty string, which the length test ignores.
                            var receivedSettingData = singleCodeReply.Skip(9).ToArray();
                            var receivedSetting = receivedSettingData.Take(receivedSettingData.Length - 2).ToArray();
                            var receivedStr = Encoding.ASCII.GetString(receivedSetting);
                            receivedStr = receivedStr.Trim();
                            var arrayData = receivedStr.Split(';');

                            // Items are matched to entries by Command text, so the order of
                            // entries in the reply does not matter. An item with no matching entry
                            // keeps its value.
                            foreach (var item in settingItemBases)
                            {
                                if (item is NumberSettingItem)
                                {
                                    var num = (NumberSettingItem)item;
                                    for (int i = 0; i < arrayData.Length; i++)
                                    {
                                        // An entry counts only if it is longer than six characters
                                        // and its first six equal the item's Command, and the rest
                                        // is the value, so "ABCDEF12" gives 12. Every entry is
                                        // checked with no break, so a repeated command keeps its
                                        // last value. int.Parse throws on non-numeric text, and
                                        // the outer catch then makes the whole method return
                                        // false.
                                        if (arrayData[i].Length > 6 && arrayData[i].Substring(0, 6) == num.Command)
                                        {
                                            num.OldValue = num.Value = int.Parse(arrayData[i].Substring(6, arrayData[i].Length - 6));
                                            Console.WriteLine(string.Format("num:{0},num.Value:{1},num.oldValue:{2}", num.Name, num.Value, num.OldValue));
                                        }
                                    }
                                }
                                else if (item is ComboBoxSettingItem)
                                {
                                    var combo = (ComboBoxSettingItem)item;
                                    for (int i = 0; i < arrayData.Length; i++)
                                    {
                                        if (arrayData[i].Length > 6 && arrayData[i].Substring(0, 6) == combo.Command)
                                        {
                                            // byte.TryParse yields 0 when the text is not a whole
                                            // number from 0 to 255, so "ABCDEF300" stores 0
                                            // instead of failing.
                                            byte.TryParse(arrayData[i].Substring(6, arrayData[i].Length - 6), out byte value);
                                            // OldValue is assigned before Value here, the reverse
                                            // of the TLV cases, but both end up holding the same
                                            // byte.
                                            combo.OldValue = combo.Value = value;
                                            // This one combo also sets UPCEANJANsup, overwriting
                                            // the byte read at +19 earlier in this branch.
                                            if (combo.Name == "UPC/EAN/JAN补充条码")
                                            {
                                                device.DeviceSetting.UPCEANJANsup.OldValue = device.DeviceSetting.UPCEANJANsup.Value = value;
                                            }
                                            Console.WriteLine(string.Format("num:{0},num.Value:{1},num.oldValue:{2}", combo.Name, combo.Value, combo.OldValue));
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    //多条码读取设置
                    var codeReadSetCount = 3;
                    // If all three attempts return null, the empty buffer leaves every field
                    // below as it was.
                    var codeReadData = new byte[0];
                    // Up to three sends of GetSingleCodeSetting1, stopping at the first non-null
                    // reply. No text-command exchange follows, so settingItemBases is not used on
                    // this path.
                    while (codeReadSetCount > 0)
                    {
                        byte[] singCodeSettingArray;
                        ProcessMessage(ConstInfo.GetSingleCodeSetting1, out singCodeSettingArray);
                        // A null reply counts as a failed attempt. Any non-null reply ends the
                        // loop, even one too short for the reads below, which then leave the items
                        // alone.
                        if (singCodeSettingArray != null)
                        {
                            codeReadData = singCodeSettingArray;
                            break;
                        }
                        codeReadSetCount--;
                    }

                    // The same offsets as the first branch, ending at +84, so a shorter reply is
                    // not read.
                    if (codeReadData.Length > 84)
                    {
                        var syncWordsLengh = FindFirstByte(codeReadData, 0x02);
                        // These offsets are the same as in the single-code branch. Changing one
                        // list without the other would make the two paths read the same item from
                        // different bytes.
                        device.DeviceSetting.UPC_A.OldValue = device.DeviceSetting.UPC_A.Value = codeReadData[syncWordsLengh + 9];
                        device.DeviceSetting.UPC_E.OldValue = device.DeviceSetting.UPC_E.Value = codeReadData[syncWordsLengh + 10];
                        device.DeviceSetting.UPC_E1.OldValue = device.DeviceSetting.UPC_E1.Value = codeReadData[syncWordsLengh + 11];
                        device.DeviceSetting.EAN8_JAN8.OldValue = device.DeviceSetting.EAN8_JAN8.Value = codeReadData[syncWordsLengh + 12];
                        device.DeviceSetting.EAN13_JAN13.OldValue = device.DeviceSetting.EAN13_JAN13.Value = codeReadData[syncWordsLengh + 13];
                        device.DeviceSetting.ISBN.OldValue = device.DeviceSetting.ISBN.Value = codeReadData[syncWordsLengh + 14];
                        device.DeviceSetting.UPC_A_Check.OldValue = device.DeviceSetting.UPC_A_Check.Value = codeReadData[syncWordsLengh + 15];
                        device.DeviceSetting.UPC_E_Check.OldValue = device.DeviceSetting.UPC_E_Check.Value = codeReadData[syncWordsLengh + 16];
                        device.DeviceSetting.UPC_E1_Check.OldValue = device.DeviceSetting.UPC_E1_Check.Value = codeReadData[syncWordsLengh + 17];
                        device.DeviceSetting.UPCEANJANextend.OldValue = device.DeviceSetting.UPCEANJANextend.Value = codeReadData[syncWordsLengh + 18];
                        device.DeviceSetting.UPCEANJANsup.OldValue = device.DeviceSetting.UPCEANJANsup.Value = codeReadData[syncWordsLengh + 19];
                        device.DeviceSetting.CODE128.OldValue = device.DeviceSetting.CODE128.Value = codeReadData[syncWordsLengh + 20];
                        device.DeviceSetting.GS1_128.OldValue = device.DeviceSetting.GS1_128.Value = codeReadData[syncWordsLengh + 21];
                        device.DeviceSetting.GS1_128output.OldValue = device.DeviceSetting.GS1_128output.Value = codeReadData[syncWordsLengh + 22];
                        device.DeviceSetting.CODE128_outout.OldValue = device.DeviceSetting.CODE128_outout.Value = codeReadData[syncWordsLengh + 23];
                        device.DeviceSetting.CODE39.OldValue = device.DeviceSetting.CODE39.Value = codeReadData[syncWordsLengh + 24];
                        device.DeviceSetting.CODE39_Trioptic.OldValue = device.DeviceSetting.CODE39_Trioptic.Value = codeReadData[syncWordsLengh + 25];
                        device.DeviceSetting.CODE32.OldValue = device.DeviceSetting.CODE32.Value = codeReadData[syncWordsLengh + 26];
                        device.DeviceSetting.CODE32Prefix.OldValue = device.DeviceSetting.CODE32Prefix.Value = codeReadData[syncWordsLengh + 27];
                        device.DeviceSetting.CODE39_Check.OldValue = device.DeviceSetting.CODE39_Check.Value = codeReadData[syncWordsLengh + 28];
                        device.DeviceSetting.CODE39_OutputCheck.OldValue = device.DeviceSetting.CODE39_OutputCheck.Value = codeReadData[syncWordsLengh + 29];
                        device.DeviceSetting.CODE39_Ascii.OldValue = device.DeviceSetting.CODE39_Ascii.Value = codeReadData[syncWordsLengh + 30];
                        device.DeviceSetting.CODE93.OldValue = device.DeviceSetting.CODE93.Value = codeReadData[syncWordsLengh + 31];
                        device.DeviceSetting.CODE11.OldValue = device.DeviceSetting.CODE11.Value = codeReadData[syncWordsLengh + 32];
                        device.DeviceSetting.CODE11_Check.OldValue = device.DeviceSetting.CODE11_Check.Value = codeReadData[syncWordsLengh + 33];
                        device.DeviceSetting.CODE11_Output_Check.OldValue = device.DeviceSetting.CODE11_Output_Check.Value = codeReadData[syncWordsLengh + 34];
                        device.DeviceSetting.I25.OldValue = device.DeviceSetting.I25.Value = codeReadData[syncWordsLengh + 35];
                        device.DeviceSetting.I25Check.OldValue = device.DeviceSetting.I25Check.Value = codeReadData[syncWordsLengh + 36];
                        device.DeviceSetting.I25OutputCheck.OldValue = device.DeviceSetting.I25OutputCheck.Value = codeReadData[syncWordsLengh + 37];
                        device.DeviceSetting.D25.OldValue = device.DeviceSetting.D25.Value = codeReadData[syncWordsLengh + 38];
                        device.DeviceSetting.CODABAR.OldValue = device.DeviceSetting.CODABAR.Value = codeReadData[syncWordsLengh + 39];
                        device.DeviceSetting.Codabar_notis.OldValue = device.DeviceSetting.Codabar_notis.Value = codeReadData[syncWordsLengh + 40];
                        device.DeviceSetting.Codabar_char.OldValue = device.DeviceSetting.Codabar_char.Value = codeReadData[syncWordsLengh + 41];
                        device.DeviceSetting.MSI.OldValue = device.DeviceSetting.MSI.Value = codeReadData[syncWordsLengh + 42];
                        device.DeviceSetting.MSICheckDegit.OldValue = device.DeviceSetting.MSICheckDegit.Value = codeReadData[syncWordsLengh + 43];
                        device.DeviceSetting.MSIOutputCheck.OldValue = device.DeviceSetting.MSIOutputCheck.Value = codeReadData[syncWordsLengh + 44];
                        device.DeviceSetting.MSIAlgorithm.OldValue = device.DeviceSetting.MSIAlgorithm.Value = codeReadData[syncWordsLengh + 45];
                        device.DeviceSetting.C25.OldValue = device.DeviceSetting.C25.Value = codeReadData[syncWordsLengh + 46];
                        device.DeviceSetting.C25Length.OldValue = device.DeviceSetting.C25Length.Value = codeReadData[syncWordsLengh + 47];
                        device.DeviceSetting.M25.OldValue = device.DeviceSetting.M25.Value = codeReadData[syncWordsLengh + 48];
                        device.DeviceSetting.M25Check.OldValue = device.DeviceSetting.M25Check.Value = codeReadData[syncWordsLengh + 49];
                        device.DeviceSetting.M25OutputCheck.OldValue = device.DeviceSetting.M25OutputCheck.Value = codeReadData[syncWordsLengh + 50];
                        device.DeviceSetting.K35.OldValue = device.DeviceSetting.K35.Value = codeReadData[syncWordsLengh + 51];
                        device.DeviceSetting.GS1_DATABAR_OMNI.OldValue = device.DeviceSetting.GS1_DATABAR_OMNI.Value = codeReadData[syncWordsLengh + 52];
                        device.DeviceSetting.GS1_DATABAR_Limited.OldValue = device.DeviceSetting.GS1_DATABAR_Limited.Value = codeReadData[syncWordsLengh + 53];
                        device.DeviceSetting.GS1_DATABAR_Expanded.OldValue = device.DeviceSetting.GS1_DATABAR_Expanded.Value = codeReadData[syncWordsLengh + 54];
                        device.DeviceSetting.OneDimensionalGlobalMaxLength.OldValue = device.DeviceSetting.OneDimensionalGlobalMaxLength.Value = codeReadData[syncWordsLengh + 55];
                        device.DeviceSetting.PDF417.OldValue = device.DeviceSetting.PDF417.Value = codeReadData[syncWordsLengh + 56];
                        device.DeviceSetting.MicroPDF417.OldValue = device.DeviceSetting.MicroPDF417.Value = codeReadData[syncWordsLengh + 57];
                        device.DeviceSetting.DM.OldValue = device.DeviceSetting.DM.Value = codeReadData[syncWordsLengh + 58];
                        device.DeviceSetting.GS1_DM.OldValue = device.DeviceSetting.GS1_DM.Value = codeReadData[syncWordsLengh + 59];
                        device.DeviceSetting.Maxicode.OldValue = device.DeviceSetting.Maxicode.Value = codeReadData[syncWordsLengh + 60];
                        device.DeviceSetting.QR.OldValue = device.DeviceSetting.QR.Value = codeReadData[syncWordsLengh + 61];
                        device.DeviceSetting.GS1_QR.OldValue = device.DeviceSetting.GS1_QR.Value = codeReadData[syncWordsLengh + 62];
                        device.DeviceSetting.MicroQR.OldValue = device.DeviceSetting.MicroQR.Value = codeReadData[syncWordsLengh + 63];
                        device.DeviceSetting.Aztec.OldValue = device.DeviceSetting.Aztec.Value = codeReadData[syncWordsLengh + 64];
                        device.DeviceSetting.HanXin.OldValue = device.DeviceSetting.HanXin.Value = codeReadData[syncWordsLengh + 65];
                        device.DeviceSetting.GridMatrix.OldValue = device.DeviceSetting.GridMatrix.Value = codeReadData[syncWordsLengh + 66];
                        device.DeviceSetting.AztecInverse.OldValue = device.DeviceSetting.AztecInverse.Value = codeReadData[syncWordsLengh + 67];
                        device.DeviceSetting.GMInverse.OldValue = device.DeviceSetting.GMInverse.Value = codeReadData[syncWordsLengh + 68];
                        device.DeviceSetting.HanXinInverse.OldValue = device.DeviceSetting.HanXinInverse.Value = codeReadData[syncWordsLengh + 69];
                        device.DeviceSetting.DMInverse.OldValue = device.DeviceSetting.DMInverse.Value = codeReadData[syncWordsLengh + 70];
                        device.DeviceSetting.GS1_QR_FNC1.OldValue = device.DeviceSetting.GS1_QR_FNC1.Value = codeReadData[syncWordsLengh + 71];
                        device.DeviceSetting.GS1_DM_FNC1.OldValue = device.DeviceSetting.GS1_DM_FNC1.Value = codeReadData[syncWordsLengh + 72];
                        device.DeviceSetting.GS1_AZ_FNC1.OldValue = device.DeviceSetting.GS1_AZ_FNC1.Value = codeReadData[syncWordsLengh + 73];
                        device.DeviceSetting.Mailmark.OldValue = device.DeviceSetting.Mailmark.Value = codeReadData[syncWordsLengh + 74];
                        device.DeviceSetting.US_Postnet.OldValue = device.DeviceSetting.US_Postnet.Value = codeReadData[syncWordsLengh + 75];
                        device.DeviceSetting.US_Planet.OldValue = device.DeviceSetting.US_Planet.Value = codeReadData[syncWordsLengh + 76];
                        device.DeviceSetting.UK_Postal.OldValue = device.DeviceSetting.UK_Postal.Value = codeReadData[syncWordsLengh + 77];
                        device.DeviceSetting.USPS_4CB.OldValue = device.DeviceSetting.USPS_4CB.Value = codeReadData[syncWordsLengh + 78];
                        device.DeviceSetting.Japan_Postal.OldValue = device.DeviceSetting.Japan_Postal.Value = codeReadData[syncWordsLengh + 79];
                        device.DeviceSetting.Australia_Post.OldValue = device.DeviceSetting.Australia_Post.Value = codeReadData[syncWordsLengh + 80];
                        device.DeviceSetting.KIX_CODE.OldValue = device.DeviceSetting.KIX_CODE.Value = codeReadData[syncWordsLengh + 81];
                        device.DeviceSetting.AIMID.OldValue = device.DeviceSetting.AIMID.Value = codeReadData[syncWordsLengh + 82];
                        device.DeviceSetting.OneDimensionalInverse.OldValue = device.DeviceSetting.OneDimensionalInverse.Value = codeReadData[syncWordsLengh + 83];
                        // GS1Output at +84 is the last byte read here. CodeID, MSICheck, the
                        // Codabar check items and the UPC conversion and syschar items are not
                        // assigned on this path.
                        device.DeviceSetting.GS1Output.OldValue = device.DeviceSetting.GS1Output.Value = codeReadData[syncWordsLengh + 84];
                    }
                }

                //读取区域宽容度
                if (ProcessMessage(ConstInfo.GetAreaAimmerOffset, out var getAreaAimmerOffset) && getAreaAimmerOffset != null)
                {
                    // Needs at least 14 bytes, holding two 16-bit values at bytes 9-10 and 11-12.
                    // A missing reply or a shorter one leaves both offset items as they were.
                    if (getAreaAimmerOffset.Length > 13)
                    {
                        // Read in the machine's byte order, which is little-endian on x86 and x64.
                        // Bytes 2C 01 read as 300, and bytes D4 FE read as -300.
                        var xValue = BitConverter.ToInt16(getAreaAimmerOffset, 9);
                        var yValue = BitConverter.ToInt16(getAreaAimmerOffset, 11);
                        // MapToRange is given the raw value and the fixed bounds -1000 and 1000.
                        // Its result, not the raw reply value, is what both Value and OldValue
                        // receive.
                        var xDisplay = MapToRange(xValue, -1000, 1000);
                        var yDislpay = MapToRange(yValue, -1000, 1000);
                        device.DeviceSetting.AreaDecAimmerOffsetX.OldValue = device.DeviceSetting.AreaDecAimmerOffsetX.Value = xDisplay;
                        device.DeviceSetting.AreaDecAimmerOffsetY.OldValue = device.DeviceSetting.AreaDecAimmerOffsetY.Value = yDislpay;
                    }
                }

                //读取传感器参数
                if (ProcessMessage(ConstInfo.GetSensorSetting, out var getSensorSetting) && getSensorSetting != null)
                {
                    Console.WriteLine(BitConverter.ToString(getSensorSetting));
                    // Byte 8 must be 0 and the reply at least 15 bytes long, since Lum reads bytes
                    // 13-14. The model tags in Version choose the items: SX10 uses Expo and Gain,
                    // SD13V uses Expo2 and Gain2, and anything else uses Expo1 and Gain1.
                    if (getSensorSetting.Length > 14 && getSensorSetting[8] == 0)
                    {
                        // Contains matches the tags written into Version from the info reply. A
                        // Version with no tag, including an empty one, lands in the last branch.
                        if (device.Version.Contains("SX10"))
                        {
                            var expoValue = BitConverter.ToInt16(getSensorSetting, 9);
                            device.DeviceSetting.Expo.OldValue = device.DeviceSetting.Expo.Value = expoValue;
                            // device.Settings.Add is called for each item read here, on every pass
                            // through this section.
                            device.Settings.Add(device.DeviceSetting.Expo);
                            var gainValue = BitConverter.ToInt16(getSensorSetting, 11);
                            device.DeviceSetting.Gain.OldValue = device.DeviceSetting.Gain.Value = gainValue;
                            device.Settings.Add(device.DeviceSetting.Gain);
                        }
                        else if (device.Version.Contains("SD13V"))
                        {
                            var expoValue = BitConverter.ToInt16(getSensorSetting, 9);
                            device.DeviceSetting.Expo2.OldValue = device.DeviceSetting.Expo2.Value = expoValue;
                            device.Settings.Add(device.DeviceSetting.Expo2);
                            var gainValue = BitConverter.ToInt16(getSensorSetting, 11);
                            device.DeviceSetting.Gain2.OldValue = device.DeviceSetting.Gain2.Value = gainValue;
                            device.Settings.Add(device.DeviceSetting.Gain2);
                        }
                        else
                        {
                            var expoValue = BitConverter.ToInt16(getSensorSetting, 9);
                            device.DeviceSetting.Expo1.OldValue = device.DeviceSetting.Expo1.Value = expoValue;
                            device.Settings.Add(device.DeviceSetting.Expo1);
                            // For other models, gain comes from two separate bytes, 11 and 12,
                            // combined by MathHelper.CalculateGainFromData instead of being read
                            // as one Int16.
                            var gainValue1 = MathHelper.CalculateGainFromData(getSensorSetting[11], getSensorSetting[12]);
                            device.DeviceSetting.Gain1.OldValue = device.DeviceSetting.Gain1.Value = gainValue1;
                            device.Settings.Add(device.DeviceSetting.Gain1);
                        }

                        // Lum is read for every model once the status and length checks pass.
                        var lumValue = BitConverter.ToInt16(getSensorSetting, 13);
                        device.DeviceSetting.Lum.OldValue = device.DeviceSetting.Lum.Value = lumValue;
                        device.Settings.Add(device.DeviceSetting.Lum);
                    }
                }

                //读取输出数据格式
                if (ProcessMessage(ConstInfo.GetDataFormat, out var getDataFormatData) && getDataFormatData != null)
                {
                    // Byte 8 must be 0 and the reply at least 14 bytes long. That covers the
                    // on/off byte at 9 and the two 16-bit counts at 10-11 and 12-13.
                    if (getDataFormatData[8] == 0 && getDataFormatData.Length > 13)
                    {
                        Console.WriteLine(BitConverter.ToString(getDataFormatData));
                        var dataFormatIsOpen = getDataFormatData[9];
                        var dataFormatStart = BitConverter.ToInt16(getDataFormatData, 10);
                        var dataFormatEndCut = BitConverter.ToInt16(getDataFormatData, 12);
                        device.DeviceSetting.DataFormat.OldValue = device.DeviceSetting.DataFormat.Value = getDataFormatData[9];
                        // When the on/off byte is 0, both counts are stored as 0 whatever the
                        // reply holds; otherwise they come from the reply. For example, 01 05 00
                        // 02 00 from byte 9 onward gives DataFormat 1, head 5 and tail 2 on a
                        // little-endian machine.
                        if (dataFormatIsOpen == 0)
                        {
                            device.DeviceSetting.DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.DataFormatHeadRemoveCharsSetting.Value = 0;
                            device.DeviceSetting.DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.DataFormatTailRemoveCharsSetting.Value = 0;
                        }
                        else
                        {
                            device.DeviceSetting.DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.DataFormatHeadRemoveCharsSetting.Value = dataFormatStart;
                            device.DeviceSetting.DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.DataFormatTailRemoveCharsSetting.Value = dataFormatEndCut;
                        }
                        Console.WriteLine(string.Format("IsOpen:{0},StartData:{1},EndData:{2}", dataFormatIsOpen, dataFormatStart, dataFormatEndCut));
                    }
                }

                //手自动开关
                if (ProcessMessage(ConstInfo.SensorIsMan, out var sensorManIsOpenData) && sensorManIsOpenData != null)
                {
                    Console.WriteLine(BitConverter.ToString(sensorManIsOpenData));
                    // A byte 9 of 0 selects automatic lighting and any other value selects manual
                    // mode, and the two flags are always given opposite values.
                    if (sensorManIsOpenData[8] == 0 && sensorManIsOpenData.Length > 11)
                    {
                        if (sensorManIsOpenData[9] == 0)
                        {
                            device.IsAutoLighting = true; // 开启自动模式  
                            device.IsManualMode = false;
                            // InvalidateRequerySuggested makes WPF query CanExecute again for its
                            // commands, so controls bound to commands that depend on these flags
                            // can refresh.
                            CommandManager.InvalidateRequerySuggested();
                        }
                        else
                        {
                            device.IsManualMode = true;
                            device.IsAutoLighting = false;
                            CommandManager.InvalidateRequerySuggested();
                        }
                    }
                }

                #region hid报文识别相关
                // MessageBuilder assembles each request from the Setting command type and a code
                // byte. 0x40 and 0x41 are for DFM_EN and DFM_Switch, 0x43 with one data byte from
                // 0x30 to 0x33 (ASCII '0' to '3') for the four DFM slots, and 0x2E for
                // HidOverride.
                var getDFM_ENMes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x40, 0x00, 0x01);
                var getDFM_SwitchMes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x41, 0x00, 0x01);
                var getDFM_IndexMes0 = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x43, 0x00, 0x01, new byte[] { 0x30 });
                var getDFM_IndexMes1 = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x43, 0x00, 0x01, new byte[] { 0x31 });
                var getDFM_IndexMes2 = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x43, 0x00, 0x01, new byte[] { 0x32 });
                var getDFM_IndexMes3 = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x43, 0x00, 0x01, new byte[] { 0x33 });
                var getHidOverrideMes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0x2E, 0x00, 0x01);

                // HidOverride is requested first, even though its message is built last. A true
                // return means the reply is not null, and byte 8 must then be 0 for byte 9 to be
                // stored.
                if (ProcessMessage(getHidOverrideMes, out var hidOverrideReply) && hidOverrideReply[8] == 0)
                {
                    device.DeviceSetting.HidOverride.OldValue = device.DeviceSetting.HidOverride.Value = hidOverrideReply[9];
                }

                // DFM_EN and DFM_Switch use the same check: a reply must exist and byte 8 must be
                // 0, and then byte 9 is the value. A failed request leaves the item unchanged.
                if (ProcessMessage(getDFM_ENMes, out var dfmEnReply))
                {
                    Console.WriteLine(BitConverter.ToString(dfmEnReply));
                    if (dfmEnReply[8] == 0)
                    {
                        device.DeviceSetting.DFM_EN.OldValue = device.DeviceSetting.DFM_EN.Value = dfmEnReply[9];
                    }
                }

                if (ProcessMessage(getDFM_SwitchMes, out var dfmSwitchReply))
                {
                    Console.WriteLine(BitConverter.ToString(dfmSwitchReply));
                    if (dfmSwitchReply[8] == 0)
                    {
                        device.DeviceSetting.DFM_Switch.OldValue = device.DeviceSetting.DFM_Switch.Value = dfmSwitchReply[9];
                    }
                }

                if (ProcessMessage(getDFM_IndexMes0, out var dfmIndexReply0))
                {
                    Console.WriteLine(BitConverter.ToString(dfmIndexReply0));
                    if (dfmIndexReply0[8] == 0)
                    {
                        // The DFM text is the reply without its first ten bytes and last two,
                        // decoded as ASCII. A 16-byte reply gives bytes 10 to 13 as a
                        // four-character string, and any byte above 0x7F decodes to '?'.
                        var finalDataArray = dfmIndexReply0.Skip(10).Take(dfmIndexReply0.Length - 12).ToArray();
                        device.DeviceSetting.DFM0.OldValue = device.DeviceSetting.DFM0.Value = Encoding.ASCII.GetString(finalDataArray);
                    }
                }

                // Slots 1 to 3 repeat the slot-0 handling, each with its own request, reply and
                // item. A missing reply for one slot does not stop the next slot from being read.
                if (ProcessMessage(getDFM_IndexMes1, out var dfmIndexReply1))
                {
                    Console.WriteLine(BitConverter.ToString(dfmIndexReply1));
                    if (dfmIndexReply1[8] == 0)
                    {
                        var finalDataArray = dfmIndexReply1.Skip(10).Take(dfmIndexReply1.Length - 12).ToArray();
                        device.DeviceSetting.DFM1.OldValue = device.DeviceSetting.DFM1.Value = Encoding.ASCII.GetString(finalDataArray);
                    }
                }

                if (ProcessMessage(getDFM_IndexMes2, out var dfmIndexReply2))
                {
                    Console.WriteLine(BitConverter.ToString(dfmIndexReply2));
                    if (dfmIndexReply2[8] == 0)
                    {
                        var finalDataArray = dfmIndexReply2.Skip(10).Take(dfmIndexReply2.Length - 12).ToArray();
                        device.DeviceSetting.DFM2.OldValue = device.DeviceSetting.DFM2.Value = Encoding.ASCII.GetString(finalDataArray);
                    }
                }

                if (ProcessMessage(getDFM_IndexMes3, out var dfmIndexReply3))
                {
                    Console.WriteLine(BitConverter.ToString(dfmIndexReply3));
                    if (dfmIndexReply3[8] == 0)
                    {
                        var finalDataArray = dfmIndexReply3.Skip(10).Take(dfmIndexReply3.Length - 12).ToArray();
                        device.DeviceSetting.DFM3.OldValue = device.DeviceSetting.DFM3.Value = Encoding.ASCII.GetString(finalDataArray);
                    }
                }
                #endregion

                //识读后端算法相关配置
                var getOcrMesOCR = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0xF1, 0x00, 0x01);
                // 0xF1 returns the OCR switch as one byte at index 9. 0xF0 returns two bytes from
                // index 9: the template first, then the scan direction.
                var getOcrMes = MessageBuilder.BuildMessage(DeviceCommandType.Setting, 0xF0, 0x00, 0x01);
                if (ProcessMessage(getOcrMesOCR, out var ocrSwitchReply))
                {
                    Console.WriteLine("------------------GetOcr_REQ:" + BitConverter.ToString(ocrSwitchReply));
                    if (ocrSwitchReply[8] == 0)
                    {
                        var finalDataArray = ocrSwitchReply.Skip(9).Take(1).ToArray();
                        device.DeviceSetting.OCR.OldValue = device.DeviceSetting.OCR.Value = finalDataArray[0];
                    }
                }
                if (ProcessMessage(getOcrMes, out var getOcrMesArray))
                {
                    Console.WriteLine("------------------OCR:" + BitConverter.ToString(getOcrMesArray));
                    if (getOcrMesArray[8] == 0)
                    {
                        var finalDataArray = getOcrMesArray.Skip(9).Take(2).ToArray();
                        device.DeviceSetting.OCRTemplate.OldValue = device.DeviceSetting.OCRTemplate.Value = finalDataArray[0];
                        device.DeviceSetting.OCRScanDirection.OldValue = device.DeviceSetting.OCRScanDirection.Value = finalDataArray[1];
                    }
                }
                //特定码制数据遮蔽-二维码数据遮蔽
                if (ProcessMessage(ConstInfo.GetQrMasked, out var qrMasked))
                {
                    Console.WriteLine(BitConverter.ToString(qrMasked));
                    // The masking block is at most 31 bytes, starting at index 9. Byte 0 gives the
                    // number of entries, and each entry is a length byte followed by that many
                    // ASCII bytes. For example, 02 03 41 42 43 01 44 yields "ABC" and "D".
                    var dataArray = qrMasked.Skip(9).Take(31).ToArray();
                    Console.WriteLine(BitConverter.ToString(dataArray));
                    // A count of 0 turns masking off without touching DataMaskingAbleMessages. A
                    // count larger than the remaining 30 bytes can hold stops at the first entry
                    // that does not fit, keeping the entries already added.
                    var counts = dataArray[0];
                    if (counts == 0)
                    {
                        device.DataMaskingEnabled = false;
                    }
                    else
                    {
                        device.DataMaskingEnabled = true;
                        var index = 1;
                        for (var i = 0; i < counts; i++)
                        {
                            if (index >= dataArray.Length) break;
                            var length = dataArray[index++];
                            // Stops when an entry would run past the block. With 31 bytes, a
                            // length byte at index 29 giving 5 would need bytes 30 to 34, so the
                            // loop ends there.
                            if (index + length > dataArray.Length) break;
                            var maskDataArray = new byte[length];
                            Array.Copy(dataArray, index, maskDataArray, 0, length);
                            index += length;
                            var maskText = Encoding.ASCII.GetString(maskDataArray);
                            // Dispatcher.Invoke runs the Add on the dispatcher's thread and blocks
                            // until it finishes, so this method does not continue until the entry
                            // is in the collection.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                // Entries are added to whatever the collection already holds,
                                // because nothing here clears it first.
                                device.DataMaskingAbleMessages.Add(new DataMaskingMessage(maskText));
                            });
                        }
                    }
                    // Reset only when the masking reply arrived, after the entries from the device
                    // have been added.
                    device.DataMaskingChanged = false;
                }

                // The state and the data are checked separately. The raw reply is logged whenever
                // one exists, but it is parsed only with a true state, byte 8 equal to 0 and at
                // least 14 bytes.
                var codeDataFormatState = ProcessMessage(ConstInfo.GetCodeDataFormat, out var data);
                if (data != null)
                {
                    Console.WriteLine("CodeDataFormat:" + BitConverter.ToString(data));
                }
                if (codeDataFormatState && data != null && data[8] == 0 && data.Length > 13)
                {
                    //从tlv报文获取结果数组
                    var tlvData = data.Skip(9).Take(data.Length - 11).ToArray();

                    // tlvData above is the reply without its first nine bytes and last two.
                    // results receives one five-byte record per symbology.
                    List<byte[]> results = new List<byte[]>();
                    var groups = 0;
                    if (FirmwareVersionChecker.IsFirmwareNewer(device.Version, "2.19"))
                    {
                        // Past the 2.19 check, records are six bytes apart and the first byte of
                        // each is skipped. With 126 bytes there are 21 groups, and group i copies
                        // bytes 6i+1 to 6i+5. Each group must be complete, because BlockCopy
                        // throws instead of copying a short tail.
                        groups = (int)Math.Ceiling(tlvData.Length / 6.0);
                        // 循环分割并处理
                        for (int i = 0; i < groups; i++)
                        {
                            int startIndex = i * 6; // 每组的起始索引
                            int lengthToCopy = 5;
                            byte[] groupResult = new byte[lengthToCopy];
                            Buffer.BlockCopy(tlvData, startIndex + 1, groupResult, 0, lengthToCopy);
                            results.Add(groupResult);
                        }
                    }
                    else
                    {
                        // Older firmware packs records back to back in five-byte groups, and
                        // Math.Min trims the last group to what remains. For example, 103 bytes
                        // give 21 groups, the last holding 3 bytes.
                        groups = (int)Math.Ceiling(tlvData.Length / 5.0);
                        // 循环分割并处理
                        for (int i = 0; i < groups; i++)
                        {
                            int startIndex = i * 5; // 每组的起始索引
                            int lengthToCopy = Math.Min(5, tlvData.Length - startIndex); // 确保不超出数组边界
                            byte[] groupResult = new byte[lengthToCopy];
                            Buffer.BlockCopy(tlvData, startIndex, groupResult, 0, lengthToCopy);
                            results.Add(groupResult);
                        }
                    }

                    // Every record is logged as hex before any of them is stored, so the log shows
                    // the whole split even if a later assignment throws.
                    foreach (var item in results)
                    {
                        Console.WriteLine("Result:" + BitConverter.ToString(item));
                    }
                    //Code39
                    device.DeviceSetting.Code39DataFormat.OldValue = device.DeviceSetting.Code39DataFormat.Value = results[0][0];
                    // Each record is a mode byte followed by two 16-bit counts at offsets 1 and 3,
                    // head then tail, in the machine's byte order. For example, the record 00 03
                    // 00 01 00 gives mode 0, head 3 and tail 1.
                    device.DeviceSetting.Code39DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Code39DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[0], 1);
                    device.DeviceSetting.Code39DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Code39DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[0], 3);
                    //Code32
                    device.DeviceSetting.Code32DataFormat.OldValue = device.DeviceSetting.Code32DataFormat.Value = results[1][0];
                    // Records follow the same 21-slot order as the 0E prefix and suffix list, so
                    // results must hold at least 21 records. With fewer, the first missing index
                    // throws, the remaining slots and the final pause are skipped, and result
                    // stays false.
                    device.DeviceSetting.Code32DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Code32DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[1], 1);
                    device.DeviceSetting.Code32DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Code32DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[1], 3);
                    //Code128
                    device.DeviceSetting.Code128DataFormat.OldValue = device.DeviceSetting.Code128DataFormat.Value = results[2][0];
                    device.DeviceSetting.Code128DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Code128DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[2], 1);
                    device.DeviceSetting.Code128DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Code128DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[2], 3);
                    //GS1-128
                    device.DeviceSetting.GS1128DataFormat.OldValue = device.DeviceSetting.GS1128DataFormat.Value = results[3][0];
                    device.DeviceSetting.GS1128DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.GS1128DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[3], 1);
                    device.DeviceSetting.GS1128DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.GS1128DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[3], 3);
                    //Upca
                    device.DeviceSetting.UpcaDataFormat.OldValue = device.DeviceSetting.UpcaDataFormat.Value = results[4][0];
                    device.DeviceSetting.UpcaDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.UpcaDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[4], 1);
                    device.DeviceSetting.UpcaDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.UpcaDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[4], 3);
                    //Upce
                    device.DeviceSetting.UpceDataFormat.OldValue = device.DeviceSetting.UpceDataFormat.Value = results[5][0];
                    device.DeviceSetting.UpceDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.UpceDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[5], 1);
                    device.DeviceSetting.UpceDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.UpceDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[5], 3);
                    //EAN13
                    device.DeviceSetting.EAN13DataFormat.OldValue = device.DeviceSetting.EAN13DataFormat.Value = results[6][0];
                    device.DeviceSetting.EAN13DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN13DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[6], 1);
                    device.DeviceSetting.EAN13DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN13DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[6], 3);
                    //EAN8
                    device.DeviceSetting.EAN8DataFormat.OldValue = device.DeviceSetting.EAN8DataFormat.Value = results[7][0];
                    device.DeviceSetting.EAN8DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN8DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[7], 1);
                    device.DeviceSetting.EAN8DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN8DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[7], 3);
                    //EAN132Digits
                    device.DeviceSetting.EAN132DigitsDataFormat.OldValue = device.DeviceSetting.EAN132DigitsDataFormat.Value = results[8][0];
                    device.DeviceSetting.EAN132DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN132DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[8], 1);
                    device.DeviceSetting.EAN132DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN132DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[8], 3);
                    //EAN135Digits
                    device.DeviceSetting.EAN135DigitsDataFormat.OldValue = device.DeviceSetting.EAN135DigitsDataFormat.Value = results[9][0];
                    device.DeviceSetting.EAN135DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN135DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[9], 1);
                    device.DeviceSetting.EAN135DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN135DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[9], 3);
                    //EAN82Digits
                    device.DeviceSetting.EAN82DigitsDataFormat.OldValue = device.DeviceSetting.EAN82DigitsDataFormat.Value = results[10][0];
                    device.DeviceSetting.EAN82DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN82DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[10], 1);
                    device.DeviceSetting.EAN82DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN82DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[10], 3);
                    //EAN85Digits
                    device.DeviceSetting.EAN85DigitsDataFormat.OldValue = device.DeviceSetting.EAN85DigitsDataFormat.Value = results[11][0];
                    device.DeviceSetting.EAN85DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.EAN85DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[11], 1);
                    device.DeviceSetting.EAN85DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.EAN85DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[11], 3);
                    //Upca2Digits
                    device.DeviceSetting.Upca2DigitsDataFormat.OldValue = device.DeviceSetting.Upca2DigitsDataFormat.Value = results[12][0];
                    device.DeviceSetting.Upca2DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Upca2DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[12], 1);
                    device.DeviceSetting.Upca2DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Upca2DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[12], 3);
                    //Upca5Digits
                    device.DeviceSetting.Upca5DigitsDataFormat.OldValue = device.DeviceSetting.Upca5DigitsDataFormat.Value = results[13][0];
                    device.DeviceSetting.Upca5DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Upca5DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[13], 1);
                    device.DeviceSetting.Upca5DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Upca5DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[13], 3);
                    //Upce2Digits
                    device.DeviceSetting.Upce2DigitsDataFormat.OldValue = device.DeviceSetting.Upce2DigitsDataFormat.Value = results[14][0];
                    device.DeviceSetting.Upce2DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Upce2DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[14], 1);
                    device.DeviceSetting.Upce2DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Upce2DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[14], 3);
                    //Upce5Digits
                    device.DeviceSetting.Upce5DigitsDataFormat.OldValue = device.DeviceSetting.Upce5DigitsDataFormat.Value = results[15][0];
                    device.DeviceSetting.Upce5DigitsDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Upce5DigitsDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[15], 1);
                    device.DeviceSetting.Upce5DigitsDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Upce5DigitsDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[15], 3);
                    //Code93
                    device.DeviceSetting.Code93DataFormat.OldValue = device.DeviceSetting.Code93DataFormat.Value = results[16][0];
                    device.DeviceSetting.Code93DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.Code93DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[16], 1);
                    device.DeviceSetting.Code93DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.Code93DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[16], 3);
                    //i25
                    device.DeviceSetting.I25DataFormat.OldValue = device.DeviceSetting.I25DataFormat.Value = results[17][0];
                    device.DeviceSetting.I25DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.I25DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[17], 1);
                    device.DeviceSetting.I25DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.I25DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[17], 3);
                    //QR
                    device.DeviceSetting.QRDataFormat.OldValue = device.DeviceSetting.QRDataFormat.Value = results[18][0];
                    device.DeviceSetting.QRDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.QRDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[18], 1);
                    device.DeviceSetting.QRDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.QRDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[18], 3);
                    Console.WriteLine(string.Format("value:{0},Heand:{1},tail:{2}", device.DeviceSetting.QRDataFormat.Value, device.DeviceSetting.QRDataFormatHeadRemoveCharsSetting.Value, device.DeviceSetting.QRDataFormatTailRemoveCharsSetting.Value));
                    //DM
                    device.DeviceSetting.DMDataFormat.OldValue = device.DeviceSetting.DMDataFormat.Value = results[19][0];
                    device.DeviceSetting.DMDataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.DMDataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[19], 1);
                    device.DeviceSetting.DMDataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.DMDataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[19], 3);
                    //PDF417
                    device.DeviceSetting.PDF417DataFormat.OldValue = device.DeviceSetting.PDF417DataFormat.Value = results[20][0];
                    // PDF417 is the last record read, and any records after index 20 are ignored.
                    device.DeviceSetting.PDF417DataFormatHeadRemoveCharsSetting.OldValue = device.DeviceSetting.PDF417DataFormatHeadRemoveCharsSetting.Value = BitConverter.ToInt16(results[20], 1);
                    device.DeviceSetting.PDF417DataFormatTailRemoveCharsSetting.OldValue = device.DeviceSetting.PDF417DataFormatTailRemoveCharsSetting.Value = BitConverter.ToInt16(results[20], 3);
                }


                // The one-second pause comes before reporting success.
                Thread.Sleep(1000);
                // Reached only after every read above has run. The empty catch below swallows any
                // exception and leaves result false.
                result = true;
            }
            catch
            {
            }
            finally
            {
                // Every return and exception unsubscribes, so no handler is left on the link.
                if (device.Comm != null) device.Comm.ReceivedData -= receivedDataHandleDelegate;
            }
            // Returns the flag after the finally block has detached the handler.
            return result;
        }
    }
}
