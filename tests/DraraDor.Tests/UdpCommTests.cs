using DraraDor.Models;
using DraraDor.Models.Comm;
using ScannerStandIn;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace DraraDor.Tests
{
    public class UdpCommTests
    {
        [Fact]
        public void ReadBytes_ReturnsTheReplyOverUdp()
        {
            using var scanner = new Scanner();
            var scannerEndPoint = scanner.StartUdp(IPAddress.Loopback, 0);
            int localPort;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                localPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var comm = new UdpComm { LocalIp = "127.0.0.1", LocalPort = localPort, RemoteIp = "127.0.0.1", RemotePort = scannerEndPoint.Port };
            comm.Start(out string message);
            try
            {
                Assert.Equal("success", message);
                comm.WriteBytes(ConstInfo.GetOutPutChannel, ConstInfo.GetOutPutChannel.Length, out _);
                var reply = new byte[64];

                int count = comm.ReadBytes(ref reply, reply.Length, 1000);

                Assert.True(count > 9);
                Assert.Equal(ConstInfo.STX, reply[0]);
                Assert.Equal(0x84, reply[5]);
            }
            finally
            {
                comm.Stop();
            }
        }
    }
}
