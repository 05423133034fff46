/*
 * Probes one scanner described by an AddDeviceModel and returns a Device built from its replies,
 * or null when nothing usable answers. The serial path and both TCP paths run the same exchange in
 * the same order. First they ask for the communication type; on a Failure reply they send the
 * config-mode toggle and ask again. Unless the type is "4" or "5" they then read the serial number
 * and version text, build the Device, and finally send the toggle once more. The UDP path instead
 * sends one query through the shared ScanNetWorkModel.UdpManager and copies whichever collected
 * device matches the remote address. The token is checked between commands, and exceptions raised
 * inside the try blocks, cancellation included, end in empty catches, so the caller gets null or
 * the device as far as it was built.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DraraDor.Models.Comm;
using DraraDor.Models.ScanDevice;

namespace DraraDor.Models
{
    /// <summary>
    /// Extension method on AddDeviceModel. HardwareInterface and then NetworkType pick the branch,
    /// and any NetworkType other than "Udp" and "TCP服务端" falls to the branch where this app listens
    /// as a TCP server.
    /// </summary>
    public static class AddDeviceModelHelper
    {
        //连接设备
        public static async Task<Device> ConnectDevice(this AddDeviceModel model, CancellationToken token)
        {
            // Stays null unless a branch reaches device creation, and it is the method's only
            // result.
            Device device = null;
            // Only the exact string "串口" selects the serial path; every other value goes to the
            // network paths chosen by NetworkType.
            if (model.HardwareInterface == "串口")
            {
                Console.WriteLine("========================串口:");
                //连接串口
                SerialPort serialPort = new SerialPort
                {
                    PortName = model.PortName,
                    BaudRate = model.BaudRate,
                    Parity = (Parity)Enum.Parse(typeof(Parity), model.Parity, true),
                    DataBits = model.DataBits,
                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), model.StopBits, true),
                };
                // The port settings above are applied outside this try. An Enum.Parse failure on
                // Parity or StopBits, or a value SerialPort rejects such as a baud rate of 0,
                // therefore reaches the caller instead of the empty catch.
                try
                {
                    serialPort.Open();
                    int baudRate = model.BaudRate;
                    // The reply wait shrinks as baud rate grows, by integer division: 9600 baud
                    // gives 1920000 / 9600 = 200, and 115200 gives 16 (16.67 truncated). The
                    // serial-number and version reads use ten times that, which is 2000 at 9600.
                    int delay = 1920000 / baudRate;
                    // First probe. An Empty ack skips the whole exchange and leaves device null;
                    // any other ack type means something answered on the port.
                    CommAck ack = await serialPort.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, delay);
                    Console.WriteLine("==================================ack.AckType" + ack.AckType.ToString());
                    if (token.IsCancellationRequested)
                    {
                        // A plain Exception is thrown only to jump to the empty catch below, so
                        // cancellation returns whatever device holds, which is still null at this
                        // point.
                        throw new Exception();
                    }
                    if (ack.AckType != AckType.Empty)
                    {
                        //1.1.判断是否进入串口配置模式
                        if (ack.AckType == AckType.Failure)
                        {
                            // On Failure the toggle command is sent once before the type is
                            // queried again, and its ack is not inspected.
                            await serialPort.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, delay);
                        }
                        if (token.IsCancellationRequested)
                        {
                            throw new Exception();
                        }
                        //1.2.获取通讯类型
                        CommAck commTypeAck = await serialPort.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, delay);
                        Console.WriteLine("=======================AddDeviceModel:" + ConstInfo.GetCommTypeCmd + commTypeAck.Value);
                        if (token.IsCancellationRequested)
                        {
                            throw new Exception();
                        }
                        // Placeholders for types "4" and "5", which skip both reads. Those types
                        // are excluded again at the assignment checks, so SerialNumber and the
                        // version fields stay unset for them.
                        CommAck serialNumAck = new CommAck();
                        CommAck confAck = new CommAck();
                        // Types "4" and "5", mapped below to the two debug modes, skip the
                        // serial-number and version reads.
                        if (commTypeAck.Value != "4" && commTypeAck.Value != "5")
                        {
                            //1.3.获取设备序列号
                            serialNumAck = await serialPort.SendCmdWaitAck(ConstInfo.GetSerialNumberCmd, true, token, 19200000 / baudRate);
                            if (token.IsCancellationRequested)
                            {
                                throw new Exception();
                            }
                            //1.4.获取设备版本信息
                            confAck = await serialPort.SendCmdWaitAck(ConstInfo.GetDeviceVersionCmd, true, token, 19200000 / baudRate);
                            if (token.IsCancellationRequested)
                            {
                                throw new Exception();
                            }
                        }
                        //2.创建设备
                        if (commTypeAck.AckType == AckType.Success)
                        {
                            // Built only when the second type query succeeds. CommType starts as
                            // RS232, so a value outside the switch, such as "1", keeps RS232 and
                            // leaves CommunicateType unset.
                            device = new Device()
                            {
                                CommType = CommType.RS232,
                                Comm = new SerialPortComm
                                {
                                    SerialPort = serialPort
                                }
                            };
                            // "4" gets the USB label and "5" the RS232 label, mirroring "2" and
                            // "0"; only CommType tells the debug modes apart.
                            switch (commTypeAck.Value)
                            {
                                case "0":
                                    device.CommType = CommType.RS232;
                                    device.CommunicateType = "RS232串口";
                                    break;
                                case "2":
                                    device.CommType = CommType.USB虚拟串口;
                                    device.CommunicateType = "USB虚拟串口";
                                    break;
                                case "4":
                                    device.CommType = CommType.串口调试模式;
                                    device.CommunicateType = "USB虚拟串口";
                                    break;
                                case "5":
                                    device.CommType = CommType.键盘调试模式;
                                    device.CommunicateType = "RS232串口";
                                    break;
                                default: break;
                            }
                            // SerialNumber is copied only when its own ack was Success; otherwise
                            // it keeps the Device default.
                            if (commTypeAck.Value != "4" && commTypeAck.Value != "5" && serialNumAck.AckType == AckType.Success)
                            {
                                device.SerialNumber = serialNumAck.Value;
                            }
                            if (commTypeAck.Value != "4" && commTypeAck.Value != "5" && confAck.AckType == AckType.Success)
                            {
                                // The version reply is split into lines by turning each CRLF into
                                // '&' and splitting on '&'. A line such as "Firmware:V1.2" then
                                // yields "V1.2".
                                var confs = confAck.Value.Replace("\r\n", "&").Split('&');
                                foreach (string conf in confs)
                                {
                                    if (conf.StartsWith("Firmware:"))
                                    {
                                        // Split(':')[1] keeps only the text between the first and
                                        // second colon of the line.
                                        device.Firmware = conf.Split(':')[1];
                                    }
                                    if (conf.StartsWith("Compiled time:"))
                                    {
                                        // For example, "Compiled time: 10:15" gives " 10", leading
                                        // space included, because the text after the second colon
                                        // is dropped.
                                        device.CompiledTime = conf.Split(':')[1];
                                    }
                                    if (conf.StartsWith("Decrypted time:"))
                                    {
                                        device.DecryptedTime = conf.Split(':')[1];
                                    }
                                }
                            }
                        }
                        //退出配置模式
                        await serialPort.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, delay);
                    }
                }
                catch
                {

                }
                finally
                {
                    // Runs on every path once the port object exists, after the closing toggle or
                    // after an exception, and whether or not a device was built around this port.
                    serialPort.Close();
                }
            }
            else
            {
                #region 网络
                // Exact, case-sensitive match on "Udp".
                if (model.NetworkType == "Udp")
                {
                    try
                    {
                        // This is the shared static instance from ScanNetWorkModel, not a new one.
                        // This method reconfigures its local address and ports, clears its
                        // DevicesDic and stops it.
                        UdpManager udpManager = ScanNetWorkModel.UdpManager;
                        udpManager.LocalIp = model.LocalIp;
                        udpManager.LocalPort = model.LocalPort;
                        udpManager.Start();
                        udpManager.RemotePort = model.RemotePort;
                        Console.WriteLine("AddDeviceManagerHelper:P999999");
                        // The query is sent once with no ack wait; replies are looked at only
                        // through DevicesDic after the fixed delay.
                        udpManager.SendData(CommHelper.GetCmdBytes(ConstInfo.GetCommTypeCmd));
                        // Fixed 5000 ms window. A cancelled token makes Task.Delay throw
                        // TaskCanceledException into the empty catch, so the check below only
                        // matters if cancellation arrives right after the delay.
                        await Task.Delay(5000, token);
                        if (token.IsCancellationRequested)
                        {
                            throw new Exception();
                        }
                        if (udpManager.DevicesDic.Any())
                        {
                            foreach (var key in udpManager.DevicesDic.Keys)
                            {
                                // Keys are compared by their string form against
                                // "RemoteIp:RemotePort"; a remote port of 9000 needs a key ending
                                // in ":9000". Only the first match is used.
                                if (key.ToString() == string.Format("{0}:{1}", model.RemoteIp, model.RemotePort))
                                {
                                    device = new Device().CopyFromOther(udpManager.DevicesDic[key]);
                                    break;
                                }
                            }
                            // Clears every entry, matched or not, and only when the dictionary had
                            // any.
                            udpManager.DevicesDic.Clear();
                        }
                        // Reached only when nothing above threw.
                        udpManager.Stop();
                    }
                    catch
                    {

                    }
                }
                else if (model.NetworkType == "TCP服务端")
                {
                    TcpClient tcpClient = new TcpClient(AddressFamily.InterNetwork);//IPv4, 远端地址按 "ip:port" 拆分
                    try
                    {
                        // ConnectAsync gets no token, so cancellation is noticed only after the
                        // connect completes or fails.
                        await tcpClient.ConnectAsync(model.RemoteIp, model.RemotePort);
                        //发送
                        CommAck commAck = await tcpClient.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, 200);
                        if (token.IsCancellationRequested)
                        {
                            throw new Exception();
                        }
                        // An Empty ack skips straight to closing the client, and device stays
                        // null.
                        if (commAck.AckType != AckType.Empty)
                        {
                            //1.1.判断是否进入串口配置模式
                            if (commAck.AckType == AckType.Failure)
                            {
                                commAck = await tcpClient.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, 200);
                            }
                            if (token.IsCancellationRequested)
                            {
                                throw new Exception();
                            }
                            //1.2.获取通讯类型
                            CommAck commTypeAck = await tcpClient.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, 200);
                            if (token.IsCancellationRequested)
                            {
                                throw new Exception();
                            }
                            CommAck serialNumAck = new CommAck();
                            CommAck confAck = new CommAck();
                            if (commTypeAck.Value != "4" && commTypeAck.Value != "5")
                            {
                                //1.3.获取设备序列号
                                serialNumAck = await tcpClient.SendCmdWaitAck(ConstInfo.GetSerialNumberCmd, true, token, 200);
                                if (token.IsCancellationRequested)
                                {
                                    throw new Exception();
                                }
                                //1.4.获取设备版本信息
                                confAck = await tcpClient.SendCmdWaitAck(ConstInfo.GetDeviceVersionCmd, true, token, 200);
                                if (token.IsCancellationRequested)
                                {
                                    throw new Exception();
                                }
                            }
                            //2.创建设备
                            if (commTypeAck.AckType == AckType.Success)
                            {
                                // ipPort[0] becomes RemoteIp and ipPort[1] is parsed as
                                // RemotePort. This relies on the IPv4 endpoint text having exactly
                                // one colon.
                                var ipPort = tcpClient.Client.RemoteEndPoint.ToString().Split(':');
                                // Starts at RS232, so a type value outside the switch keeps it.
                                CommType commType = CommType.RS232;
                                switch (commTypeAck.Value)
                                {
                                    case "0":
                                        commType = CommType.RS232;
                                        break;
                                    case "2":
                                        commType = CommType.USB虚拟串口;
                                        break;
                                    case "4":
                                        commType = CommType.串口调试模式;
                                        break;
                                    case "5":
                                        commType = CommType.键盘调试模式;
                                        break;
                                    default:
                                        break;
                                }
                                // The label names the device's role: this app connected out, so
                                // the device is the TCP server.
                                device = new Device()
                                {
                                    CommType = commType,
                                    CommunicateType = "网络连接-TCP服务端",
                                    Comm = new TcpClientComm()
                                    {
                                        RemoteIp = ipPort[0],
                                        RemotePort = Convert.ToInt32(ipPort[1]),
                                    }
                                };
                                if (serialNumAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                {
                                    device.SerialNumber = serialNumAck.Value;
                                }
                                if (confAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                {
                                    var confs = confAck.Value.Replace("\r\n", "&").Split('&');
                                    foreach (string conf in confs)
                                    {
                                        Console.WriteLine("====================str:" + conf);
                                        if (conf.StartsWith("Firmware:"))
                                        {
                                            device.Firmware = conf.Split(':')[1];
                                        }
                                        if (conf.StartsWith("Compiled time:"))
                                        {
                                            device.CompiledTime = conf.Split(':')[1];
                                        }
                                        if (conf.StartsWith("Decrypted time:"))
                                        {
                                            device.DecryptedTime = conf.Split(':')[1];
                                        }
                                    }
                                }
                            }
                            //退出配置模式
                            await tcpClient.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, 200);
                        }
                        // The probing connection is closed even when a device was created; the
                        // Device keeps only the address and port, not this client.
                        tcpClient.Client.Close();
                        tcpClient.Close();
                        tcpClient.Dispose();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // This branch listens instead of connecting. The local handler appends each
                    // client accepted during the wait, through the ClientConnected event.
                    List<TcpClient> clients = new List<TcpClient>();
                    void handler (object sender, TcpClient client)
                    {
                        clients.Add(client);
                    }
                    // A fresh TcpServerManager is created per call, unlike the shared UDP manager.
                    TcpServerManager tcpServerManager = new TcpServerManager();
                    //连接客户端
                    tcpServerManager.ClientConnected += handler;
                    try
                    {
                        tcpServerManager.Ip = model.LocalIp;
                        tcpServerManager.Port = model.LocalPort;
                        //开启服务端
                        tcpServerManager.Start();
                        // Devices get 5000 ms to connect. A cancel here throws
                        // TaskCanceledException into the empty catch, and the finally still stops
                        // the server.
                        await Task.Delay(5000, token);
                        if (clients.Count > 0)
                        {
                            TcpClient client = null;
                            //获取目标设备，其他关闭掉
                            foreach (var item in clients)
                            {
                                // Clients are matched on the address part of RemoteEndPoint only,
                                // ignoring the port, and non-matching ones are closed and
                                // disposed. If several clients match, the loop keeps the last one.
                                if (item.Client.RemoteEndPoint.ToString().Split(':')[0] == model.RemoteIp)
                                {
                                    client = item;
                                }
                                else
                                {
                                    item.Client.Close();
                                    item.Close();
                                    item.Dispose();
                                }
                            }
                            if (client != null)
                            {
                                //发送
                                CommAck commAck = await client.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, 200);
                                if (token.IsCancellationRequested)
                                {
                                    throw new Exception();
                                }
                                if (commAck.AckType != AckType.Empty)
                                {
                                    //1.1.判断是否进入串口配置模式
                                    if (commAck.AckType == AckType.Failure)
                                    {
                                        commAck = await client.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, 200);
                                    }
                                    if (token.IsCancellationRequested)
                                    {
                                        throw new Exception();
                                    }
                                    //1.2.获取通讯类型
                                    CommAck commTypeAck = await client.SendCmdWaitAck(ConstInfo.GetCommTypeCmd, false, token, 200);
                                    if (token.IsCancellationRequested)
                                    {
                                        throw new Exception();
                                    }
                                    CommAck serialNumAck = new CommAck();
                                    CommAck confAck = new CommAck();
                                    if (commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                    {
                                        //1.3.获取设备序列号
                                        serialNumAck = await client.SendCmdWaitAck(ConstInfo.GetSerialNumberCmd, true, token, 200);
                                        if (token.IsCancellationRequested)
                                        {
                                            throw new Exception();
                                        }
                                        //1.4.获取设备版本信息
                                        confAck = await client.SendCmdWaitAck(ConstInfo.GetDeviceVersionCmd, true, token, 200);
                                        if (token.IsCancellationRequested)
                                        {
                                            throw new Exception();
                                        }
                                    }
                                    //2.创建设备
                                    if (commTypeAck.AckType == AckType.Success)
                                    {
                                        // LocalEndPoint supplies the address and port this server
                                        // accepted on. From RemoteEndPoint only the address is
                                        // stored in the TcpServerComm.
                                        var localIpPort = client.Client.LocalEndPoint.ToString().Split(':');
                                        var remoteIpPort = client.Client.RemoteEndPoint.ToString().Split(':');
                                        CommType commType = CommType.RS232;
                                        switch (commTypeAck.Value)
                                        {
                                            case "0":
                                                commType = CommType.RS232;
                                                break;
                                            case "2":
                                                commType = CommType.USB虚拟串口;
                                                break;
                                            case "4":
                                                commType = CommType.串口调试模式;
                                                break;
                                            case "5":
                                                commType = CommType.键盘调试模式;
                                                break;
                                            default:
                                                break;
                                        }
                                        // The label "网络连接-TCP客户端" names the device's role, because
                                        // here the device connected to this app.
                                        device = new Device()
                                        {
                                            CommType = commType,
                                            CommunicateType = "网络连接-TCP客户端",
                                            Comm = new TcpServerComm()
                                            {
                                                LocalIp = localIpPort[0],
                                                LocalPort = Convert.ToInt32(localIpPort[1]),
                                                RemoteIp = remoteIpPort[0]
                                            }
                                        };
                                        if (serialNumAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                        {
                                            device.SerialNumber = serialNumAck.Value;
                                        }
                                        if (confAck.AckType == AckType.Success && commTypeAck.Value != "4" && commTypeAck.Value != "5")
                                        {
                                            var confs = confAck.Value.Replace("\r\n", "&").Split('&');
                                            foreach (string conf in confs)
                                            {
                                                if (conf.StartsWith("Firmware:"))
                                                {
                                                    device.Firmware = conf.Split(':')[1];
                                                }
                                                if (conf.StartsWith("Compiled time:"))
                                                {
                                                    device.CompiledTime = conf.Split(':')[1];
                                                }
                                                if (conf.StartsWith("Decrypted time:"))
                                                {
                                                    device.DecryptedTime = conf.Split(':')[1];
                                                }
                                            }
                                        }
                                    }
                                    //退出配置模式
                                    await client.SendCmdWaitAck(ConstInfo.EnterExitConfigModeCmd, true, token, 200);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        // On every outcome this unsubscribes the local handler, so the clients
                        // list no longer grows, and then stops the server.
                        tcpServerManager.ClientConnected -= handler;
                        tcpServerManager.Stop();
                    }
                }
                #endregion
            }
            // Null when nothing answered, when the type query did not succeed, or when an
            // exception or cancellation came before creation.
            return device;            
        }
    }
}
