/*
 * Looks for devices on the network, using up to three probing modes that ScanSetting switches on.
 * The first sends a query over UDP to each port and collects what UdpManager gathers. The second
 * listens as a TCP server on each port. The third pings every host in the local /24 and tries a
 * TCP connection to each port of the hosts that answer. Every TCP peer found goes through
 * TcpClientConnected, which queries the device and hands a new Device to AddDeviceAction on the UI
 * dispatcher. Progress is counted against MaxProgress, CancellationTokenSource stops every wait
 * and loop, and the finally block stops both managers.
 */
using DraraDor.Models.Comm;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows;

namespace DraraDor.Models.ScanDevice
{
    public class ScanNetWorkModel : ScanModelBase
    {
        /// <summary>
        /// Must be set before Scan runs. It is read only at the start, and a null value throws at
        /// the port-range line, which is outside the try, so the exception reaches the caller.
        /// </summary>
        public ScanNetWorkSetting ScanSetting { get; set; }
        /// <summary>
        /// Blocks the calling thread for every wait, ping and connect. A full scan therefore takes
        /// about 5 s per UDP port, 10 s per TCP-server port, and up to 1 s per ping plus one
        /// connect per port for each host that answers.
        /// </summary>
        public override void Scan()
        {
            Progress = 0;
            var setting = ScanSetting;
            var cancellationToken = CancellationTokenSource.Token;
            // Both bounds are inclusive. For example, MinPort 9000 and MaxPort 9002 give 3 ports,
            // and with all three modes enabled MaxProgress is 3 + 3 + 3 × 254 = 768.
            int portRange = setting.MaxPort - setting.MinPort + 1;
            int totalProgress = 0;
            if (setting.CanScanUdp)
                totalProgress += portRange;
            if (setting.CanScanTcpClient)
                totalProgress += portRange;
            if (setting.CanScanTcpServer)
                totalProgress += portRange * 254;

            MaxProgress = totalProgress;

            string err = null;

            // UdpManager is static, so a client left open by an earlier scan on any instance is
            // closed before this scan starts.
            UdpManager.UdpClient?.Close();
            // Created before the try so the finally block can always call Stop on it, whichever
            // modes ran.
            var tcpServerManager = new DraraDor.Models.Comm.TcpServerManager();

            try
            {
                // UDP
                if (setting.CanScanUdp)
                {
                    // Name is treated as this machine's IPv4 address here and again when the
                    // subnet is derived below.
                    UdpManager.LocalIp = Name;
                    UdpManager.Start();
                    for (var port = setting.MinPort; port <= setting.MaxPort; port++)
                    {
                        Message = $"正在扫描(设备通讯类型: UDP, 端口: {port})......";
                        UdpManager.RemotePort = port;
                        UdpManager.SendData(CommHelper.GetCmdBytes(ConstInfo.GetCommTypeCmd));
                        try
                        {
                            // When the scan is cancelled, the delay throws. The empty catch
                            // swallows that exception, and the check that follows ends the port
                            // loop.
                            Task.Delay(5000, cancellationToken).GetAwaiter().GetResult();
                        }
                        catch { }
                        if (cancellationToken.IsCancellationRequested)
                            break;
                        // Devices that UdpManager collected during the wait are copied into new
                        // Device objects on the UI thread, and then cleared so the next port does
                        // not report them again.
                        if (UdpManager.DevicesDic.Any())
                        {
                            foreach (var device in UdpManager.DevicesDic.Values)
                            {
                                App.Current.Dispatcher.Invoke(() =>
                                {
                                    DeviceCnt++;
                                    AddDeviceAction?.Invoke(new Device().CopyFromOther(device));
                                });
                            }
                            UdpManager.DevicesDic.Clear();
                        }
                        // Advances once per port, whether or not a device answered.
                        Progress++;
                    }
                    UdpManager.Stop();
                }
                // TCP服务端
                if (setting.CanScanTcpClient)
                {
                    // The handler is attached before any Start so that clients arriving on the
                    // first port are already handled. Because the manager is passed as sender,
                    // TcpClientConnected records these devices as TCP-client connections.
                    tcpServerManager.Ip = Name;
                    tcpServerManager.ClientConnected += TcpClientConnected;
                    for (var port = setting.MinPort; port <= setting.MaxPort; port++)
                    {
                        Message = $"正在扫描(设备通讯类型: TcpClient, 端口: {port})......";
                        tcpServerManager.Port = port;
                        // Listens on each port for 10 s in turn. Devices that connect during that
                        // window are handled through the event.
                        tcpServerManager.Start();
                        try
                        {
                            Task.Delay(10000, cancellationToken).GetAwaiter().GetResult();
                        }
                        catch { }
                        if (cancellationToken.IsCancellationRequested)
                            break;
                        Progress++;
                    }
                    tcpServerManager.Stop();
                    tcpServerManager.ClientConnected -= TcpClientConnected;
                }
                // TCP客户端
                if (setting.CanScanTcpServer)
                {
                    // The first three octets of Name form the subnet prefix. For Name "a.b.c.20",
                    // the candidates run from a.b.c.1 to a.b.c.255, and a.b.c.20 is skipped.
                    var ipArr = Name.Split('.');
                    Console.WriteLine("name:" + Name);
                    foreach (var ip in ipArr)
                    {
                        Console.WriteLine("IP:" + ip);
                    }

                    // A single Ping is reused for every host. Hosts that do not answer within 1000
                    // ms are skipped without advancing Progress.
                    var ping = new Ping();
                    for (int i = 1; i <= 255; i++)
                    {
                        string remoteIp = $"{ipArr[0]}.{ipArr[1]}.{ipArr[2]}.{i}";
                        Console.WriteLine("remoteIp:" + remoteIp);
                        if (remoteIp == Name)
                            continue;
                        Message = "正在扫描(设备通讯类型: TcpServer, 远端Ip: " + remoteIp + ")......";
                        PingReply reply = ping.Send(remoteIp, 1000, new byte[128]);
                        Console.WriteLine("remoteIP" + remoteIp + $"reply.Status{reply.Status}");
                        if (reply.Status != IPStatus.Success)
                            continue;
                        for (var port = setting.MinPort; port <= setting.MaxPort; port++)
                        {
                            Console.WriteLine("setting.MinPort:" + setting.MinPort + "setting.MaxPort:" + setting.MaxPort);
                            Message = $"正在扫描(设备通讯类型: TcpServer, 远端Ip: {remoteIp}, 端口: {port})......";
                            Console.WriteLine($"正在扫描(设备通讯类型: TcpServer, 远端Ip: {remoteIp}, 端口: {port})......");
                            try
                            {
                                using var tcpClient = new TcpClient(AddressFamily.InterNetwork);//IPv4, 远端地址按 "ip:port" 拆分
                                // The connect is synchronous. A refused or unreachable port
                                // throws, and the catch moves on to the next port. The probe
                                // connection is closed when this block is left either way; the
                                // device's own link connects again when it is opened.
                                tcpClient.Connect(remoteIp, port);
                                // The null sender sends TcpClientConnected into its other branch,
                                // which records the device as a TCP-server connection with the
                                // remote address and port.
                                TcpClientConnected(null, tcpClient);
                            }
                            catch { }
                            // This break leaves only the port loop. The check after the loop is
                            // what ends the host loop.
                            if (cancellationToken.IsCancellationRequested)
                                break;
                            Progress++;
                        }
                        if (cancellationToken.IsCancellationRequested)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that escape the mode loops land here. Per-port connect failures
                // and cancelled delays are caught inside those loops.
                if (!string.IsNullOrEmpty(ex.Message))
                    err = ex.Message;
            }
            finally
            {
                // Both managers are stopped and the handler is detached on every path, including
                // after an exception or cancellation.
                UdpManager.Stop();
                tcpServerManager.Stop();
                tcpServerManager.ClientConnected -= TcpClientConnected;
            }

            if (!string.IsNullOrEmpty(err))
            {
                Console.WriteLine("err:" + err);
                // When the scan was cancelled and an error occurred, Message and IsScanning are
                // left as they are. Without an error, the completion message with DeviceCnt is
                // shown even after a cancellation.
                if (!cancellationToken.IsCancellationRequested)
                {
                    Message = "扫描完成! " + err;
                    IsScanning = false;
                }
            }
            else
            {
                Message = $"扫描完成! 共扫描到 {DeviceCnt} 个设备.";
                IsScanning = false;
            }
        }
        /// <summary>
        /// Runs the query sequence on one connected client. It asks for the communication type
        /// (code), and if the first answer is not Success it retries once. After a Failure answer
        /// it sends the config-mode command with a 2000 ms delay before the second query. Codes "4"
        /// and "5" skip the serial-number and version queries. A device is added only if the last
        /// type query succeeded. Cancellation is turned into an exception, and every exception,
        /// including endpoint parsing errors, is swallowed by the outer catch, so the handler
        /// returns silently.
        /// </summary>
        private void TcpClientConnected(object sender, TcpClient client)
        {
            var cancellationToken = CancellationTokenSource.Token;
            try
            {
                var commTypeAck = CommHelper.SendCmdWaitAck(client, ConstInfo.GetCommTypeCmd, false, cancellationToken, delayTime: 200).GetAwaiter().GetResult();
                if (cancellationToken.IsCancellationRequested)
                    throw new Exception();
                if (commTypeAck.AckType != AckType.Success)
                {
                    if (commTypeAck.AckType == AckType.Failure)
                        CommHelper.SendCmdWaitAck(client, ConstInfo.EnterExitConfigModeCmd, true, cancellationToken, delayTime: 2000).GetAwaiter().GetResult();
                    if (cancellationToken.IsCancellationRequested)
                        throw new Exception();
                    commTypeAck = CommHelper.SendCmdWaitAck(client, ConstInfo.GetCommTypeCmd, false, cancellationToken, delayTime: 200).GetAwaiter().GetResult();
                    if (cancellationToken.IsCancellationRequested)
                        throw new Exception();
                }
                // A device that answered the first query goes on from here without the retry.
                {
                    var serialNumAck = new CommAck();
                    var versionAck = new CommAck();

                    Console.WriteLine("ScanNetWorkMoel:" + commTypeAck.Value);
                    if (commTypeAck.Value != "4" && commTypeAck.Value != "5")
                    {
                        serialNumAck = CommHelper.SendCmdWaitAck(client, ConstInfo.GetSerialNumberCmd, true, cancellationToken, delayTime: 200).GetAwaiter().GetResult();
                        if (cancellationToken.IsCancellationRequested)
                            throw new Exception();
                        versionAck = CommHelper.SendCmdWaitAck(client, ConstInfo.GetDeviceVersionCmd, true, cancellationToken, delayTime: 200).GetAwaiter().GetResult();
                        if (cancellationToken.IsCancellationRequested)
                            throw new Exception();
                    }

                    // Sent on every path that reaches this point, before the success check that
                    // decides whether a device is built.
                    CommHelper.SendCmdWaitAck(client, ConstInfo.EnterExitConfigModeCmd, true, cancellationToken, delayTime: 200).GetAwaiter().GetResult();
                    if (cancellationToken.IsCancellationRequested)
                        throw new Exception();

                    if (commTypeAck.AckType == AckType.Success)
                    {
                        App.Current.Dispatcher.Invoke(() =>
                        {
                            // An IPv4 endpoint string has the form "a.b.c.d:port", so index 0 is
                            // the address and index 1 is the port number.
                            var localIp = client.Client.LocalEndPoint.ToString().Split(':');
                            var remoteIp = client.Client.RemoteEndPoint.ToString().Split(':');
                            var device = new Device();
                            if (sender is TcpServerManager)
                            {
                                // Codes other than 0, 2, 4 and 5 leave the Device's default
                                // CommType unchanged.
                                device.CommType = commTypeAck.Value switch
                                {
                                    "0" => CommType.RS232,
                                    "2" => CommType.USB虚拟串口,
                                    "4" => CommType.串口调试模式,
                                    "5" => CommType.键盘调试模式,
                                    _ => device.CommType,
                                };
                                device.CommunicateType = "网络连接-TCP客户端";
                                // For a device that connected to our listener, the local endpoint
                                // holds the address and port we listened on, and only the remote
                                // address is kept.
                                device.Comm = new TcpServerComm
                                {
                                    LocalIp = localIp[0],
                                    LocalPort = Convert.ToInt32(localIp[1]),
                                    RemoteIp = remoteIp[0],
                                };
                            }
                            else
                            {
                                device.CommType = commTypeAck.Value switch
                                {
                                    "0" => CommType.RS232,
                                    "2" => CommType.USB虚拟串口,
                                    "4" => CommType.串口调试模式,
                                    "5" => CommType.键盘调试模式,
                                    _ => device.CommType,
                                };
                                device.CommunicateType = "网络连接-TCP服务端";
                                device.Comm = new TcpClientComm()
                                {
                                    RemoteIp = remoteIp[0],
                                    RemotePort = Convert.ToInt32(remoteIp[1]),
                                };
                            }
                            if (serialNumAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                device.SerialNumber = serialNumAck.Value;
                            if (versionAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                            {
                                // Reply lines are split on CRLF, by way of a '&' substitution, and
                                // matched by prefix. Only the text between the first and second
                                // colon is kept, so "Firmware:V1.2" gives "V1.2" and "Compiled
                                // time:10:20" gives "10".
                                foreach (var str in versionAck.Value.Replace("\r\n", "&").Split('&'))
                                {
                                    if (str.StartsWith("Firmware:"))
                                        device.Firmware = str.Split(':')[1];
                                    else if (str.StartsWith("Compiled time:"))
                                        device.CompiledTime = str.Split(':')[1];
                                    else if (str.StartsWith("Decrypted time:"))
                                        device.DecryptedTime = str.Split(':')[1];
                                }
                            }
                            // The count and the callback run together on the UI thread, as in the
                            // UDP path.
                            DeviceCnt++;
                            AddDeviceAction?.Invoke(device);
                        });
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Shared by every ScanNetWorkModel instance, so LocalIp, RemotePort and the collected
        /// devices persist across scans.
        /// </summary>
        public static UdpManager UdpManager { get; } = new UdpManager();
    }
}
