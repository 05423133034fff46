/*
 * Exercises UdpComm against the Scanner's UDP endpoint on loopback, and checks the endpoint
 * strings the three network links report. The reply test sends the get-output-channel frame twice:
 * the first reply is read through ReadBytes, the second is taken by ReceivedData and then dropped
 * by ClearBuffer.
 */
using DraraDor.Models;
using DraraDor.Models.Comm;
using ScannerStandIn;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DraraDor.Tests
{
    public class UdpCommTests
    {
        [Fact]
        public void ReadBytes_ReturnsTheReplyOverUdpAndNothingAfterClearBuffer()
        {
            using var scanner = new Scanner();
            // 0x22 is set so the last byte of the reply can be matched to the output channel.
            scanner.State.OutputChannel = 0x22;
            var scannerEndPoint = scanner.StartUdp(IPAddress.Loopback, 0);
            // A UdpClient bound to port 0 finds a free local port, which is released when it is
            // disposed and then given to UdpComm.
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

                // The whole reply frame in one datagram: CLA 84, INS 02, status 00, the output channel.
                Assert.Equal(12, count);
                // Only the first 10 of the 12 bytes are compared; the last two are not checked.
                Assert.Equal(new byte[] { ConstInfo.STX, 0x00, 0x01, 0x05, 0x00, 0x84, 0x02, 0x00, 0x00, 0x22 }, reply.Take(10));

                // A reply already handled through ReceivedData is dropped before the next exchange
                using var received = new ManualResetEventSlim();
                comm.ReceivedData += (_, _) => received.Set();
                comm.WriteBytes(ConstInfo.GetOutPutChannel, ConstInfo.GetOutPutChannel.Length, out _);
                // Waiting for the event ensures the second reply has arrived before ClearBuffer,
                // so the empty read below tests the clearing and not a slow reply.
                Assert.True(received.Wait(1000));
                comm.ClearBuffer();
                // With a 200 ms timeout, 0 means nothing was left to read.
                Assert.Equal(0, comm.ReadBytes(ref reply, reply.Length, 200));
            }
            finally
            {
                comm.Stop();
            }
        }

        [Fact]
        public void GetPortName_GivesTheNetworkEndpointOfTheLink()
        {
            // The client links report their remote endpoint and the server link its local one,
            // each as ip:port.
            Assert.Equal("192.0.2.7:8887", new UdpComm { RemoteIp = "192.0.2.7", RemotePort = 8887 }.GetPortName());
            Assert.Equal("192.0.2.8:8888", new TcpClientComm { RemoteIp = "192.0.2.8", RemotePort = 8888 }.GetPortName());
            Assert.Equal("127.0.0.1:5001", new TcpServerComm { LocalIp = "127.0.0.1", LocalPort = 5001 }.GetPortName());
        }
    }
}
