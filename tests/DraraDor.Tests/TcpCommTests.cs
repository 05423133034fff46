/*
 * Runs the TCP links over real loopback sockets: a client link and a server link wrapped around
 * the two ends of one accepted connection, and a TcpServerManager that is started again on a free
 * port. ReadBytes is checked to split one buffered 8-byte burst into two 4-byte reads, in each
 * direction.
 */
using DraraDor.Models.Comm;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DraraDor.Tests
{
    /// <summary>
    /// The TCP links and the discovery listener on 127.0.0.1.
    /// </summary>
    public class TcpCommTests
    {
        [Fact]
        public void ReadBytes_TakesNoMoreThanAskedAndLeavesTheRestForTheNextRead()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClientComm { TcpClient = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port) };
            using var peer = listener.AcceptTcpClient();
            // Only one connection is needed; stopping the listener leaves the accepted socket
            // open.
            listener.Stop();
            var server = new TcpServerComm { SelectedClient = peer };
            byte[] sent = Enumerable.Range(1, 8).Select(i => (byte)i).ToArray();
            var buf = new byte[4];
            try
            {
                // 8 bytes waiting, room for 4: two reads of 4, first with, then without the message
                peer.Client.Send(sent);
                Assert.Equal(4, client.ReadBytes(ref buf, 4, 500, out _));
                Assert.Equal(sent[..4], buf);
                Assert.Equal(4, client.ReadBytes(ref buf, 4, 500));
                Assert.Equal(sent[4..], buf);

                client.TcpClient.Client.Send(sent);
                // The same split is checked the other way: bytes sent from the client socket are
                // read through the server link.
                Assert.Equal(4, server.ReadBytes(ref buf, 4, 500, out _));
                Assert.Equal(sent[..4], buf);
                Assert.Equal(4, server.ReadBytes(ref buf, 4, 500));
                Assert.Equal(sent[4..], buf);
            }
            finally
            {
                // Stop closes the client link; the accepted peer is disposed by its using
                // declaration.
                client.Stop();
            }
        }

        [Fact]
        public void TcpServerManager_AcceptsClientsAgainAfterStopAndStart()
        {
            // The probe only finds a free port number and releases it so the manager can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var manager = new TcpServerManager { Ip = "127.0.0.1", Port = port };
            using var connected = new ManualResetEventSlim();
            manager.ClientConnected += (_, _) => connected.Set();
            // Start, Stop, Start: the connection below must be accepted by the restarted listener.
            manager.Start();
            manager.Stop();
            manager.Start();
            try
            {
                using var client = new TcpClient("127.0.0.1", port);
                // Wait returns false if ClientConnected is not raised within 2 seconds.
                Assert.True(connected.Wait(2000));
            }
            finally
            {
                manager.Stop();
            }
        }
    }
}
