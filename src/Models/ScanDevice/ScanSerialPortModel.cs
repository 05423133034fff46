/*
 * Probes one serial port for a scanner by stepping through combinations of stop bits, data bits,
 * parity and baud rate, pinging at each, and, once a ping is answered, querying the device's
 * identity, OEM JSON and output channel to build a Device. Scan narrows each list to a single
 * value when the matching ScanSerialPortSetting entry is not "All", sets MaxProgress to the number
 * of combinations and advances Progress once per combination it leaves without a result. A
 * background thread looks up the port's vendor id meanwhile; only the APP/UVC path joins it,
 * before choosing the communication type. The first recognised device goes to AddDeviceAction on
 * the UI dispatcher and ends the scan, and ExtractMiddleData cuts the JSON payload out of the OEM
 * reply frame.
 */
using DraraDor.Models.Comm;
using DraraDor.Utils.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

namespace DraraDor.Models.ScanDevice
{
    /// <summary>
    /// Name, inherited from the base, is used as the port name, and CancellationTokenSource,
    /// Progress, MaxProgress, Message, DeviceCnt, IsScanning and AddDeviceAction are the shared
    /// state that Scan reads and updates.
    /// </summary>
    public class ScanSerialPortModel : ScanModelBase
    {
        /// <summary>
        /// Must be set before Scan runs, because Scan reads its four fields before the try block,
        /// so a null here ends Scan with an exception that nothing catches.
        /// </summary>
        public ScanSerialPortSetting ScanSetting { get; set; }

        /// <summary>
        /// Wraps SerialPortHelper.GetVendorId. Scan compares the returned string against fixed hex
        /// ids after joining the lookup thread.
        /// </summary>
        string GetVendorId(string portName)
        {
            return SerialPortHelper.GetVendorId(portName);
        }

        /// <summary>
        /// Returns the bytes from index 9 up to, but not including, the byte just before the last
        /// ETX. For example, a 20-byte frame whose last ETX sits at index 18 gives matchEnd 17 and
        /// copies indexes 9 to 16, which is 8 bytes. An ETX at index 10 gives a zero-length result.
        /// </summary>
        public byte[] ExtractMiddleData(byte[] data)
        {
            // Frames shorter than 10 bytes cannot hold anything past the fixed 9-byte prefix, so
            // they give an empty array rather than a negative length.
            if (data == null || data.Length < 10)
            {
                return new byte[0];
            }

            int startIndex = 9;

            // Using the last occurrence means an ETX value that appears inside the payload does
            // not cut it short.
            int endIndex = Array.LastIndexOf(data, ConstInfo.ETX);
            // An ETX at or before the start index, or no ETX at all (-1), leaves no room for a
            // payload.
            if (endIndex <= startIndex)
            {
                return new byte[0];
            }
            int matchEnd = endIndex - 1;

            // 计算结果数组长度
            int resultLength = matchEnd - startIndex;
            byte[] result = new byte[resultLength];

            // 复制中间数据
            Array.Copy(data, startIndex, result, 0, resultLength);

            return result;
        }

