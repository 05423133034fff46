/*
 * Sends setting and sensor frames to a Device over its Comm connection and waits for each framed
 * reply. The sending methods attach the static CommBase_ReceivedData handler to
 * device.Comm.ReceivedData, send through CommRecvData, and detach it afterwards. Incoming bytes
 * collect in the shared commRecvBuff and wake SendWait through commRecvEvent. SendWait clears that
 * buffer, writes the command, then re-tests CompleteFrame or another completion test until a whole
 * reply is present or the time runs out. SetDeviceAllSettingValue turns changed items into frames,
 * merges some of them, sends them in order, and only after every reply succeeds copies each Value
 * to OldValue.
 */
using DraraDor.Models.Comm;
using DraraDor.Models.Setting;
using DraraDor.Utils.Builder;
using DraraDor.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// Writes gain, then exposure, then brightness as three separate frames, choosing the gain
        /// and exposure properties by device.Version. OldValue is copied from Value before each
        /// frame is sent. Reply contents are not checked, so the result is true once all three
        /// sends return without an exception. isTempWrite and cmdTimeOut are not read here, and
        /// each wait uses CommRecvData's 2000 ms default.
        /// </summary>
        public static bool SetSensor(this Device device, bool isTempWrite, int cmdTimeOut = 200)
        {
            bool result = false;
            try
            {
                device.Comm.ReceivedData += CommBase_ReceivedData;
                // A version containing "SX10" takes this branch even if it also contains "SD13V",
                // because this test runs first.
                if (device.Version.Contains("SX10"))
                {
                    device.DeviceSetting.Gain.OldValue = device.DeviceSetting.Gain.Value;
                    // The nine fixed header bytes are the same in every sensor frame except the
                    // last one, which selects the value: 0x04 here for gain, 0x03 for exposure and
                    // 0x05 for brightness. The value follows as two bytes, low byte first, then
                    // the check byte and 0x03.
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x04 };
                    byte[] sendDatas_gain = BitConverter.GetBytes((UInt16)device.DeviceSetting.Gain.Value);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_gain);
                    sendList.AddRange(sendDatas_gain);
                    // The check byte is the XOR of every byte from index 1 onward. For a gain of
                    // 100 the header alone XORs to 0x97, and 0x97 ^ 0x64 ^ 0x00 = 0xF3, so the
                    // frame ends F3 03.
                    byte gainBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        gainBcc ^= sendList.ToArray()[i];
                    sendList.Add(gainBcc);
                    sendList.Add(0x03);
                    Console.WriteLine(BitConverter.ToString(sendList.ToArray()));
                    // The reply text is discarded. The frame is written even if no reply arrives
                    // within the wait.
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }
                else if (device.Version.Contains("SD13V"))
                {
                    device.DeviceSetting.Gain2.OldValue = device.DeviceSetting.Gain2.Value;
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x04 };
                    byte[] sendDatas_gain2 = BitConverter.GetBytes((UInt16)device.DeviceSetting.Gain2.Value);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_gain2);
                    sendList.AddRange(sendDatas_gain2);
                    byte gainBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        gainBcc ^= sendList.ToArray()[i];
                    sendList.Add(gainBcc);
                    sendList.Add(0x03);
                    Console.WriteLine(BitConverter.ToString(sendList.ToArray()));
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }
                else
                {
                    device.DeviceSetting.Gain1.OldValue = device.DeviceSetting.Gain1.Value;
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x04 };
                    byte[] sendDatas_gain1 = new byte[2];
                    // Other versions do not send Gain1 as a raw UInt16. The two bytes come from
                    // MathHelper.CalculateDataFromGain, and its first item is placed first in the
                    // frame.
                    var gainValue = MathHelper.CalculateDataFromGain(device.DeviceSetting.Gain1.Value);
                    sendDatas_gain1[0] = gainValue.Item1;
                    sendDatas_gain1[1] = gainValue.Item2;
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_gain1);
                    sendList.AddRange(sendDatas_gain1);
                    byte gainBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        gainBcc ^= sendList.ToArray()[i];
                    sendList.Add(gainBcc);
                    sendList.Add(0x03);
                    Console.WriteLine(BitConverter.ToString(sendList.ToArray()));
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }

                // Exposure uses the same version split as gain, so the same model-specific
                // property pair is written for both.
                if (device.Version.Contains("SX10"))
                {
                    device.DeviceSetting.Expo.OldValue = device.DeviceSetting.Expo.Value;
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x03 };

                    byte[] sendDatas_expo = BitConverter.GetBytes((UInt16)device.DeviceSetting.Expo.Value);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_expo);
                    sendList.AddRange(sendDatas_expo);
                    byte expoBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        expoBcc ^= sendList.ToArray()[i];
                    sendList.Add(expoBcc);
                    sendList.Add(0x03);
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }
                else if (device.Version.Contains("SD13V"))
                {
                    device.DeviceSetting.Expo2.OldValue = device.DeviceSetting.Expo2.Value;
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x03 };

                    byte[] sendDatas_expo2 = BitConverter.GetBytes((UInt16)device.DeviceSetting.Expo2.Value);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_expo2);
                    sendList.AddRange(sendDatas_expo2);
                    byte expoBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        expoBcc ^= sendList.ToArray()[i];
                    sendList.Add(expoBcc);
                    sendList.Add(0x03);
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }
                else
                {
                    device.DeviceSetting.Expo1.OldValue = device.DeviceSetting.Expo1.Value;
                    List<byte> sendList = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x03 };

                    byte[] sendDatas_expo1 = BitConverter.GetBytes((UInt16)device.DeviceSetting.Expo1.Value);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(sendDatas_expo1);
                    sendList.AddRange(sendDatas_expo1);
                    byte expoBcc = sendList[1];
                    for (int i = 2; i < sendList.ToArray().Length; i++)
                        expoBcc ^= sendList.ToArray()[i];
                    sendList.Add(expoBcc);
                    sendList.Add(0x03);
                    CommRecvData(sendList.ToArray(), out string strData, ref device);
                }
                // Brightness uses the single Lum property for every version.
                device.DeviceSetting.Lum.OldValue = device.DeviceSetting.Lum.Value;
                List<byte> sendList1 = new List<byte> { 0x02, 0x00, 0x01, 0x06, 0x00, 0x00, 0x94, 0x00, 0x05 };

                byte[] sendDatas_lum = BitConverter.GetBytes((UInt16)device.DeviceSetting.Lum.Value);
                if (!BitConverter.IsLittleEndian)
                    Array.Reverse(sendDatas_lum);
                sendList1.AddRange(sendDatas_lum);
                byte lumBcc = sendList1[1];
                for (int i = 2; i < sendList1.ToArray().Length; i++)
                    lumBcc ^= sendList1.ToArray()[i];
                sendList1.Add(lumBcc);
                sendList1.Add(0x03);
                CommRecvData(sendList1.ToArray(), out string strData1, ref device);

                // This detach runs only when no exception was thrown. On an exception the catch
                // logs the stack trace and the method returns false.
                device.Comm.ReceivedData -= CommBase_ReceivedData;
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception:" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Reads exposure, gain and brightness with one ConstInfo.GetSensorSetting request and
        /// stores each into both Value and OldValue, so the values read count as unchanged. The
        /// result is true whenever no exception occurs, even if no usable reply arrived.
        /// </summary>
        public static bool GetSensor(this Device device, bool isTempWrite, int cmdTimeOut = 200)
        {
            bool result = false;
            try
            {
                device.Comm.ReceivedData += CommBase_ReceivedData;
                var data = CommRecvData(ConstInfo.GetSensorSetting, out byte[] datas, ref device);
                Console.WriteLine(BitConverter.ToString(datas)+ "==========================================");
                // datas is never null here, because CommRecvData replaces a timeout with an empty
                // array. data is false for that empty reply.
                if (data && datas!=null)
                {
                    Console.WriteLine(BitConverter.ToString(datas));
                    // The length is checked first, then byte 8 of the reply for 0x00, so a
                    // short reply is not read.
                    if (datas.Length > 14 && datas[8] == 0x00)
                    {
                        // The reply values are little-endian Int16 at offsets 9, 11 and 13.
                        // Reading the brightness at 13 needs at least 15 bytes.
                        int expoValue = BitConverter.ToInt16(datas, 9);
                        device.DeviceSetting.Expo.OldValue = device.DeviceSetting.Expo.Value = expoValue;
                        int gainValue = BitConverter.ToInt16(datas, 11);
                        device.DeviceSetting.Gain.OldValue = device.DeviceSetting.Gain.Value = gainValue;
                        int lumValue = BitConverter.ToInt16(datas, 13);
                        device.DeviceSetting.Lum.OldValue = device.DeviceSetting.Lum.Value= lumValue;
                        Console.WriteLine(string.Format("Expo:{0},Gain:{1},Lum:{2}", expoValue, gainValue,lumValue));
                    }
                }
                device.Comm.ReceivedData -= CommBase_ReceivedData;
                result = true;
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Sends a caller-built frame. The result is true when any complete frame comes back; its
        /// status byte is not examined. cmdTimeOut is not passed on, so the wait is 2000 ms.
        /// </summary>
        public static bool SetCmd(this Device device, byte[] bytes, int cmdTimeOut = 200)
        {
            bool result = false;
            try
            {
                device.Comm.ReceivedData += CommBase_ReceivedData;

                if (!CommRecvData(bytes, out string strData, ref device))
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
                device.Comm.ReceivedData -= CommBase_ReceivedData;
            }
            catch { }

            return result;
        }

        /// <summary>
        /// CommRecvData 等待的接收缓冲, 由 CommBase_ReceivedData 填入
        /// </summary>
        static readonly List<byte> commRecvBuff = new List<byte>();
        /// <summary>
        /// Signalled by CommBase_ReceivedData after every append and waited on by SendWait. Because
        /// it is an AutoResetEvent, each Set releases one wait, and SendWait then re-tests the
        /// buffer. Like commRecvBuff it is static, so it is shared by every Device.
        /// </summary>
        static readonly AutoResetEvent commRecvEvent = new AutoResetEvent(false);

        /// <summary>
        /// GetSensor、SetCmd 等订阅的接收处理: 收到的数据放入 CommRecvData 等待的缓冲
        /// </summary>
        static void CommBase_ReceivedData(object sender, byte[] bytes)
        {
            // The lock is needed because the receive thread appends while SendWait reads and
            // clears the same list. Set comes after the append so the woken waiter sees the new
            // bytes.
            lock (commRecvBuff) commRecvBuff.AddRange(bytes);
            commRecvEvent.Set();
        }

        /// <summary>
        /// 发送一帧并在 timeOut 毫秒内等待一帧完整应答; 超时返回 false, datas 为空
        /// </summary>
        static bool CommRecvData(byte[] cmd, out byte[] datas, ref Device device, int timeOut = 2000)
        {
            // Only device.Comm is used from device. A null result from SendWait, on timeout or
            // write failure, becomes an empty array, so callers never get null.
            datas = SendWait(device.Comm, cmd, commRecvBuff, commRecvEvent, timeOut, CompleteFrame) ?? new byte[0];
            return datas.Length > 0;
        }

        /// <summary>
        /// 同上, 应答为 "02-01-01-..." 十六进制文本
        /// </summary>
        static bool CommRecvData(byte[] cmd, out string strData, ref Device device, int timeOut = 2000)
        {
            var received = CommRecvData(cmd, out byte[] datas, ref device, timeOut);
            strData = BitConverter.ToString(datas);
            return received;
        }

        /// <summary>
        /// 清空接收缓冲后发送 cmd, 在 timeOut 毫秒内等待 complete 从缓冲中取出一条完整应答; 超时或发送失败返回 null.
        /// 缓冲由接收线程填入, 每次填入后 received 置位
        /// </summary>
        static byte[] SendWait(CommBase comm, byte[] cmd, List<byte> buff, AutoResetEvent received, int timeOut, Func<List<byte>, byte[]> complete)
        {
            // Clearing the buffer and resetting the event before the write keeps bytes or a signal
            // left from an earlier exchange from completing this wait.
            lock (buff) buff.Clear();
            received.Reset();
            // Any non-zero return from WriteBytes is treated as a failed send, and nothing is
            // waited for.
            if (comm.WriteBytes(cmd, cmd.Length, out _) != 0) return null;
            var watch = Stopwatch.StartNew();
            while (true)
            {
                lock (buff)
                {
                    // complete runs inside the lock and only reads the list. Bytes stay in the
                    // buffer until the next SendWait clears them.
                    var reply = complete(buff);
                    if (reply != null) return reply;
                }
                // The remaining time shrinks on each pass. With timeOut 2000 and 1500 ms elapsed,
                // the next wait lasts at most 500 ms, and a partial frame simply loops back for
                // another test.
                var left = timeOut - watch.ElapsedMilliseconds;
                if (left <= 0) return null;
                received.WaitOne((int)left);
            }
        }

        /// <summary>
        /// 缓冲中的第一帧: 自第一个 STX 起, LEN (第 3、4 字节, 低位在前) 给出总长 LEN+7; 未收全时返回 null
        /// </summary>
        static byte[] CompleteFrame(List<byte> buff)
        {
            // Bytes before the first 0x02 are ignored. Five bytes from start are required so that
            // index start + 4 exists.
            int start = buff.IndexOf(0x02);
            if (start < 0 || buff.Count < start + 5) return null;
            // For the sensor frames, bytes 3 and 4 are 06 00, giving 6 + 7 = 13. That matches 9
            // header bytes, 2 value bytes, the check byte and 0x03.
            int total = (buff[start + 3] | buff[start + 4] << 8) + 7;
            // While fewer than total bytes have arrived, null tells SendWait to keep waiting.
            return buff.Count >= start + total ? buff.GetRange(start, total).ToArray() : null;
        }

        /// <summary>
        /// 发送一条以 "-" 分隔的十六进制帧 (如 "02-01-01-04-00-00-94-00-01-91-03", 按钮项的 Command), output 为应答文本.
        /// 收到应答且状态字节为 0 时返回 true
        /// </summary>
        public static bool WriteSingleSettingValue(this Device device, string command, out string output, int timeOut = 200)
        {
            output = null;
            try
            {
                // Dashes become spaces before HexStringToByteArray parses the text. Any exception,
                // including one from parsing or a null command, gives false with output left null.
                return WriteSingleByteCommandNoStartByte(device, HexStringToByteArray(command.Replace("-", " ")), out output, timeOut);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送一帧, 不先发唤醒字节 0x10 (ConstInfo.startByte); output 为应答文本. 收到应答且状态字节为 0 时返回 true
        /// </summary>
        public static bool WriteSingleByteCommandNoStartByte(this Device device, byte[] cmd, out string output, int timeOut = 200)
        {
            output = null;
            try
            {
                device.Comm.ReceivedData += CommBase_ReceivedData;
                // A timeout returns false and leaves output null, and the finally block still
                // detaches the handler.
                if (!CommRecvData(cmd, out byte[] reply, ref device, timeOut)) return false;
                output = BitConverter.ToString(reply);
                // Byte 8 is the status byte. A complete frame shorter than 9 bytes, such as one
                // whose length field is 0 and which is 7 bytes long, makes this index throw, and
                // the catch returns false.
                return reply[8] == 0x00;
            }
            catch
            {
                return false;
            }
            finally
            {
                device.Comm.ReceivedData -= CommBase_ReceivedData;
            }
        }

        /// <summary>
        /// 进入 (enter) 或退出 BOOT 模式的帧: DeviceSetting.ToBoot 的命令, 或 ConstInfo.BootToApp
        /// </summary>
        public static byte[] GetBootModeFrame(this Device device, bool enter)
        {
            // ToBoot.Command is stored as dash-separated hex, the same form
            // WriteSingleSettingValue accepts.
            return enter ? HexStringToByteArray(device.DeviceSetting.ToBoot.Command.Replace("-", " ")) : ConstInfo.BootToApp;
        }

        /// <summary>
        /// 写入改动过的设置 (Value != OldValue), 每帧等待应答 (状态字节 0), 全部成功后 OldValue = Value.
        /// 每项的帧与设置码相同 (GetSettingFrame); 条码参数、ASCII 项与前后缀块的记录各合为一帧; 传感器参数由 SetSensor 写入.
        /// isTemp: 之后发送旧协议的临时保存指令 ConstInfo.TempSaveSettingCmd. 应答超时 device.TestCmdTimeOut
        /// </summary>
        public static bool SetDeviceAllSettingValue(this Device device, bool isTemp)
        {
            var ds = device.DeviceSetting;
            try
            {
                // 传感器参数不在 AllSettingItems 中
                if ((ds.Expo.Value != ds.Expo.OldValue || ds.Gain.Value != ds.Gain.OldValue || ds.Lum.Value != ds.Lum.OldValue
                    || ds.Expo1.Value != ds.Expo1.OldValue || ds.Gain1.Value != ds.Gain1.OldValue
                    || ds.Expo2.Value != ds.Expo2.OldValue || ds.Gain2.Value != ds.Gain2.OldValue) && !SetSensor(device, isTemp))
                {
                    return false;
                }

                var changed = new List<SettingItemBase>();
                var frames = new List<byte[]>();
                // 输出通道和串口参数最后写, 写后设备可能不再从这个连接应答
                var lastFrames = new List<byte[]>();
                // Distinct keeps an item listed more than once from being framed twice.
                foreach (var item in ds.AllSettingItems.Distinct())
                {
                    bool isChanged = false;
                    if (item is NumberSettingItem numberSetting)
                    {
                        isChanged = numberSetting.Value != numberSetting.OldValue;
                    }
                    else if (item is ComboBoxSettingItem comboBox)
                    {
                        isChanged = comboBox.Value != comboBox.OldValue;
                    }
                    else if (item is TextSettingItem textSetting && textSetting.Value != textSetting.OldValue)
                    {
                        // 文本项只写前缀、后缀和报文识别模版; 追加前后缀与汇总项的值不下发
                        var (_, prefix, suffix) = ds.GetPreAfter(textSetting.Specialdata);
                        isChanged = item == prefix || item == suffix || item.Command == "0x43";
                    }
                    if (!isChanged)
                        continue;
                    // A null frame means GetSettingFrame has no frame for the item. The item is
                    // skipped and kept out of changed, so its OldValue stays as it was.
                    var frame = GetSettingFrame(ds, item);
                    if (frame == null)
                        continue;
                    changed.Add(item);
                    // For the 0x0E form, frame byte 9 selects the mode item and byte 10 holds its
                    // value. For 0x0B, 0xFF selects it and byte 9 holds the value. The mode is
                    // added to changed so its OldValue is committed with the rest.
                    if (frame[6] == 0x0B || frame[6] == 0x0E)
                    {
                        // 前后缀模式由前后缀是否为空得出, 记下写入的标识
                        var (mode, _, _) = ds.GetPreAfter(frame[6] == 0x0E ? frame[9] : (byte)0xFF);
                        mode.Value = frame[6] == 0x0E ? frame[10] : frame[9];
                        changed.Add(mode);
                    }
                    var list = item.Command == "0x11" || item.Command == "0x02" ? lastFrames : frames;
                    // An identical frame produced by another item is queued only once.
                    if (!list.Any(f => f.SequenceEqual(frame)))
                        list.Add(frame);
                }
                // Appending lastFrames after all the other frames makes those writes the last ones
                // sent.
                frames.AddRange(lastFrames);
                // 条码参数 (04 20 00 04)、ASCII 项 (04 20 00 06) 与前后缀块 (04 0E) 的记录各合为一帧, 同读取的应答
                var sendFrames = new List<byte[]>();
                foreach (var frame in frames)
                {
                    // Only a new frame with byte 6 of 0x20 or 0x0E can merge, and only into a
                    // queued frame with the same bytes 6 and 8. All other frames are queued as
                    // they are.
                    int same = sendFrames.FindIndex(f => (frame[6] == 0x20 || frame[6] == 0x0E) && f[6] == frame[6] && f[8] == frame[8]);
                    if (same < 0)
                        sendFrames.Add(frame);
                    else
                        sendFrames[same] = MessageBuilder.BuildMessage(DeviceCommandType.Setting, frame[6], 0x00, frame[8],
                            sendFrames[same].Skip(9).Take(sendFrames[same].Length - 11).Concat(frame.Skip(9).Take(frame.Length - 11)).ToArray());
                }

                device.Comm.ReceivedData += CommBase_ReceivedData;
                try
                {
                    foreach (var frame in sendFrames)
                    {
                        // The first frame that times out or returns a non-zero status stops the
                        // send. Later frames are not sent and no OldValue is committed, so a later
                        // call resends every changed item.
                        if (!CommRecvData(frame, out byte[] reply, ref device, device.TestCmdTimeOut) || reply[8] != 0x00)
                        {
                            return false;
                        }
                    }
                    if (isTemp)
                    {
                        // 旧协议指令 STX 文本 ETX, 应答 STX 回显 ACK ETX; 不在配置模式时应答 NAK, 则进入配置模式 (P999999) 再发, 之后退出
                        byte[] Legacy(string cmd) => SendWait(device.Comm, CommHelper.GetCmdBytes(cmd), commRecvBuff, commRecvEvent,
                            device.TestCmdTimeOut, b => b.Contains(ConstInfo.NAK) || b.Count > 0 && b[b.Count - 1] == ConstInfo.ETX ? b.ToArray() : null);
                        var ack = Legacy(ConstInfo.TempSaveSettingCmd);
                        if (ack != null && ack.Contains(ConstInfo.NAK))
                        {
                            // The same command is sent before and after the retry, and the replies
                            // to those two sends are ignored. Only the ack of the repeated
                            // temporary save is checked.
                            Legacy(ConstInfo.EnterExitConfigModeCmd);
                            ack = Legacy(ConstInfo.TempSaveSettingCmd);
                            Legacy(ConstInfo.EnterExitConfigModeCmd);
                        }
                        // A valid ack has at least three bytes with ACK just before the final
                        // byte, as in STX, echo, ACK, ETX. A timeout leaves ack null and the
                        // method returns false.
                        if (ack == null || ack.Length < 3 || ack[ack.Length - 2] != ConstInfo.ACK)
                        {
                            return false;
                        }
                    }
                }
                finally
                {
                    // The finally detaches the handler on every path out of the sending block,
                    // including the early returns.
                    device.Comm.ReceivedData -= CommBase_ReceivedData;
                }

                // Reached only after every frame, and the temporary save when requested, has
                // succeeded.
                foreach (var item in changed)
                {
                    if (item is NumberSettingItem n) n.OldValue = n.Value;
                    else if (item is ComboBoxSettingItem c) c.OldValue = c.Value;
                    else if (item is TextSettingItem t) t.OldValue = t.Value;
                }
                return true;
            }
            catch (Exception ex)
            {
                // An exception gives false with no OldValue committed.
                Console.WriteLine("SetDeviceAllSettingValue:" + ex.Message);
                return false;
            }
        }
    }
}
