using DraraDor.Utils.Builder;
using ScannerStandIn;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace DraraDor.Tests
{
    public class XmodemTests
    {
        [Fact]
        public void XModem1KSend_DeliversTheFileToTheScanner()
        {
            using var scanner = new Scanner();
            var received = new System.Threading.Tasks.TaskCompletionSource<ReceivedFile>();
            scanner.FileReceived += f => received.TrySetResult(f);
            var endPoint = scanner.StartTcpListener(IPAddress.Loopback, 0);
            using var client = new TcpClient();
            client.Connect(IPAddress.Loopback, endPoint.Port);

            // 2500 bytes: two full blocks and a padded third.
            byte[] file = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            int percent = 0;
            Assert.Equal(0, XmodemBuilder.XModem1KSend(client.GetStream(), file, 0x1A, (p, _) => percent = p));

            Assert.Equal(100, percent);
            Assert.True(received.Task.Wait(5000));
            Assert.Equal(file, received.Task.Result.Data);
        }
    }
}
