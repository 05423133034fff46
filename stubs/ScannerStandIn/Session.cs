// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// A Session is one link to the stand-in scanner (a TCP connection or a UDP peer). It splits the incoming bytes into what the program sends:
//   0x10 (wake byte, answered with ACK 0x06; 0x10 0xAA "start update" gets one ACK too),
//   binary frames (STX SEQ VER=01 LEN ...), legacy ASCII commands (STX text ETX),
//   XMODEM-1K packets (a transfer starts at block 1: STX/SOH 01 FE) and EOT/CAN.
// It sends the replies, and runs the image stream and the decode line that follows a trigger.
// Writes are serialized, so a reply never lands inside an image frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ScannerStandIn
{
    internal sealed class Session
    {
        private const byte WAKE = 0x10, START_UPDATE = 0xAA, ACK = 0x06;
        /// <summary>Bytes of an unfinished frame older than this are dropped when new bytes come.</summary>
        private const int StaleMs = 1000;

        private readonly Scanner _scanner;
        private readonly Action<byte[]> _send;
        private readonly object _sendLock = new object();
        private readonly List<byte> _buf = new List<byte>();
        private readonly XmodemReceiver _xmodem = new XmodemReceiver();
        private DateTime _lastData = DateTime.UtcNow;
        private CancellationTokenSource _stream;
        private volatile bool _closed;

        public string Name { get; }
        /// <summary>Legacy config mode (P999999 toggles it). Kept per link.</summary>
        public bool ConfigMode { get; set; }
        public bool IsStreaming => _stream != null;
        public bool IsReceivingFile => _xmodem.Active;

        /// <param name="send">Writes bytes to the link.</param>
        internal Session(Scanner scanner, string name, Action<byte[]> send)
        {
            _scanner = scanner;
            Name = name;
            _send = send;
        }

        public void Feed(byte[] data, int offset, int count)
        {
            lock (_buf)
            {
                var now = DateTime.UtcNow;
                if (_buf.Count > 0 && (now - _lastData).TotalMilliseconds > StaleMs)
                {
                    _scanner.Write($"{Name}: dropped {_buf.Count} bytes of an unfinished request");
                    _buf.Clear();
                }
                if (_xmodem.Active && (now - _xmodem.LastActivity).TotalSeconds > 10)
                {
                    _xmodem.Abort();
                    _scanner.Write($"{Name}: XMODEM transfer timed out");
                }
                _lastData = now;
                for (int i = 0; i < count; i++) _buf.Add(data[offset + i]);
                while (!_closed && _buf.Count > 0 && ProcessOne()) { }
            }
        }

        /// <summary>Handles the first unit of the buffer; false when more bytes are needed.</summary>
        private bool ProcessOne()
        {
            byte b0 = _buf[0];
            if (_xmodem.Active) return ProcessXmodem();
            if (b0 == WAKE)
            {
                Consume(_buf.Count > 1 && _buf[1] == START_UPDATE ? 2 : 1);
                Send(new[] { ACK });
                return true;
            }
            if ((b0 == XmodemReceiver.STX || b0 == XmodemReceiver.SOH) && _buf.Count >= 3 && _buf[1] == 0x01 && _buf[2] == 0xFE)
            {
                _xmodem.Begin();
                _scanner.Write($"{Name}: XMODEM transfer started");
                return ProcessXmodem();
            }
            if (b0 == Frame.STX)
            {
                if (_buf.Count < 3) return false;
                if (_buf[2] == Frame.VER) return ProcessFrame();
                int etx = _buf.IndexOf(Frame.ETX, 1);
                if (etx < 0) return DropIfTooLong();
                string text = Encoding.ASCII.GetString(_buf.Skip(1).Take(etx - 1).ToArray());
                Consume(etx + 1);
                HandleLegacy(text);
                return true;
            }
            Consume(1);   // a stray byte (CR, LF, 0xAA, ...)
            return true;
        }

        private bool ProcessFrame()
        {
            if (_buf.Count < 5) return false;
            int len = _buf[3] | _buf[4] << 8;
            if (len < 4) { Consume(1); return true; }
            if (_buf.Count < len + 7) return false;
            if (_buf[len + 6] != Frame.ETX)
            {
                _scanner.Write($"{Name}: no ETX where LEN {len} puts it; resynchronizing");
                Consume(1);
                return true;
            }
            byte[] bytes = _buf.Take(len + 7).ToArray();
            Consume(len + 7);
            var request = Frame.Parse(bytes);
            var reply = _scanner.Frames.Handle(request);
            // Logged before it is sent, so a caller that has the reply finds the line in the log.
            _scanner.Write($"{Name}: {request} -> {reply.Summary}, {reply.Bytes.Length} bytes");
            Send(reply.Bytes);
            switch (reply.Effect)
            {
                case FrameEffect.StartImageStream: StartImageStream(); break;
                case FrameEffect.StopImageStream: StopImageStream(); break;
                case FrameEffect.Trigger: SendDecodeLineLater(); break;
                case FrameEffect.Reboot:
                    StopImageStream();
                    ConfigMode = false;
                    _xmodem.Abort();
                    break;
            }
            return true;
        }

        private bool ProcessXmodem()
        {
            byte b0 = _buf[0];
            if (b0 == XmodemReceiver.EOT)
            {
                Consume(1);
                byte[] file = _xmodem.Finish();
                Send(new[] { XmodemReceiver.ACK });
                _scanner.OnFileReceived(this, file, _xmodem.Blocks);
                return true;
            }
            if (b0 == XmodemReceiver.CAN)
            {
                Consume(1);
                _xmodem.Abort();
                _scanner.Write($"{Name}: XMODEM transfer cancelled by the sender");
                return true;
            }
            int size = XmodemReceiver.PacketSize(b0);
            if (size > 0)
            {
                if (_buf.Count >= 3 && (byte)(_buf[1] + _buf[2]) != 0xFF)
                {
                    // Not a packet (e.g. a binary frame): the transfer is over.
                    _xmodem.Abort();
                    _scanner.Write($"{Name}: XMODEM transfer abandoned");
                    return true;
                }
                if (_buf.Count < size) return false;
                byte[] packet = _buf.Take(size).ToArray();
                Consume(size);
                byte answer = _xmodem.OnPacket(packet);
                Send(answer == XmodemReceiver.CAN ? new[] { answer, answer } : new[] { answer });
                if (answer != XmodemReceiver.ACK)
                    _scanner.Write($"{Name}: XMODEM block {packet[1]} -> {(answer == XmodemReceiver.NAK ? "NAK" : "CAN")}");
                return true;
            }
            Consume(1);
            return true;
        }

        private bool DropIfTooLong()
        {
            if (_buf.Count <= 512) return false;
            Consume(1);
            return true;
        }

        private void HandleLegacy(string text)
        {
            if (text.Trim().Length == 0) return;
            byte[] reply = _scanner.Legacy.Handle(text, this, out string summary);
            _scanner.Write($"{Name}: \"{text.Trim()}\" -> {summary}");
            Send(reply);
        }

        private void Consume(int n) => _buf.RemoveRange(0, n);

        /// <summary>Writes bytes to the link in one piece, never inside another write.</summary>
        public void Send(byte[] bytes)
        {
            if (_closed) return;
            lock (_sendLock)
            {
                try
                {
                    _send(bytes);
                }
                catch (Exception ex) when (!(ex is OutOfMemoryException))
                {
                    _scanner.Write($"{Name}: send failed: {ex.Message}");
                    Close();
                }
            }
        }

        /// <summary>Sends one decode line now (computed from the state) and returns its text.</summary>
        public string SendDecodeLine()
        {
            string line;
            lock (_scanner.State.Sync) line = _scanner.State.NextDecodeText() + "\r\n";
            Send(Encoding.UTF8.GetBytes(line));
            _scanner.Write($"{Name}: decode \"{line.TrimEnd()}\"");
            return line;
        }

        private void SendDecodeLineLater()
        {
            int delay;
            lock (_scanner.State.Sync) delay = _scanner.State.DecodeDelayMs;
            Task.Delay(delay).ContinueWith(_ => SendDecodeLine());
        }

        private void StartImageStream()
        {
            StopImageStream();
            var cts = new CancellationTokenSource();
            _stream = cts;
            Task.Run(async () =>
            {
                try
                {
                    int startDelay, interval, count;
                    lock (_scanner.State.Sync)
                    {
                        startDelay = _scanner.State.StreamStartDelayMs;
                        count = _scanner.State.GrabCount;
                    }
                    await Task.Delay(startDelay, cts.Token);
                    _scanner.Write($"{Name}: image stream started" + (count > 0 ? $" ({count} frames)" : ""));
                    for (int n = 1; !cts.IsCancellationRequested && !_closed; n++)
                    {
                        bool last = count > 0 && n >= count;
                        byte[] frame;
                        lock (_scanner.State.Sync)
                        {
                            frame = ImageStream.BuildFrame(_scanner.State, n, last, out _);
                            interval = _scanner.State.FrameIntervalMs;
                        }
                        Send(frame);
                        if (last) break;
                        await Task.Delay(interval, cts.Token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    if (_stream == cts) _stream = null;
                    _scanner.Write($"{Name}: image stream stopped");
                }
            });
        }

        private void StopImageStream()
        {
            var s = _stream;
            _stream = null;
            s?.Cancel();
        }

        public void Close()
        {
            _closed = true;
            StopImageStream();
        }
    }
}
