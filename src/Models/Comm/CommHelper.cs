/*
 * Sends commands to a device and reads its replies, either as ASCII echoes or as binary frames.
 * The async text and frame calls all go through one WaitReply. It drains stale bytes, writes,
 * waits a fixed delay, then reads until the line goes quiet; TextAck or FrameAck then turns the
 * bytes into a CommAck. Firmware update and file transfer instead take a Stream from OpenStream
 * and exchange length-framed packets with Exchange before handing the stream to XmodemBuilder. The
 * image grab loop switches between an ImageStreamParse session on the port and the normal link,
 * which it uses to push pending lighting and sensor changes.
 */
using DraraDor.Utils.Builder;
using DraraDor.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DraraDor.Models.Comm
{
    /// <summary>
    /// 指令收发: 旧协议 ASCII 指令 (设备发现), 二进制帧 (串口扫描), 固件升级和 XMODEM 文件传输
    /// </summary>
    public static class CommHelper
    {
        #region 指令收发
        /// <summary>
        /// 旧协议指令帧: STX + ASCII + ETX; 设备以 STX 回显 ACK ETX 应答, 不在配置模式时回 NAK
        /// </summary>
        public static byte[] GetCmdBytes(string cmd)
        {
            // For "16403?" the frame is eight bytes: STX, the six ASCII characters, then ETX.
            // Characters outside ASCII become '?' under Encoding.ASCII.
            return new[] { ConstInfo.STX }.Concat(Encoding.ASCII.GetBytes(cmd)).Append(ConstInfo.ETX).ToArray();
        }

        /// <summary>
        /// 发送旧协议指令, 等待 delayTime 毫秒后读取应答. isText: 应答是不带帧头尾的文本 (版本信息, 序列号),
        /// 文本即 Value; 否则 Value 是回显中指令之后的部分, 如 "16403?" 的应答 "164032" 得 "2"
        /// </summary>
        public static async Task<CommAck> SendCmdWaitAck(this SerialPort port, string cmd, bool isText, CancellationToken token, int delayTime)
        {
            return TextAck(cmd, isText, await WaitReply(port, GetCmdBytes(cmd), token, delayTime).ConfigureAwait(false));
        }

        /// <summary>
        /// TCP twin of the serial overload: it writes with Socket.Send, reads whatever
        /// TcpClient.Available reports, and parses the reply the same way.
        /// </summary>
        public static async Task<CommAck> SendCmdWaitAck(this TcpClient client, string cmd, bool isText, CancellationToken token, int delayTime)
        {
            return TextAck(cmd, isText, await WaitReply(client, GetCmdBytes(cmd), token, delayTime).ConfigureAwait(false));
        }

        /// <summary>
        /// 发送二进制帧 (或唤醒字节 0x10); Value 为应答的 "02-00-01-..." 十六进制文本
        /// </summary>
        public static async Task<CommAck> SendCmdWaitAck(SerialPort port, List<byte> frame, CancellationToken token, int delayTime)
        {
            return FrameAck(await WaitReply(port, frame.ToArray(), token, delayTime).ConfigureAwait(false));
        }

        /// <summary>
        /// 获取设备信息; 另从应答的 TLV 中取 Version (0x21, "a.b.c") 和 Arg (0x23)
        /// </summary>
        public static async Task<CommAck> SendCmdWaitAckDeviceInfo(SerialPort port, List<byte> frame, CancellationToken token, int delayTime)
        {
            // The raw reply is kept because the TLV scan below needs the bytes, while FrameAck
            // only keeps their hex text.
            var reply = await WaitReply(port, frame.ToArray(), token, delayTime).ConfigureAwait(false);
            var ack = FrameAck(reply);
            // TLV 从第 9 字节起, 到 BCC 和 ETX 之前: 标签 1 字节, 长度 1 字节, 值
            int end = reply.Length - 2;
            // end is where BCC begins. A TLV is taken only if its tag, its length and its whole
            // value fit before end; i then steps by 2 + length. Example: a 20-byte reply gives end
            // 18; a TLV at 9 with length 3 uses 9..13, and the next one starts at 14. A short or
            // empty reply skips the loop, leaving Version and Arg unset.
            for (int i = 9; i + 2 <= end && i + 2 + reply[i + 1] <= end; i += 2 + reply[i + 1])
            {
                // A 0x21 tag whose length is not 3 is stepped over without setting Version. A
                // repeated 0x23 tag overwrites Arg, so the last one wins.
                if (reply[i] == 0x21 && reply[i + 1] == 3)
                    ack.Version = $"{reply[i + 2]}.{reply[i + 3]}.{reply[i + 4]}";
                else if (reply[i] == 0x23)
                    ack.Arg = Encoding.ASCII.GetString(reply, i + 2, reply[i + 1]);
            }
            return ack;
        }

        /// <summary>
        /// 同步发送, 返回原始应答, 无应答时返回 null
        /// </summary>
        public static byte[] SendCmdWaitAckOem(SerialPort port, List<byte> frame, CancellationToken token, int delayTime)
        {
            // Blocks the calling thread for at least delayTime milliseconds plus the quiet-line
            // reads. An empty reply becomes null here, whereas the async overloads report Empty.
            var reply = WaitReply(port, frame.ToArray(), token, delayTime).GetAwaiter().GetResult();
            return reply.Length > 0 ? reply : null;
        }

        private static Task<byte[]> WaitReply(SerialPort port, byte[] cmd, CancellationToken token, int delayTime)
        {
            return WaitReply(() => port.Write(cmd, 0, cmd.Length), () =>
            {
                // When BytesToRead is 0, the empty array is returned without calling Read, which
                // would otherwise wait up to the port's ReadTimeout.
                var buf = new byte[port.BytesToRead];
                // Read may return fewer bytes than were reported, so the array is cut to the count
                // actually read.
                return buf.Length > 0 ? buf[..port.Read(buf, 0, buf.Length)] : buf;
            }, token, delayTime);
        }

        private static Task<byte[]> WaitReply(TcpClient client, byte[] cmd, CancellationToken token, int delayTime)
        {
            return WaitReply(() => client.Client.Send(cmd), () =>
            {
                // Receive is called only when Available reports pending bytes, so this read never
                // waits for data.
                var buf = new byte[client.Available];
                return buf.Length > 0 ? buf[..client.Client.Receive(buf)] : buf;
            }, token, delayTime);
        }

        /// <summary>
        /// 丢弃残留数据, 发送, 等待 delayTime 毫秒, 再读取直到数据稳定. 不回到调用线程,
        /// 所以在界面线程上同步等待结果也不会死锁
        /// </summary>
        private static async Task<byte[]> WaitReply(Action send, Func<byte[]> read, CancellationToken token, int delayTime)
        {
            // Bytes already waiting are read and thrown away before sending, so they are not
            // counted in this command's reply.
            read();
            send();
            // WhenAny completes when the delay finishes or is cancelled, without rethrowing, so
            // cancellation cuts the wait short silently. The loop below then stops after one read,
            // and the reply is empty.
            await Task.WhenAny(Task.Delay(delayTime, token)).ConfigureAwait(false);
            var reply = new List<byte>();
            // A reply that arrives in chunks is joined only while the next chunk is already
            // pending after each 10 ms pause. A longer gap ends the reply early, and the rest is
            // dropped by the next call's first read.
            for (var bytes = read(); bytes.Length > 0 && !token.IsCancellationRequested; bytes = read())
            {
                reply.AddRange(bytes);
                await Task.Delay(10).ConfigureAwait(false);
            }
            return reply.ToArray();
        }

        private static CommAck TextAck(string cmd, bool isText, byte[] reply)
        {
            // Value starts as the whole reply decoded as ASCII, which Failure and unframed text
            // replies keep. An empty reply yields Empty with an empty Value.
            var ack = new CommAck { AckType = AckType.Empty, Value = Encoding.ASCII.GetString(reply) };
            if (reply.Length == 0)
                return ack;
            // A NAK byte anywhere in the reply means Failure. It is checked before the frame test,
            // so a framed echo that contains NAK still fails.
            if (reply.Contains(ConstInfo.NAK))
                ack.AckType = AckType.Failure;
            else if (reply.Length > 3 && reply[0] == ConstInfo.STX && reply[^2] == ConstInfo.ACK && reply[^1] == ConstInfo.ETX)
            {
                // 回显去掉指令本身 (读取指令去掉结尾的 ?^&), 剩下的是值
                var echo = Encoding.ASCII.GetString(reply, 1, reply.Length - 3);
                // Example: the 9-byte reply STX "164032" ACK ETX gives the echo "164032" from
                // bytes 1..6. TrimEnd strips any trailing run of ?, ^ and &, so "16403?" becomes
                // "16403".
                var stem = cmd.TrimEnd('?', '^', '&');
                ack.AckType = AckType.Success;
                // If the echo does not start with the trimmed command, the whole echo becomes the
                // Value.
                ack.Value = echo.StartsWith(stem) ? echo.Substring(stem.Length) : echo;
            }
            else
                ack.AckType = isText ? AckType.Success : AckType.Failure;
            return ack;
        }

        private static CommAck FrameAck(byte[] reply)
        {
            // Any non-empty reply that does not start with NAK is Success, whatever its content.
            // An empty reply gives Empty and Value "".
            return new CommAck
            {
                AckType = reply.Length == 0 ? AckType.Empty : reply[0] == ConstInfo.NAK ? AckType.Failure : AckType.Success,
                Value = BitConverter.ToString(reply)
            };
        }
        #endregion

        #region 固件升级和 XMODEM 传输
        /// <summary>
        /// 下载波特率对应的设置帧
        /// </summary>
        private static readonly Dictionary<int, byte[]> BaudFrames = new Dictionary<int, byte[]>
        {
            [9600] = ConstInfo.Baud9600,
            [19200] = ConstInfo.Baud19200,
            [38400] = ConstInfo.Baud38400,
            [57600] = ConstInfo.Baud57600,
            [115200] = ConstInfo.Baud115200,
            [512000] = ConstInfo.Baud512000,
            [921600] = ConstInfo.Baud921600,
            [2000000] = ConstInfo.Baud2M,
        };

        /// <summary>
        /// 固件升级: 进入升级模式, 串口切换到下载波特率, XMODEM-1K 发送文件, 切回 APP.
        /// 返回 0 成功, -1 升级失败, -2 切换升级模式失败, -3 切回 APP 失败, -4 设备与文件不匹配 (设备取消接收),
        /// -5 XMODEM 传输失败, -6 设备无响应. callback(进度, 信息) 在调用线程上回调
        /// </summary>
        public static int UpdateFirmware(CommBase comm, string path, Action<int, string> callback, string communicateType, CommType commType, int baud)
        {
            // Only serial links have a port whose rate can change. For other links serialPort is
            // null, appBaud stays 0, and the rate steps below are skipped.
            var serialPort = (comm as SerialPortComm)?.SerialPort;
            int appBaud = serialPort?.BaudRate ?? 0;
            try
            {
                // The file is read before the link is touched, so a missing file throws into the
                // catch and returns -1 without sending anything.
                byte[] data = File.ReadAllBytes(path);
                var stream = OpenStream(comm);
                if (stream == null)
                    return -6;
                // StartUpdate gets 1000 ms for an answer: no bytes at all means -6, and any first
                // byte other than ACK means -2.
                var ack = Exchange(stream, ConstInfo.StartUpdate, 1000);
                if (ack.Length == 0)
                    return -6;
                if (ack[0] != ConstInfo.ACK)
                    return -2;
                // The rate is switched only when a different rate listed in BaudFrames is asked
                // for. An unlisted baud leaves the transfer at the current rate without error.
                if (serialPort != null && baud != appBaud && BaudFrames.TryGetValue(baud, out var baudFrame))
                {
                    ack = Exchange(stream, baudFrame, 1000);
                    // The device's reply to the baud frame needs at least 9 bytes with byte 8
                    // equal to 0x00 before the local port follows it. Otherwise the result is -2
                    // and the port rate is left as it was.
                    if (ack.Length < 9 || ack[8] != 0x00)
                        return -2;
                    serialPort.BaudRate = baud;
                }
                // A result of -1 from XModem1KSend becomes -4, and any other nonzero code becomes
                // -5.
                int ret = XmodemBuilder.XModem1KSend(stream, data, 0x1A, callback);
                // 传输失败时设备也切回 APP
                ack = Exchange(stream, ConstInfo.BootToApp, 1000);
                if (ret != 0)
                    return ret == -1 ? -4 : -5;
                // Success needs both a clean transfer and a BootToApp reply of more than 8 bytes
                // with byte 8 equal to 0x00; otherwise the result is -3.
                return ack.Length > 8 && ack[8] == 0x00 ? 0 : -3;
            }
            catch (Exception ex)
            {
                // An exception is reported as progress -1 with its message, and the method then
                // returns -1.
                callback?.Invoke(-1, ex.Message);
                return -1;
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the local port
                // goes back to the rate it had on entry.
                if (serialPort != null)
                    serialPort.BaudRate = appBaud;
            }
        }

        /// <summary>
        /// 解码测试: 选择一个文件, 用 XMODEM-1K 发给设备, 返回设备回复的解码信息.
        /// 结束时链路已关闭, 由调用方重新打开
        /// </summary>
        public static async Task<(bool Ok, string Message)> TransferXmodemAsync(CommBase comm, Device device, IProgress<int> progress, CancellationToken token)
        {
            // The file dialog runs on the calling thread; only the file read, the transfer and the
            // reply read move to the thread pool.
            var dlg = new Microsoft.Win32.OpenFileDialog();
            // ShowDialog returns a nullable bool, so both false and null count as no file chosen.
            if (dlg.ShowDialog() != true)
                return (false, ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "未选择文件" : "No file selected");
            return await Task.Run(() =>
            {
                try
                {
                    byte[] data = File.ReadAllBytes(dlg.FileName);
                    var stream = OpenStream(comm);
                    // A link that cannot be opened is reported as a transfer failure with code -6.
                    int ret = stream == null ? -6 : XmodemBuilder.XModem1KSend(stream, data, 0x1A, progress, token);
                    if (ret != 0)
                        return (false, (ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "XMODEM 传输失败: " : "XMODEM transfer failed: ") + ret);
                    var buf = new byte[4096];
                    // Reads up to 4096 bytes with a 3000 ms timeout and decodes them as UTF-8. No
                    // reply still returns Ok with an empty message.
                    int n = comm.ReadBytes(ref buf, buf.Length, 3000, out _);
                    return (true, Encoding.UTF8.GetString(buf, 0, n));
                }
                catch (Exception ex)
                {
                    return (false, ex.Message);
                }
                finally
                {
                    // The link is stopped on every path, including a failed open or an exception.
                    comm.Stop();
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// 打开链路 (TCP 服务端模式最多等 5 秒设备连入), 停止接收事件, 返回收发用的流; 链路不可用时返回 null.
        /// UDP 的应答只经接收线程进入 ReadBytes, 所以 UDP 链路保持接收 (设备的接收事件已由调用方注销)
        /// </summary>
        private static Stream OpenStream(CommBase comm)
        {
            // The result of Start is ignored; only the IsWorking polling below decides whether the
            // link is usable.
            if (!comm.IsWorking)
                comm.Start(out _);
            for (int i = 0; i < 50 && !comm.IsWorking; i++)
                Thread.Sleep(100);
            if (!comm.IsWorking)
                return null;
            if (comm is UdpComm)
                comm.StartRecData();
            else
                comm.StopRecData();
            // Pending received data is cleared so that the first bytes read answer the first frame
            // sent.
            comm.ClearBuffer();
            // Serial and TCP links hand over their own streams. Any other link type, UDP included,
            // is wrapped in CommStream.
            return comm switch
            {
                SerialPortComm serial => serial.SerialPort.BaseStream,
                TcpClientComm tcpClient => tcpClient.TcpClient.GetStream(),
                TcpServerComm tcpServer => tcpServer.SelectedClient.GetStream(),
                _ => new CommStream(comm),
            };
        }

        /// <summary>
        /// 以链路的 WriteBytes/ReadBytes 收发的流 (UDP). 一次读到的数据报多于所需时, 余下的留给下次读; 超时返回 0
        /// </summary>
        private class CommStream : Stream
        {
            private readonly CommBase _comm;
            /// <summary>
            /// Holds bytes from a datagram that a Read could not take yet; these are served before
            /// the link is polled again.
            /// </summary>
            private readonly Queue<byte> _pending = new Queue<byte>();

            public CommStream(CommBase comm) => _comm = comm;

            /// <summary>
            /// Exchange sets this before reading. With the default of 0 the poll loop never runs,
            /// and Read returns 0 at once.
            /// </summary>
            public override int ReadTimeout { get; set; }
            public override bool CanRead => true;
            public override bool CanWrite => true;
            public override bool CanSeek => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (_pending.Count == 0)
                {
                    // 每次只等 5 毫秒, 数据报一到即返回
                    var buf = new byte[4096];
                    int n = 0;
                    // t counts 5 ms per call, so a ReadTimeout of 1000 allows at most 200
                    // ReadBytes calls before giving up.
                    for (int t = 0; n == 0 && t < ReadTimeout; t += 5)
                        n = _comm.ReadBytes(ref buf, buf.Length, 5);
                    foreach (var b in buf[..n])
                        _pending.Enqueue(b);
                }
                int i = 0;
                for (; i < count && _pending.Count > 0; i++)
                    buffer[offset + i] = _pending.Dequeue();
                // Returning 0 on timeout makes Stream.ReadByte return -1, which ends the read loop
                // in Exchange.
                return i;
            }

            /// <summary>
            /// Sends a copy of the requested slice; the link's error output is dropped.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) => _comm.WriteBytes(buffer[offset..(offset + count)], count, out _);
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }

        /// <summary>
        /// 发送一帧, 读取应答: 单字节 (ACK/NAK) 或以 STX 开头的整帧 (长度由帧头 LEN 给出); 超时返回已收到的部分
        /// </summary>
        private static byte[] Exchange(Stream stream, byte[] cmd, int timeout)
        {
            var reply = new List<byte>();
            stream.Write(cmd, 0, cmd.Length);
            // Set before reading: serial and network streams throw on timeout, which is caught
            // below, while CommStream returns 0.
            stream.ReadTimeout = timeout;
            try
            {
                // need starts at 1, so a first byte that is not STX, such as ACK or NAK, ends the
                // read after one byte.
                for (int need = 1; reply.Count < need;)
                {
                    int b = stream.ReadByte();
                    if (b < 0)
                        break;
                    reply.Add((byte)b);
                    // After STX, need is 5 until the header is in, then 5 + LEN + 2, where LEN is
                    // the little-endian value in bytes 3 and 4. Example: bytes 3 and 4 of 05 00
                    // give need 12.
                    if (reply[0] == ConstInfo.STX)
                        need = reply.Count < 5 ? 5 : 7 + (reply[3] | reply[4] << 8);
                }
            }
            catch (TimeoutException) { }
            catch (IOException) { }
            // Partial replies are returned as they are; callers check the length and the bytes
            // themselves.
            return reply.ToArray();
        }
        #endregion

        #region 抓图
        /// <summary>
        /// 抓图: streams the device's images over its serial port (the link is stopped first, since
        /// only one handle may hold the port) and hands each frame to device.ProcessFrame once the
        /// previous one is shown, until the token is cancelled. A PendingLightingMode or
        /// changed sensor values stop the stream, are sent over the link, and the stream starts
        /// again. Before each stream the frame count (device.FrameCount) is set over the open
        /// link. The port is left closed.
        /// </summary>
        public static void GetDebugImage(CommBase comm, CancellationToken token, Device device)
        {
            // The port name is taken while the link still holds the port, before the link is
            // stopped below.
            string portName = comm.GetPortName();
            // 截图帧数: WriteComplexGrabImg2 (模式 2) 加张数, BCC 与 ETX, 同 WriteComplexGrabImgrun
            var grab = ConstInfo.WriteComplexGrabImg2.Append((byte)device.FrameCount).ToList();
            // BCC is the XOR of every byte after STX and is added before ETX. Example: body bytes
            // 0x01 and 0x03 with a count of 0x02 give 0x00.
            grab.Add(grab.Skip(1).Aggregate((byte)0, (bcc, b) => (byte)(bcc ^ b)));
            grab.Add(ConstInfo.ETX);
            while (!token.IsCancellationRequested)
            {
                // 停止抓图 (StopGrabImage) 为模式 0 张数 0, 每次开始前重设
                DeviceHelper.WriteSingleByteCommandNoStartByte(device, grab.ToArray(), out _, 2000);
                // Stops the link each round, after the grab frame has already gone out over it.
                comm.Stop();
                // A fresh parser is made each round, because the previous one's port was closed in
                // the finally block.
                var stream = new ImageStreamParse();
                try
                {
                    // 串口板 (UART) 为 115200 波特率, USB 虚拟串口为高速带流控
                    if (device.CommunicationType == "UART")
                        stream.TTLStart(portName);
                    else
                        stream.Start(portName);
                    // When NeedParameterUpdate ends this loop, control goes to SendImageParameters
                    // and then back to a new grab round.
                    while (!token.IsCancellationRequested && !device.NeedParameterUpdate())
                    {
                        // While ExpectedFrameSize is nonzero, no frames are pulled and the loop
                        // only sleeps.
                        if (device.ExpectedFrameSize == 0)
                        {
                            // Each frame that GetFrames(1) yields goes to device.ProcessFrame in
                            // order.
                            foreach (var frame in stream.GetFrames(1))
                                device.ProcessFrame(frame);
                        }
                        Thread.Sleep(5);
                    }
                }
                finally
                {
                    // 串口已打开 (CanWrite) 时, 启动失败也停止抓图并关闭串口
                    if (stream._serialPort?.CanWrite == true)
                    {
                        // The parser is stopped before the stop frame is written, and the port is
                        // closed afterwards.
                        stream.Stop();
                        stream._serialPort.Write(ConstInfo.StopGrabImage, 0, ConstInfo.StopGrabImage.Length);
                        stream._serialPort.Close();
                    }
                }
                // On cancellation no parameters are sent and the loop ends. Otherwise they are
                // sent, and the grab frame is written again at the start of the next round.
                if (!token.IsCancellationRequested)
                    SendImageParameters(comm, device);
            }
            // If cancellation comes right after SendImageParameters reopened the link, this call
            // stops it.
            comm.Stop();
        }

        private static void SendImageParameters(CommBase comm, Device device)
        {
            // The link was stopped for streaming, so it is reopened here before settings are
            // written; the result of Start is ignored.
            comm.Start(out _);
            // A value of 0 means no lighting change is pending.
            if (device.PendingLightingMode != 0)
            {
                // 1 进入手动模式, 2 自动模式
                byte[] frame = device.PendingLightingMode == 1 ? ConstInfo.InSensorSetting : ConstInfo.OutSensorSetting;
                // Any pending value other than 1 sends OutSensorSetting, and IsAutoLighting is set
                // only for exactly 2.
                DeviceHelper.WriteSingleByteCommandNoStartByte(device, frame, out _, 2000);
                device.IsManualMode = device.PendingLightingMode == 1;
                device.IsAutoLighting = device.PendingLightingMode == 2;
                // Reset to 0 so that the lighting change is sent only once.
                device.PendingLightingMode = 0;
            }
            if (device.IsGainChanged || device.IsExpoChanged || device.IsLumChanged)
            {
                // One SetSensor call covers any mix of the three changed flags, and all three
                // flags are cleared after it.
                DeviceHelper.SetSensor(device, true);
                device.IsGainChanged = device.IsExpoChanged = device.IsLumChanged = false;
            }
        }
        #endregion
    }
}
