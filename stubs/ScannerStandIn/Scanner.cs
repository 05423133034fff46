// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// Scanner is the public face of the stand-in: it owns the ScannerState and serves it over TCP
// (listening, or dialling the program's listener and dialling again after a disconnect) and UDP
// (replies go back from the bound socket to the sender). Tests can use it in-process:
//     var scanner = new Scanner(new ScannerState());
//     int port = scanner.StartTcpListener(IPAddress.Loopback, 0).Port;
//     scanner.Stop();
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ScannerStandIn
{
    /// <summary>A file that arrived over XMODEM.</summary>
    public sealed class ReceivedFile
    {
        public byte[] Data;
        internal string Sha256;
        /// <summary>Where it was written, or null when kept in memory only.</summary>
        internal string Path;
        /// <summary>True when the scanner was in BOOT mode (a firmware image).</summary>
        public bool AsFirmware;
    }

    public sealed class Scanner : IDisposable
    {
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly ConcurrentDictionary<Session, TcpClient> _tcpSessions = new ConcurrentDictionary<Session, TcpClient>();
        private readonly ConcurrentDictionary<string, Session> _udpSessions = new ConcurrentDictionary<string, Session>();
        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly List<UdpClient> _udpClients = new List<UdpClient>();
        private readonly List<ReceivedFile> _files = new List<ReceivedFile>();
        private Task _decodeTimer;

        public ScannerState State { get; }
        internal FrameHandler Frames { get; }
        internal LegacyHandler Legacy { get; }

        /// <summary>Folder for files received over XMODEM; null keeps them in memory (see ReceivedFiles).</summary>
        internal string ReceivedFilesFolder { get; set; }
        /// <summary>One line per request, connection and transfer.</summary>
        public event Action<string> Log;

        public Scanner(ScannerState state = null)
        {
            State = state ?? new ScannerState();
            Frames = new FrameHandler(State);
            Legacy = new LegacyHandler(State);
        }

        public IReadOnlyList<ReceivedFile> ReceivedFiles
        {
            get { lock (_files) return _files.ToArray(); }
        }

        /// <summary>Links now open (TCP connections and UDP peers that have sent something).</summary>
        internal IReadOnlyList<Session> Sessions => _tcpSessions.Keys.Concat(_udpSessions.Values).ToArray();

        /// <summary>Listens for the program (TcpClientComm: the scanner is the TCP server). Port 0 picks a free port.</summary>
        public IPEndPoint StartTcpListener(IPAddress address, int port)
        {
            var listener = new TcpListener(address, port);
            listener.Start();
            lock (_listeners) _listeners.Add(listener);
            var bound = (IPEndPoint)listener.LocalEndpoint;
            Write($"TCP: listening on {bound}");
            _ = Task.Run(async () =>
            {
                while (!_cts.IsCancellationRequested)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(_cts.Token); }
                    catch (Exception) { break; }
                    _ = Task.Run(() => Serve(client, "TCP " + client.Client.RemoteEndPoint));
                }
            });
            return bound;
        }

        /// <summary>Dials the program's listener (TcpServerComm: the scanner is the TCP client) and dials again after each disconnect.</summary>
        public void StartTcpConnect(string host, int port, int retryMs = 1000)
        {
            Write($"TCP: dialling {host}:{port}");
            _ = Task.Run(async () =>
            {
                bool reported = false;
                while (!_cts.IsCancellationRequested)
                {
                    var client = new TcpClient();
                    try
                    {
                        await client.ConnectAsync(host, port, _cts.Token);
                        reported = false;
                        await Serve(client, $"TCP to {host}:{port}");
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        if (!reported) Write($"TCP: cannot reach {host}:{port} ({ex.Message}); trying every {retryMs} ms");
                        reported = true;
                        client.Dispose();
                    }
                    catch (OperationCanceledException) { client.Dispose(); break; }
                    try { await Task.Delay(retryMs, _cts.Token); } catch (OperationCanceledException) { break; }
                }
            });
        }

        /// <summary>Serves UDP on address:port; each sender endpoint is a link of its own. Port 0 picks a free port.</summary>
        public IPEndPoint StartUdp(IPAddress address, int port)
        {
            var udp = new UdpClient(new IPEndPoint(address, port));
            lock (_udpClients) _udpClients.Add(udp);
            var bound = (IPEndPoint)udp.Client.LocalEndPoint;
            Write($"UDP: bound to {bound}");
            _ = Task.Run(async () =>
            {
                while (!_cts.IsCancellationRequested)
                {
                    UdpReceiveResult r;
                    try { r = await udp.ReceiveAsync(_cts.Token); }
                    catch (SocketException) { continue; }   // e.g. ICMP port unreachable from an earlier send
                    catch (Exception) { break; }
                    var peer = r.RemoteEndPoint;
                    var session = _udpSessions.GetOrAdd(peer.ToString(), key =>
                    {
                        Write($"UDP: new peer {key}");
                        return new Session(this, "UDP " + key, b => udp.Send(b, b.Length, peer));
                    });
                    session.Feed(r.Buffer, 0, r.Buffer.Length);
                }
            });
            return bound;
        }

        private async Task Serve(TcpClient client, string name)
        {
            client.NoDelay = true;
            var stream = client.GetStream();
            var session = new Session(this, name, b => stream.Write(b, 0, b.Length));
            _tcpSessions[session] = client;
            Write($"{name}: connected");
            var buffer = new byte[65536];
            try
            {
                while (!_cts.IsCancellationRequested)
                {
                    int n = await stream.ReadAsync(buffer, 0, buffer.Length, _cts.Token);
                    if (n == 0) break;
                    session.Feed(buffer, 0, n);
                }
            }
            catch (Exception) { }
            finally
            {
                session.Close();
                _tcpSessions.TryRemove(session, out _);
                client.Dispose();
                Write($"{name}: closed");
            }
        }

        /// <summary>Every <paramref name="intervalMs"/> ms, sends a decode line on each link that is not in config mode, streaming or receiving a file (0 = off).</summary>
        internal void StartDecodeTimer(int intervalMs)
        {
            if (intervalMs <= 0 || _decodeTimer != null) return;
            _decodeTimer = Task.Run(async () =>
            {
                while (!_cts.IsCancellationRequested)
                {
                    try { await Task.Delay(intervalMs, _cts.Token); } catch (OperationCanceledException) { break; }
                    SendDecodeLineToAll();
                }
            });
        }

        /// <summary>Sends one decode line on every idle link; returns how many got it.</summary>
        internal int SendDecodeLineToAll()
        {
            int n = 0;
            foreach (var s in Sessions.Where(s => !s.ConfigMode && !s.IsStreaming && !s.IsReceivingFile))
            {
                s.SendDecodeLine();
                n++;
            }
            return n;
        }

        internal void OnFileReceived(Session session, byte[] data, int blocks)
        {
            var file = new ReceivedFile
            {
                Data = data,
                Sha256 = Convert.ToHexString(SHA256.HashData(data)).ToLowerInvariant(),
            };
            lock (State.Sync) file.AsFirmware = State.Mode == 1;
            lock (_files)
            {
                _files.Add(file);
                if (ReceivedFilesFolder != null)
                {
                    Directory.CreateDirectory(ReceivedFilesFolder);
                    file.Path = System.IO.Path.Combine(ReceivedFilesFolder, $"xmodem-{_files.Count:D3}.bin");
                    File.WriteAllBytes(file.Path, data);
                }
            }
            Write($"{session.Name}: XMODEM file received: {data.Length} bytes in {blocks} blocks, sha256 {file.Sha256}" +
                  (file.Path != null ? ", written to " + file.Path : "") + (file.AsFirmware ? " (firmware, BOOT mode)" : ""));
            if (!file.AsFirmware)
            {
                // Guess: in APP mode a received file is a "decode test" whose result is a text line.
                byte[] line = Encoding.ASCII.GetBytes($"RECEIVED {data.Length} {file.Sha256.Substring(0, 16)}\r\n");
                int delay;
                lock (State.Sync) delay = State.DecodeDelayMs;
                Task.Delay(delay).ContinueWith(_ => session.Send(line));
            }
        }

        internal void Write(string line) => Log?.Invoke(line);

        /// <summary>Closes every listener, connection and socket and stops the streams.</summary>
        public void Stop()
        {
            if (_cts.IsCancellationRequested) return;
            _cts.Cancel();
            lock (_listeners) foreach (var l in _listeners) l.Stop();
            lock (_udpClients) foreach (var u in _udpClients) u.Dispose();
            foreach (var kv in _tcpSessions) { kv.Key.Close(); kv.Value.Dispose(); }
            foreach (var s in _udpSessions.Values) s.Close();
            Write("stopped");
        }

        public void Dispose() => Stop();
    }
}
