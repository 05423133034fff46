/*
 * Finds devices on the local network over UDP and reads their details. SendData broadcasts a
 * command to RemotePort, and the receive loop started by Start takes each replying endpoint
 * through a fixed exchange. An acknowledged config-mode command creates a Device with a UdpComm
 * for that endpoint, a comm-type reply sets its CommType, a version text fills Firmware and the
 * time fields, and the next text is taken as the serial number. DevicesDic, keyed by endpoint,
 * holds the devices found since the last Start, and Start must run before SendData has a socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DraraDor.Models.Comm
{
    public class UdpManager
    {
        /// <summary>
        /// The constructor creates this thread without starting it. Start replaces it with a new
        /// running thread, so only the thread from the last Start keeps looping.
        /// </summary>
        private Thread _recDataThread;
        /// <summary>
        /// Null until Start runs. Stop cancels it, so the loop exits once its current Receive
        /// returns.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public string LocalIp { get; set; }

        public int LocalPort { get; set; } = 8081;

        public int RemotePort { get; set; }

        public UdpClient UdpClient { get; set; }
        /// <summary>
        /// IPEndPoint compares by address and port, so the endpoint that a later Receive fills in
        /// finds the entry added for the same sender.
        /// </summary>
        public Dictionary<IPEndPoint, Device> DevicesDic { get; set; } = new Dictionary<IPEndPoint, Device>();

        public UdpManager()
        {
            // Never started; it only gives _recDataThread a value before Start.
            _recDataThread = new Thread(RecDataThreadStart) { IsBackground = true };
        }

        private void RecDataThreadStart()
        {
            while (true)
            {
                // A thread that a later Start replaced ends too, even if it missed the cancel.
                if (_cancellationTokenSource.IsCancellationRequested || Thread.CurrentThread != _recDataThread)
                    break;
                Thread.Sleep(5);

                try
                {
                    var anyIpe = new IPEndPoint(IPAddress.Any, 0);
                    var buf = UdpClient.Receive(ref anyIpe);
                    Console.WriteLine("UdpManager:" + Encoding.ASCII.GetString(buf));

                    byte[] cmd;
                    for (var i = 0; i < buf.Length; i++)
                    {
                        Console.Write(buf[i] + " ");
                    }

                    // A NAK byte anywhere in the datagram is answered at once with the config-mode
                    // command, before the datagram is handled below.
                    if (buf.Contains(ConstInfo.NAK))
                    {
                        cmd = CommHelper.GetCmdBytes(ConstInfo.EnterExitConfigModeCmd);
                        UdpClient.Send(cmd, cmd.Length, anyIpe);
                        Console.WriteLine("发送的数据:" + Encoding.ASCII.GetString(cmd));
                    }

                    Console.WriteLine(!DevicesDic.ContainsKey(anyIpe));
                    // An unknown endpoint is registered only from an acknowledged frame: STX
                    // first, ACK second to last and ETX last, with the payload in between. For a
                    // 6-byte frame the payload is bytes 1 to 3, read by GetString(buf, 1, 6 - 3).
                    if (!DevicesDic.ContainsKey(anyIpe))
                    {
                        // More than 3 bytes leaves room for at least one payload byte besides STX,
                        // ACK and ETX.
                        if (buf.Length > 3)
                        {
                            Console.WriteLine("buf.Lenght:" + buf.Length);
                            if (buf[0] == ConstInfo.STX && buf[buf.Length - 1] == ConstInfo.ETX && buf[buf.Length - 2] == ConstInfo.ACK)
                            {
                                Console.Write("buf: ");
                                for (var i = 0; i < buf.Length; i++)
                                {
                                    Console.Write(buf[i] + " ");
                                }

                                var ackCmd = Encoding.ASCII.GetString(buf, 1, buf.Length - 3);
                                Console.WriteLine("ackCmd" + ackCmd);

                                if (ackCmd == ConstInfo.EnterExitConfigModeCmd)
                                {
                                    // Splitting the endpoint text on ":" gives the address and
                                    // port the new UdpComm will send to; its own socket is not
                                    // opened here.
                                    var ip = anyIpe.ToString().Split(':');
                                    var comm = new UdpComm()
                                    {
                                        LocalIp = LocalIp,
                                        LocalPort = LocalPort,
                                        RemoteIp = ip[0],
                                        RemotePort = Convert.ToInt32(ip[1])
                                    };

                                    // Each device starts as RS232 until its comm-type reply
                                    // arrives.
                                    var device = new Device
                                    {
                                        CommType = CommType.RS232,
                                        CommunicateType = "网络连接-UDP",
                                        Comm = comm
                                    };

                                    // The device is registered before the comm type is requested,
                                    // so that reply takes the known-endpoint branch.
                                    DevicesDic.Add(anyIpe, device);
                                    cmd = CommHelper.GetCmdBytes(ConstInfo.GetCommTypeCmd);
                                    UdpClient.Send(cmd, cmd.Length, anyIpe);
                                }
                            }
                        }
                    }
                    else if (Encoding.ASCII.GetString(buf).Contains("16403"))
                    {
                        // Reached for a known endpoint whose text contains "16403". The longer
                        // codes are checked in turn, and any other reply with that prefix, such as
                        // one containing "164035", falls to the last case.
                        var commType = CommType.RS232;
                        if (Encoding.ASCII.GetString(buf).Contains("164030"))
                        {
                            commType = CommType.RS232;
                        }
                        else if (Encoding.ASCII.GetString(buf).Contains("164032"))
                        {
                            commType = CommType.USB虚拟串口;
                        }
                        else if (Encoding.ASCII.GetString(buf).Contains("164034"))
                        {
                            commType = CommType.串口调试模式;
                        }
                        else
                        {
                            commType = CommType.键盘调试模式;
                        }

                        // The key exists here, because this branch runs only after ContainsKey
                        // returned true.
                        DevicesDic[anyIpe].CommType = commType;
                        Console.WriteLine("elseif" + Encoding.ASCII.GetString(buf));
                        // Compares the framed payload as a whole. Payloads "164035" and "164034"
                        // get the config-mode command, and any other payload asks for the device
                        // version next.
                        if (Encoding.ASCII.GetString(buf, 1, buf.Length - 3) != "164035" && Encoding.ASCII.GetString(buf, 1, buf.Length - 3) != "164034")
                        {
                            cmd = CommHelper.GetCmdBytes(ConstInfo.GetDeviceVersionCmd);
                            UdpClient.Send(cmd, cmd.Length, anyIpe);
                        }
                        else
                        {
                            cmd = CommHelper.GetCmdBytes(ConstInfo.EnterExitConfigModeCmd);
                            Console.WriteLine("Send");
                            UdpClient.Send(cmd, cmd.Length, anyIpe);
                        }
                    }
                    else
                    {
                        // The endpoint is known here, so the indexer finds its entry.
                        var device = DevicesDic[anyIpe];
                        if (device != null)
                        {
                            // Only unframed text is handled; a datagram that starts with STX and
                            // ends with ETX is ignored at this stage.
                            if (buf[0] != ConstInfo.STX || buf[buf.Length - 1] != ConstInfo.ETX)
                            {
                                var content = Encoding.ASCII.GetString(buf);
                                if (content.Contains("Firmware:"))
                                {
                                    // Lines are split on CRLF. Each value is the text after the
                                    // first colon, up to any second colon; "Firmware:V1" gives
                                    // "V1".
                                    var info = content.Replace("\r\n", "&").Split('&');
                                    foreach (var s in info)
                                    {
                                        if (s.StartsWith("Firmware:"))
                                        {
                                            device.Firmware = s.Split(':')[1];
                                        }
                                        else if (s.StartsWith("Compiled time:"))
                                        {
                                            device.CompiledTime = s.Split(':')[1];
                                        }
                                        else if (s.StartsWith("Decrypted time:"))
                                        {
                                            device.DecryptedTime = s.Split(':')[1];
                                        }
                                    }

                                    // Once the version is read, the serial number is requested, so
                                    // the next unframed text lands in the else branch below.
                                    cmd = CommHelper.GetCmdBytes(ConstInfo.GetSerialNumberCmd);
                                    UdpClient.Send(cmd, cmd.Length, anyIpe);
                                }
                                else
                                {
                                    // Any unframed text without "Firmware:" is stored whole as the
                                    // serial number, and the config-mode command is sent again.
                                    device.SerialNumber = content;
                                    cmd = CommHelper.GetCmdBytes(ConstInfo.EnterExitConfigModeCmd);
                                    UdpClient.Send(cmd, cmd.Length, anyIpe);
                                    Console.WriteLine("SendEnterExitConfigModeCmd");
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Broadcasts to RemotePort on the limited-broadcast address using the socket from Start.
        /// Because the method is async void, a failure is not returned to the caller.
        /// </summary>
        public async void SendData(byte[] bytes)
        {
            var iPEndPoint = new IPEndPoint(IPAddress.Broadcast, RemotePort);
            await UdpClient.SendAsync(bytes, bytes.Length, iPEndPoint);
        }

        public void Start()
        {
            // Nothing here is caught, so a bad LocalIp or a port in use throws to the caller.
            UdpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(LocalIp), LocalPort));
            // Devices found before a restart are forgotten.
            DevicesDic.Clear();

            Console.WriteLine("LocalIp" + LocalIp + "LocalPort" + LocalPort);

            _cancellationTokenSource = new CancellationTokenSource();
            // Replacing _recDataThread, together with the new token source, makes any loop from an
            // earlier Start exit at its next check.
            _recDataThread = new Thread(RecDataThreadStart) { IsBackground = true };
            _recDataThread.Start();
        }

        /// <summary>
        /// Cancels the token and closes the socket. Closing makes a blocked Receive throw, so the
        /// loop reaches its next check and exits; errors here are swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _cancellationTokenSource?.Cancel();
                UdpClient?.Close();
            }
            catch
            {
            }
        }
    }
}
