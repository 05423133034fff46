using DraraDor.Models;
using DraraDor.Models.Comm;
using ScannerStandIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DraraDor.Tests
{
    /// <summary>
    /// ImageStreamParse on a pseudo-terminal whose master side is bridged over TCP on 127.0.0.1 to
    /// the stand-in scanner, as a USB or UART serial link would carry the stream.
    /// </summary>
    public class ImageStreamParseTests
    {
        [Theory]
        [InlineData(true)]   // UART: 115200 baud, no flow control
        [InlineData(false)]  // USB virtual port: 1.5 Mbaud, RTS/CTS
        public async Task StartAndGetFrames_ReturnTheFramesTheScannerStreams(bool ttl)
        {
            // Images under 64 pixels have no code, so every frame is NG: no code-area TLV, whose
            // points are WPF types. Three frames, the last with the end flag. Start discards its
            // input 950 ms after the reply, so the stream has to begin after that.
            var state = new ScannerState { ImageWidth = 48, ImageHeight = 32, GrabCount = 3, FrameIntervalMs = 50, StreamStartDelayMs = ttl ? 300 : 1200 };
            using var scanner = new Scanner(state);
            using var pty = new PtyBridge(scanner.StartTcpListener(IPAddress.Loopback, 0).Port);
            var stream = new ImageStreamParse();
            var frames = new List<FrameData>();
            try
            {
                // The reply is read with no timeout: the wait is bounded here.
                await Task.Run(() => { if (ttl) stream.TTLStart(pty.SlaveName); else stream.Start(pty.SlaveName); }).WaitAsync(TimeSpan.FromSeconds(3));
                var deadline = DateTime.Now.AddSeconds(3);
                while (frames.Count < 3 && DateTime.Now < deadline)
                {
                    frames.AddRange(stream.GetFrames());
                    await Task.Delay(20);
                }
            }
            finally
            {
                if (stream._serialPort != null)
                {
                    stream.Stop();
                    stream._serialPort.Close();
                }
            }

            Assert.Equal(3, frames.Count);
            for (int n = 1; n <= 3; n++)
            {
                byte[] sent = ImageStream.BuildFrame(new ScannerState { ImageWidth = 48, ImageHeight = 32 }, n, n == 3, out var info);
                var frame = frames[n - 1];
                Assert.Equal((n, 48, 32), (frame.FrameNumber, frame.Width, frame.Height));
                Assert.Equal(sent.AsSpan(8, 48 * 32).ToArray(), frame.ImageData);
                Assert.Equal((0, info.DecodeTimeMs, n == 3), (frame.DecodeCount, frame.DecodeTimeMs, frame.IsEndFrame));
            }
        }

        [Fact]
        public async Task GetDebugImage_SetsTheFrameCountBeforeEachStreamAndSendsSensorChangesBetweenStreams()
        {
            // The stream never starts sending, as frames would go to ProcessFrame, which makes WPF bitmaps.
            using var scanner = new Scanner(new ScannerState { StreamStartDelayMs = 60000 });
            var log = new List<string>();
            scanner.Log += line => { lock (log) log.Add(line); };
            using var pty = new PtyBridge(scanner.StartTcpListener(IPAddress.Loopback, 0).Port);
            // The constructor lists the ports through WMI (Windows only).
            var comm = (SerialPortComm)RuntimeHelpers.GetUninitializedObject(typeof(SerialPortComm));
            comm.SerialPort = new SerialPort(pty.SlaveName);
            comm.Start(out _);
            var device = new Device { Comm = comm, FrameCount = 7, Version = "SX10", IsPlayingImage = true };
            using var cts = new CancellationTokenSource();
            var grab = Task.Run(() => CommHelper.GetDebugImage(comm, cts.Token, device));
            string[] Lines() { lock (log) return log.ToArray(); }
            async Task StreamStarts(int n)
            {
                for (var deadline = DateTime.Now.AddSeconds(5); Lines().Count(l => l.Contains("start stream")) < n && DateTime.Now < deadline;)
                    await Task.Delay(20);
            }

            await StreamStarts(1);
            device.DeviceSetting.Expo.Value = 123;   // edited in CameraSettingView during the grab
            await StreamStarts(2);
            cts.Cancel();
            await grab.WaitAsync(TimeSpan.FromSeconds(5));

            var lines = Lines();
            int At(string text) => Array.FindIndex(lines, l => l.Contains(text));
            int second = Array.FindLastIndex(lines, l => l.Contains("start stream"));
            Assert.InRange(At("set grab mode 2 count 7"), 0, At("start stream") - 1);
            Assert.InRange(At("set exposure 123"), At("start stream") + 1, second - 1);
            // the stop before the change set mode 0, so the count is set again
            Assert.InRange(Array.FindLastIndex(lines, l => l.Contains("set grab mode 2 count 7")), At("set exposure 123") + 1, second - 1);
            Assert.False(device.IsExpoChanged);
        }

        /// <summary>
        /// A pseudo-terminal (Linux libc) whose master side is copied to and from a TCP connection.
        /// </summary>
        private sealed class PtyBridge : IDisposable
        {
            private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, POLLIN = 1, EAGAIN = 11;
            [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
            [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
            [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
            [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte[] buf, nint size);
            [DllImport("libc", SetLastError = true)] private static extern nint read(int fd, byte[] buf, nint count);
            [DllImport("libc", SetLastError = true)] private static extern nint write(int fd, ref byte buf, nint count);
            [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, nuint nfds, int timeout);
            [DllImport("libc")] private static extern int close(int fd);
            private struct PollFd { public int Fd; public short Events, Revents; }

            private readonly int _master;
            private readonly TcpClient _tcp = new TcpClient();
            private readonly Thread[] _loops;
            private volatile bool _stop;

            public string SlaveName { get; }

            public PtyBridge(int port)
            {
                _master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
                var name = new byte[64];
                if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0 || ptsname_r(_master, name, name.Length) != 0)
                    throw new IOException("pty: errno " + Marshal.GetLastPInvokeError());
                SlaveName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
                _tcp.Connect(IPAddress.Loopback, port);
                var net = _tcp.GetStream();
                _loops = new[] { new Thread(() => ToScanner(net)), new Thread(() => FromScanner(net)) };
                foreach (var t in _loops)
                    t.Start();
            }

            private void ToScanner(NetworkStream net)
            {
                var buf = new byte[4096];
                var pfd = new PollFd { Fd = _master, Events = POLLIN };
                while (!_stop)
                {
                    // Until the port is opened the master reports a hang-up and reads fail.
                    if (poll(ref pfd, 1, 50) <= 0)
                        continue;
                    int n = (int)read(_master, buf, buf.Length);
                    if (n > 0)
                        try { net.Write(buf, 0, n); }
                        catch (ObjectDisposedException) { return; }   // bytes still coming in when Dispose closes the link
                    else
                        Thread.Sleep(10);
                }
            }

            private void FromScanner(NetworkStream net)
            {
                var buf = new byte[4096];
                try
                {
                    int n;
                    while (!_stop && (n = net.Read(buf, 0, buf.Length)) > 0)
                        for (int o = 0; o < n && !_stop;)
                        {
                            int w = (int)write(_master, ref buf[o], n - o);
                            if (w > 0)
                                o += w;
                            else if (Marshal.GetLastPInvokeError() == EAGAIN)
                                Thread.Sleep(5);
                            else
                                return;
                        }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }

            public void Dispose()
            {
                _stop = true;
                _tcp.Close();
                foreach (var t in _loops)
                    t.Join(1000);
                close(_master);
            }
        }
    }
}
