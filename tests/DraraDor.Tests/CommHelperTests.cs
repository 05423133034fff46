using DraraDor.Models;
using DraraDor.Models.Comm;
using ScannerStandIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

namespace DraraDor.Tests
{
    /// <summary>
    /// Adding a network device (AddDeviceModelHelper.ConnectDevice over CommHelper's legacy
    /// exchange) and the firmware update (CommHelper.UpdateFirmware), against the stand-in scanner on 127.0.0.1.
    /// </summary>
    public class CommHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so changes to State such as OutputChannel or
        /// Mode never carry over to another test.
        /// </summary>
        private readonly Scanner _scanner = new Scanner();
        private readonly List<string> _log = new List<string>();

        public CommHelperTests()
        {
            // Both this handler and the read in the first test lock _log, so a line added during
            // that read cannot break the enumeration.
            _scanner.Log += line => { lock (_log) _log.Add(line); };
        }

        public void Dispose() => _scanner.Stop();

        /// <summary>The model's field initialiser queries WMI (Windows only), so it is built without it.</summary>
        private static AddDeviceModel Model(string networkType, int remotePort, int localPort = 0)
        {
            // GetUninitializedObject runs no constructor and no field initialiser, so every field
            // keeps its default and only the properties set below carry values.
            var model = (AddDeviceModel)RuntimeHelpers.GetUninitializedObject(typeof(AddDeviceModel));
            model.HardwareInterface = "网络";
            model.NetworkType = networkType;
            model.RemoteIp = "127.0.0.1";
            model.RemotePort = remotePort;
            model.LocalIp = "127.0.0.1";
            model.LocalPort = localPort;
            return model;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port, and the listener is stopped at once so the
            // port can be handed to the program.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ConnectDevice_TcpServer_ReadsTheScannerOverTheLegacyCommandsAndLeavesConfigMode()
        {
            int port = _scanner.StartTcpListener(IPAddress.Loopback, 0).Port;

            // Result blocks until ConnectDevice finishes; the TcpClientComm asserted below shows
            // that with "TCP服务端" the program dials the scanner.
            var device = Model("TCP服务端", port).ConnectDevice(CancellationToken.None).Result;

            var comm = Assert.IsType<TcpClientComm>(device.Comm);
            Assert.Equal(("127.0.0.1", port), (comm.RemoteIp, comm.RemotePort));
            Assert.Equal(CommType.RS232, device.CommType);
            Assert.Equal("网络连接-TCP服务端", device.CommunicateType);
            var s = _scanner.State;
            Assert.Equal((s.SerialNumber, s.FirmwareText, s.CompiledTime, s.DecryptedTime),
                         (device.SerialNumber, device.Firmware, device.CompiledTime, device.DecryptedTime));
            // The last log line that mentions config mode must be the leave line, so the exchange
            // ended outside config mode.
            lock (_log)
                Assert.EndsWith("leave config mode", _log.Last(l => l.Contains("config mode")));

            // A peer that accepts the connection but never answers is no device
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Assert.Null(Model("TCP服务端", ((IPEndPoint)silent.LocalEndpoint).Port).ConnectDevice(CancellationToken.None).Result);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void ConnectDevice_TcpClient_TakesTheScannerThatDialsInWithItsUsbLinkType()
        {
            _scanner.State.OutputChannel = 0x12;   // "16403?" answers 2: USB virtual COM
            int port = FreePort();
            // The scanner is told to dial a port that nobody listens on yet, with retryMs 100;
            // ConnectDevice with "TCP客户端" then listens on that LocalPort.
            _scanner.StartTcpConnect("127.0.0.1", port, retryMs: 100);

            var device = Model("TCP客户端", 0, port).ConnectDevice(CancellationToken.None).Result;

            var comm = Assert.IsType<TcpServerComm>(device.Comm);
            Assert.Equal(("127.0.0.1", port, "127.0.0.1"), (comm.LocalIp, comm.LocalPort, comm.RemoteIp));
            Assert.Equal(CommType.USB虚拟串口, device.CommType);
            Assert.Equal("网络连接-TCP客户端", device.CommunicateType);
            Assert.Equal(_scanner.State.SerialNumber, device.SerialNumber);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UpdateFirmware_SendsTheFileOverXmodemAndSwitchesBackToApp(bool udp)
        {
            _scanner.State.Mode = 1;   // BOOT
            CommBase comm = udp
                ? new UdpComm { LocalIp = "127.0.0.1", LocalPort = 0, RemoteIp = "127.0.0.1", RemotePort = _scanner.StartUdp(IPAddress.Loopback, 0).Port }
                : new TcpClientComm { RemoteIp = "127.0.0.1", RemotePort = _scanner.StartTcpListener(IPAddress.Loopback, 0).Port };
            // 2500 bytes need more than two 1024-byte blocks, and the last byte is 2499 % 251 =
            // 240, not 0x1A, so XmodemReceiver.Finish strips no real data and Data must match the
            // file byte for byte.
            byte[] firmware = Enumerable.Range(0, 2500).Select(i => (byte)(i % 251)).ToArray();
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, firmware);
            var progress = new List<int>();
            try
            {
                int ret = CommHelper.UpdateFirmware(comm, path, (p, _) => progress.Add(p), "网络连接-TCP服务端", CommType.RS232, 115200);

                Assert.Equal(0, ret);
                var received = Assert.Single(_scanner.ReceivedFiles);
                Assert.True(received.AsFirmware);
                Assert.Equal(firmware, received.Data);
                Assert.Equal(100, progress.Max());
                Assert.Equal(0, _scanner.State.Mode);
            }
            finally
            {
                comm.Stop();
                File.Delete(path);
            }
        }

        [Fact]
        public void UpdateFirmware_ReportsASilentDeviceAndAMissingFile()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var comm = new TcpClientComm { RemoteIp = "127.0.0.1", RemotePort = ((IPEndPoint)silent.LocalEndpoint).Port };
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[100]);
            try
            {
                // A listener that accepts but never answers gives -6, and a path that does not
                // exist gives -1; both calls share one comm.
                Assert.Equal(-6, CommHelper.UpdateFirmware(comm, path, null, "", CommType.RS232, 115200));
                Assert.Equal(-1, CommHelper.UpdateFirmware(comm, path + ".missing", null, "", CommType.RS232, 115200));
            }
            finally
            {
                comm.Stop();
                silent.Stop();
                File.Delete(path);
            }
        }
    }
}