        /// <summary>
        /// Runs synchronously on the calling thread and blocks on each async helper with
        /// GetAwaiter().GetResult(). Every exit path sets IsScanning to false except two: a
        /// cancellation caught by the outer catch, and a cancellation return inside the
        /// device-building lambda, after which the lines following that lambda still run.
        /// </summary>
        public override void Scan()
        {

            string vid = "";
            // Looking up the manufacturer can be slow, so it runs on a background thread that does
            // not keep the process alive. Its result is only read after vidThread.Join.
            Thread vidThread = new Thread(() =>
            {
                vid = GetVendorId(Name);

            })
            { IsBackground = true }; vidThread.Start();


            // Progress restarts at zero on every scan. MaxProgress is set later, once the
            // combination lists are final.
            Progress = 0;

            var settings = ScanSetting;
            var cancellationToken = CancellationTokenSource.Token;
            string portName = Name;

            // Baud rates are tried in this order in the innermost loop, so the common rates are
            // probed first at each line setting.
            int[] baudRates = { 115200, 9600, 256000, 512000, 921600, 38400, 57600, 19200, 4800, 2400 };
            Parity[] parities = { Parity.None, Parity.Odd, Parity.Even, Parity.Mark, Parity.Space };
            int[] dataBits = { 8, 7 };
            // 1.5 stop bits are left out: drivers take them only with 5 data bits, and setting them
            // with the 7 or 8 tried here throws and ends the whole scan.
            StopBits[] stopBits = { StopBits.One, StopBits.Two };

            // A selection such as "9600 bps" becomes 9600. These conversions run before the try
            // block, so text that does not parse throws out of Scan.
            if (settings.BaudRate != "All")
            {
                baudRates = new int[] { Convert.ToInt32(settings.BaudRate.Replace(" bps", "")) };
            }

            if (settings.Parity != "All")
            {
                // Tries the five Parity values by their enum names, None through Space, and keeps
                // the first whose name appears in the selection text. If none matches, all five
                // stay in the list.
                for (int i = 0; i < 5; i++)
                {
                    Parity p = (Parity)i;
                    if (settings.Parity.Contains(p.ToString()))
                    {
                        parities = new Parity[] { p };
                        break;
                    }
                }
            }

            if (settings.DataBits != "All")
            {
                // A selection such as "8位" has its unit character removed and parses to 8.
                dataBits = new int[] { Convert.ToInt32(settings.DataBits.Replace("位", "")) };
            }

            if (settings.StopBits != "All")
            {
                // The number maps straight onto the StopBits enum, where 1 is One and 2 is Two. A
                // selection of "2位" gives StopBits.Two.
                int bits = Convert.ToInt32(settings.StopBits.Replace("位", ""));
                stopBits = new StopBits[] { (StopBits)bits };
            }

            // This is one progress step per combination. With every setting on "All" it is 10 * 5
            // * 2 * 2 = 200.
            MaxProgress = baudRates.Length * parities.Length * dataBits.Length * stopBits.Length;

            // The port is opened once, and each combination is applied by changing the properties
            // of the open port, not by reopening it.
            SerialPort port = new SerialPort();
            string exceptionMessage = null;
            bool deviceFound = false;
            try
            {
                port.PortName = portName;
                // It opens with SerialPort's default line settings, so the flush below reads at
                // those settings, before any combination is applied.
                port.Open();

                // 清空残留数据
                try
                {
                    port.ReadTimeout = 500; // 设置为短超时
                    // When no stale bytes are waiting, Read times out after 500 ms and throws. The
                    // empty catch swallows that, so the flush never aborts the scan.
                    port.Read(new byte[2048], 0, 2048); // 丢弃残留数据
                }
                catch
                {
                }

                // Nesting order is stop bits, then data bits, then parity, then baud rate, so all
                // baud rates are swept before the parity changes.
                foreach (var stopBit in stopBits)
                {
                    port.StopBits = stopBit;

                    foreach (var dataBit in dataBits)
                    {
                        port.DataBits = dataBit;

                        foreach (var parity in parities)
                        {
                            port.Parity = parity;

                            foreach (var baudRate in baudRates)
                            {
                                port.BaudRate = baudRate;
                                // DTR is asserted before each probe.
                                port.DtrEnable = true;

                                Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? $"正在扫描({baudRate},{parity},{dataBit},{stopBit})......" : $"Scanning({baudRate},{parity},{dataBit},{stopBit})......";
                                int pingRetry = 5;
                                // The loop makes up to six attempts, because the counter is tested
                                // before it is decremented. A success on attempt k (from 1 to 5)
                                // leaves pingRetry at 6 - k. A success on the sixth attempt leaves
                                // it at 0. Running out of attempts leaves it at -1.
                                do
                                {
                                    // The last argument is 1920000 divided by the baud rate in
                                    // integer arithmetic, so it shrinks as speed rises. 9600 gives
                                    // 200, 115200 gives 16, and 921600 gives 2.
                                    var pingAck = CommHelper.SendCmdWaitAck(port, ConstInfo.startByte.ToList(), cancellationToken, 1920000 / baudRate).GetAwaiter().GetResult();
                                    if (pingAck.AckType == AckType.Success)
                                    {
                                        Console.WriteLine("ack.Value:" + pingAck.Value);
                                        break;
                                    }
                                    // On cancellation the port is closed and Scan returns without
                                    // touching Message or IsScanning.
                                    if (cancellationToken.IsCancellationRequested) { port.Close(); return; }
                                } while (pingRetry-- > 0);
                                // The identity query runs only when one of the attempts was
                                // answered, which leaves the counter at 0 or more.
                                if (pingRetry >= 0)
                                {
                                    {
                                        int infoRetry = 5;
                                        // The do loop always runs at least once, so this initial
                                        // value is always replaced by a real reply before it is
                                        // read.
                                        CommAck deviceInfo = new CommAck();
                                        do
                                        {
                                            // Up to six attempts, as with the ping. When all fail,
                                            // deviceInfo keeps the last unsuccessful reply and its
                                            // Value is still parsed below.
                                            deviceInfo = CommHelper.SendCmdWaitAckDeviceInfo(port, ConstInfo.GetDeviceMes.ToList(), cancellationToken, 1920000 / baudRate).GetAwaiter().GetResult();
                                            System.Console.WriteLine("deviceInfo.value" + deviceInfo.Value);
                                            // Cancellation is checked before success, so a
                                            // successful reply that arrives together with a
                                            // cancellation still closes the port and exits.
                                            if (cancellationToken.IsCancellationRequested)
                                            {
                                                port.Close();
                                                return;
                                            }
                                            if (deviceInfo.AckType == AckType.Success)
                                            {
                                                break;
                                            }
                                        } while (infoRetry-- > 0);
                                        {
                                            string mes = "";
                                            string ackHex = deviceInfo.Value;

                                            {

                                                // A null reply skips identification entirely, and
                                                // the loop moves on to Progress++ and the next
                                                // combination.
                                                if (ackHex != null)
                                                {
                                                    // The reply is dash-separated hex text. For example,
                                                    // "0A-1B" becomes "0A1B" and then the bytes 0x0A and
                                                    // 0x1B. An odd trailing character is dropped by the
                                                    // halving. A non-hex pair throws, and the outer
                                                    // catch handles that.
                                                    ackHex = ackHex.Replace("-", "");
                                                    byte[] ackBytes = new byte[ackHex.Length / 2];
                                                    for (int i = 0; i < ackBytes.Length; i++)
                                                    {
                                                        ackBytes[i] = Convert.ToByte(ackHex.Substring(i * 2, 2), 16);
                                                    }
                                                    // Captures either "FM" followed by letters, digits,
                                                    // dashes or dots, or "V" followed by a dotted number
                                                    // and a letter suffix. The "FM" branch also swallows
                                                    // any such characters that directly follow it.
                                                    string pattern = @"(FM[0-9A-Za-z-.]+|V[0-9]+(\.[0-9]+)*[A-Za-z]+)";
                                                    foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(Encoding.UTF8.GetString(ackBytes), pattern))
                                                    {

                                                        // Matches are joined with no separator. Text "xx
                                                        // FM1-2 V1.2APP" gives mes "FM1-2V1.2APP", and later
                                                        // checks search this joined string.
                                                        mes += match.Value;
                                                    }

                                                    // Only replies that contain one of these three
                                                    // tokens count as a device. Any other reply falls
                                                    // through, and the sweep continues with the next
                                                    // combination.
                                                    if (mes.Contains("BOOT") || mes.Contains("UVC") || mes.Contains("APP"))
                                                    {
                                                        // The Device is built and queried on this scan
                                                        // thread; only adding it to the list runs on the UI
                                                        // thread. A return inside this lambda only leaves
                                                        // the lambda, so the lines after it still run and
                                                        // then leave Scan.
                                                        new Action(() =>
                                                        {
                                                            // The device keeps a reference to this port object,
                                                            // and the finally block below also closes that same
                                                            // port.
                                                            Device device = new Device()
                                                            {
                                                                CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.串口 : CommType.SERIALPORT,
                                                                Comm = new SerialPortComm() { SerialPort = port },
                                                            };
                                                            // The order of these checks sets precedence: UVC
                                                            // wins over BOOT, and BOOT wins over APP, when
                                                            // several tokens are present.
                                                            if (mes.Contains("UVC"))
                                                            {
                                                                device.CommunicateType = "UVC";
                                                                device.CommType = CommType.Camera;
                                                            }
                                                            else if (mes.Contains("BOOT"))
                                                            {
                                                                device.CommunicateType = "BOOT";
                                                                device.CommType = CommType.Camera;
                                                            }
                                                            else
                                                            {
                                                                device.CommunicateType = "APP";
                                                            }

                                                            Console.WriteLine("========================================="+mes);

                                                            string devType = "";
                                                            string hwVer = "";
                                                            string fwVer = "";
                                                            string factoryDesc = "";
                                                            string serialNo = "";

                                                            // This helper is used without awaiting, and its
                                                            // result is treated as a byte array.
                                                            var oemReply = CommHelper.SendCmdWaitAckOem(port, ConstInfo.GetOemMes.ToList(), cancellationToken, 1920000 / baudRate);

                                                            bool parsedSuccess = false;
                                                            // Byte 8 of the OEM reply must be zero for the
                                                            // payload to be parsed. Otherwise the five fields
                                                            // stay empty and parsedSuccess stays false.
                                                            if (oemReply != null && oemReply.Length > 8 && oemReply[8] == 0x00)
                                                            {
                                                                try{
                                                                var jsonBytes = ExtractMiddleData(oemReply);
                                                                var jsonString = Encoding.UTF8.GetString(jsonBytes);
                                                                Console.WriteLine("Omes:" + BitConverter.ToString(jsonBytes));
                                                                // A missing key makes the indexer return null, and
                                                                // ToString then throws. Fields read before the
                                                                // missing key keep their values. For example, when
                                                                // only FWVer is missing, devType and hwVer are set,
                                                                // fwVer stays "", and parsedSuccess stays false.
                                                                JObject jsonObject = JObject.Parse(jsonString);

                                                                // 方式1：遍历所有属性
                                                                foreach (JProperty prop in jsonObject.Properties())
                                                                {
                                                                    Console.WriteLine($"{prop.Name}: {prop.Value}");
                                                                }

                                                                // 方式2：直接访问特定字段
                                                                devType = jsonObject["DevType"].ToString();
                                                                hwVer = jsonObject["HWVer"].ToString();
                                                                fwVer = jsonObject["FWVer"].ToString();
                                                                factoryDesc = jsonObject["FactoryDesc"].ToString();
                                                                serialNo = jsonObject["SerialNo"].ToString();
                                                                parsedSuccess = true;
                                                                    

                                                                    Console.WriteLine($"\n单独获取字段值：");
                                                                    Console.WriteLine($"DevType: {devType}");
                                                                    Console.WriteLine($"HWVer: {hwVer}");
                                                                    Console.WriteLine($"FWVer: {fwVer}");
                                                                } catch(Exception e)
                                                                {
                                                                    Console.WriteLine("e:" + e.StackTrace);
                                                                }
                                                                
                                                            }



                                                            // The APP token takes precedence here even when UVC
                                                            // or BOOT is also in mes. It picks the suffix branch
                                                            // rather than the type.
                                                            int index = mes.IndexOf("APP");

                                                            // This is the default firmware string, used when no
                                                            // model-specific branch below overwrites it. With
                                                            // the OEM fields empty it becomes "--".
                                                            device.Firmware = devType + "-" + hwVer + "-" + fwVer;
                                                            device.DeviceType = factoryDesc;
                                                            device.SerialNumber = serialNo;
                                                            if (index != -1)
                                                            {
                                                                
                                                                // 截取 APP 之后的内容
                                                                if (mes.Contains("100G"))
                                                                {
                                                                    // The suffix is whatever follows "APP" in mes. For
                                                                    // mes "FMX-100G V1.0APP-2", the suffix is "-2", so
                                                                    // Version becomes "SX10-2" and Firmware becomes
                                                                    // devType, "-", hwVer, then "-2". When no branch
                                                                    // matches, Version is left as it was.
                                                                    device.Version = "SX10" + mes.Substring(index + "APP".Length);
                                                                    device.Firmware = devType + "-" + hwVer + mes.Substring(index + "APP".Length);
                                                                }
                                                                else if (mes.Contains("030G"))
                                                                {
                                                                    device.Version = "SX13" + mes.Substring(index + "APP".Length);
                                                                    device.Firmware = devType + "-" + hwVer + mes.Substring(index + "APP".Length);
                                                                }
                                                                else if (mes.Contains("FM8413U20-100-01"))
                                                                {
                                                                    device.Version = "H100" + mes.Substring(index + "APP".Length);
                                                                    device.Firmware = devType + "-" + hwVer + mes.Substring(index + "APP".Length);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Unlike the APP branch, this substring starts at
                                                                // the token itself, so "UVC" or "BOOT" stays in the
                                                                // result. For example, mes "...-030-...BOOTx" gives
                                                                // the Version "SX13-BOOTx".
                                                                int tokenIndex = 0;
                                                                if (mes.Contains("UVC"))
                                                                {
                                                                    tokenIndex = mes.IndexOf("UVC");
                                                                }else
                                                                {
                                                                    tokenIndex = mes.IndexOf("BOOT");
                                                                }
                                                                // Both a "100G" and a "-100-" marker select SX10,
                                                                // and the 100 check comes before the 030 check.
                                                                if (mes.Contains("100G") || mes.Contains("-100-"))
                                                                {
                                                                    device.Version = "SX10-" + mes.Substring(tokenIndex);
                                                                    device.Firmware = devType + "-" + hwVer + mes.Substring(tokenIndex);
                                                                }
                                                                else if (mes.Contains("030G") || mes.Contains("-030-"))
                                                                {
                                                                    device.Version = "SX13-" + mes.Substring(tokenIndex);
                                                                    device.Firmware = devType + "-" + hwVer + mes.Substring(tokenIndex);
                                                                }

                                                            }
                                                            Console.WriteLine("device.Version:" + device.Version);

                                                            // With parsed OEM data, the full version copies
                                                            // Firmware. Otherwise it falls back to the identity
                                                            // reply's Version and Arg joined by a dash.
                                                            if (parsedSuccess)
                                                            {
                                                                device.FullVersion = device.Firmware;
                                                            }
                                                            else
                                                            {
                                                                device.FullVersion = deviceInfo.Version + "-" + deviceInfo.Arg;
                                                            }

                                                            var closed = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "-关闭" : "-Closed";
                                                            // The name carries a closed marker, in line with the
                                                            // port being closed when the scan finishes.
                                                            device.CommName = port.PortName + closed;
                                                            // BOOT devices are added right away. They skip the
                                                            // second ping, the output-channel query and the
                                                            // vendor-id join, so CommunicationType is never set
                                                            // for them.
                                                            if (mes.Contains("BOOT"))
                                                            {
                                                                DeviceCnt++;
                                                                Progress = MaxProgress;
                                                                // Invoke is synchronous, so the device is already in
                                                                // the list when deviceFound is set and the lambda
                                                                // returns.
                                                                App.Current.Dispatcher.Invoke(() => AddDeviceAction?.Invoke(device));
                                                                deviceFound = true;
                                                                Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? $"扫描完成! 共扫描到 {DeviceCnt} 个设备." : $"Scan complete! Found {DeviceCnt} device in total.";
                                                                IsScanning = false;
                                                                return;
                                                            }


                                                            // This ping's result is not checked. The
                                                            // output-channel query below runs whether or not any
                                                            // of these attempts succeeded.
                                                            int retry = 5;
                                                            do
                                                            {
                                                                var pingAck = CommHelper.SendCmdWaitAck(port, ConstInfo.startByte.ToList(), cancellationToken, 1920000 / baudRate).GetAwaiter().GetResult();
                                                                if (pingAck.AckType == AckType.Success)
                                                                {
                                                                    Console.WriteLine("ack.Value:" + pingAck.Value);
                                                                    break;
                                                                }
                                                                if (cancellationToken.IsCancellationRequested)
                                                                {
                                                                    port.Close();
                                                                    return;
                                                                }
                                                            } while (retry-- > 0);
                                                            {
                                                                var output = CommHelper.SendCmdWaitAck(port, ConstInfo.GetOutPutChannel.ToList(), cancellationToken, 1920000 / baudRate).GetAwaiter().GetResult().Value;
                                                                Console.WriteLine("OutPutChan:" + output);

                                                                // Field 9 of the dash-separated hex reply is the
                                                                // output interface code. A code not listed here
                                                                // keeps the CommType set above.
                                                                // A short or empty reply (timeout) gives no code.
                                                                switch (output.Split('-').ElementAtOrDefault(9))
                                                                {
                                                                    case "00":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.USB键盘 : CommType.USBKEYBOARD;
                                                                        break;
                                                                    case "01":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.串口 : CommType.SERIALPORT;
                                                                        break;
                                                                    case "02":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.HID : CommType.USBHID;
                                                                        break;
                                                                    case "12":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.USB虚拟Com : CommType.USBVIRTUALSERIALPORT;
                                                                        break;
                                                                    case "22":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.HUB透传 : CommType.HUBTRANSMISSION;
                                                                        break;
                                                                    case "32":
                                                                        device.CommType = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? CommType.UARTHID透传 : CommType.UARTHIDTRANSMISSION;
                                                                        break;
                                                                }

                                                            }
                                                            // Blocks until the vendor lookup started at the top
                                                            // of Scan finishes, because vid is only safe to read
                                                            // after Join.
                                                            vidThread.Join();
                                                            // The vendor id string picks the label. Any id not
                                                            // listed here, including an empty result, gives the
                                                            // serial-port label.
                                                            if (vid == "10C4"){device.CommunicationType = "UART";}
                                                            else if (vid == "246C" || vid == "37B4") { device.CommunicationType = "USB VCom"; }
                                                            else
                                                            {device.CommunicationType = "串口";}


                                                            DeviceCnt++;
                                                            // Jumping Progress to its maximum marks the bar
                                                            // complete even though combinations remain untried.
                                                            Progress = MaxProgress;
                                                            App.Current.Dispatcher.Invoke(() => AddDeviceAction?.Invoke(device));
                                                            deviceFound = true;
                                                            return;
                                                        }).Invoke();
                                                        // This runs after the lambda returns, on both the
                                                        // found path and the cancellation path inside it, so
                                                        // the found-count message and IsScanning = false are
                                                        // set either way.
                                                        Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? $"扫描完成! 共扫描到 {DeviceCnt} 个设备." : $"Scan complete! Found {DeviceCnt} device in total.";
                                                        IsScanning = false;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                                // 刷新进度
                                Progress++;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An error is only reported if no device was added. Once a device has been added,
                // a later failure is silently ignored.
                if (!deviceFound) exceptionMessage = ex.Message;
            }
            finally
            {
                // 关闭串口
                port.Close();
            }

            // An exception message, recorded only when no device was added, takes the place of the
            // device count in the final message.
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                // After a cancellation the error is not reported, and IsScanning is left unchanged
                // here.
                if (!cancellationToken.IsCancellationRequested)
                {
                    Message = "扫描完成! " + exceptionMessage;
                    Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? $"扫描完成! " + exceptionMessage + "." : "Scan complete!" + exceptionMessage + ".";
                    IsScanning = false;
                }
            }
            else
            {
                // This is also reached when the sweep finishes without a match, and it then
                // reports the current DeviceCnt, which can be zero.
                Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? $"扫描完成! 共扫描到 {DeviceCnt} 个设备." : $"Scan complete! Found {DeviceCnt} device in total.";
                IsScanning = false;
            }
        }
    }

    /// <summary>
    /// Holds the user's line-setting choices for the serial scan. Each list offers "All" followed
    /// by the keys of a ConstInfo dictionary, and each chosen value raises a change notification
    /// through SetProperty.
    /// </summary>
    public class ScanSerialPortSetting : Utils.Mvvm.ObservableObject
    {
        public System.Collections.Generic.List<string> BaudRateList { get; set; }
        private string _baudRate;
        public string BaudRate
        {
            get => _baudRate;
            set => SetProperty(ref _baudRate, value);
        }

        public System.Collections.Generic.List<string> ParityList { get; set; }
        private string _parity;
        public string Parity
        {
            get => _parity;
            set => SetProperty(ref _parity, value);
        }

        public System.Collections.Generic.List<string> DataBitsList { get; set; }
        private string _dataBits;
        public string DataBits
        {
            get => _dataBits;
            set => SetProperty(ref _dataBits, value);
        }

        public System.Collections.Generic.List<string> StopBitsList { get; set; }
        private string _stopBits;
        public string StopBits
        {
            get => _stopBits;
            set => SetProperty(ref _stopBits, value);
        }

        public System.Collections.Generic.List<string> SelectedNames
        {
            get;
            set;
        } = new System.Collections.Generic.List<string>();
        public ScanSerialPortSetting()
        {
            // "All" is put first so that FirstOrDefault makes it the default. Scan treats "All" as
            // sweeping every value, so a fresh setting probes every combination.
            BaudRateList = new System.Collections.Generic.List<string>()
            {
                "All",
            };
            // Scan parses the chosen key, not the dictionary value, so these keys must be text
            // that Scan can parse, such as a number followed by " bps" for baud rates.
            BaudRateList.AddRange(ConstInfo.BaudRateDic.Keys);
            BaudRate = BaudRateList.FirstOrDefault();
            System.Console.WriteLine("BaudRate:" + BaudRate);

            ParityList = new System.Collections.Generic.List<string>()
            {
                "All",
            };
            // Scan looks for a Parity enum name inside the chosen key, so a key that contains none
            // of those names falls back to all parities.
            ParityList.AddRange(ConstInfo.ParityDic.Keys);
            Parity = ParityList.FirstOrDefault();
            System.Console.WriteLine("Parity:" + Parity);

            DataBitsList = new System.Collections.Generic.List<string>()
            {
                "All",
            };
            // Data-bit keys are parsed as numbers once the "位" unit character is removed.
            DataBitsList.AddRange(ConstInfo.DataBitsDic.Keys);
            DataBits = DataBitsList.FirstOrDefault();
            System.Console.WriteLine("DataBits:" + DataBits);

            StopBitsList = new System.Collections.Generic.List<string>()
            {
                "All",
            };
            // Stop-bit keys are parsed the same way, and the number is cast straight to the
            // StopBits enum.
            StopBitsList.AddRange(ConstInfo.StopBitsDic.Keys);
            StopBits = StopBitsList.FirstOrDefault();
            System.Console.WriteLine("StopBits:" + StopBits);
        }
    }
}
