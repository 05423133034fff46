// Stand-in for RJCP.IO.Ports (SerialPortStream): a small stand-in written from DraraDor's callers,
// holding only the members DraraDor calls. Every call is handed on to System.IO.Ports.SerialPort.
using System;
using System.IO;

namespace RJCP.IO.Ports
{
    public enum Parity
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }

    public enum StopBits
    {
        One,
        One5,
        Two
    }

    public enum Handshake
    {
        None,
        XOn,
        Rts,
        RtsXOn
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A serial port as a Stream. Timeouts are in milliseconds, -1 meaning no timeout; a Read
    /// that times out returns 0 instead of throwing.
    /// </summary>
    public class SerialPortStream : Stream
    {
        private readonly System.IO.Ports.SerialPort _port;

        public SerialPortStream(string port, int baud, int data, Parity parity, StopBits stopbits)
        {
            _port = new System.IO.Ports.SerialPort(port, baud, ToSystem(parity), data, ToSystem(stopbits));
            _port.DataReceived += (sender, e) => DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
        }

        /// <summary>
        /// Raised on a worker thread when bytes have arrived.
        /// </summary>
        public event EventHandler<SerialDataReceivedEventArgs> DataReceived;

        public override int ReadTimeout
        {
            get { return _port.ReadTimeout; }
            set { _port.ReadTimeout = value; }
        }

        public override int WriteTimeout
        {
            get { return _port.WriteTimeout; }
            set { _port.WriteTimeout = value; }
        }

        /// <summary>
        /// Set before Open.
        /// </summary>
        public int ReadBufferSize
        {
            get { return _port.ReadBufferSize; }
            set { _port.ReadBufferSize = value; }
        }

        public int WriteBufferSize
        {
            get { return _port.WriteBufferSize; }
            set { _port.WriteBufferSize = value; }
        }

        public Handshake Handshake
        {
            get { return FromSystem(_port.Handshake); }
            set { _port.Handshake = ToSystem(value); }
        }

        public int BytesToRead
        {
            get { return _port.BytesToRead; }
        }

        public override bool CanRead
        {
            get { return _port.IsOpen; }
        }

        public override bool CanWrite
        {
            get { return _port.IsOpen; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanTimeout
        {
            get { return true; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public void Open()
        {
            _port.Open();
        }

        /// <summary>
        /// Waits up to ReadTimeout for at least one byte and reads what has arrived, up to count;
        /// returns 0 when nothing arrived in time.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return _port.Read(buffer, offset, count);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _port.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            if (_port.IsOpen)
            {
                _port.BaseStream.Flush();
            }
        }

        public void DiscardInBuffer()
        {
            _port.DiscardInBuffer();
        }

        public void DiscardOutBuffer()
        {
            _port.DiscardOutBuffer();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        // Close, from Stream, ends here too.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _port.Dispose();
            }
            base.Dispose(disposing);
        }

        private static System.IO.Ports.Parity ToSystem(Parity parity)
        {
            switch (parity)
            {
                case Parity.Odd: return System.IO.Ports.Parity.Odd;
                case Parity.Even: return System.IO.Ports.Parity.Even;
                case Parity.Mark: return System.IO.Ports.Parity.Mark;
                case Parity.Space: return System.IO.Ports.Parity.Space;
                default: return System.IO.Ports.Parity.None;
            }
        }

        private static System.IO.Ports.StopBits ToSystem(StopBits stopBits)
        {
            switch (stopBits)
            {
                case StopBits.One5: return System.IO.Ports.StopBits.OnePointFive;
                case StopBits.Two: return System.IO.Ports.StopBits.Two;
                default: return System.IO.Ports.StopBits.One;
            }
        }

        private static System.IO.Ports.Handshake ToSystem(Handshake handshake)
        {
            switch (handshake)
            {
                case Handshake.XOn: return System.IO.Ports.Handshake.XOnXOff;
                case Handshake.Rts: return System.IO.Ports.Handshake.RequestToSend;
                case Handshake.RtsXOn: return System.IO.Ports.Handshake.RequestToSendXOnXOff;
                default: return System.IO.Ports.Handshake.None;
            }
        }

        private static Handshake FromSystem(System.IO.Ports.Handshake handshake)
        {
            switch (handshake)
            {
                case System.IO.Ports.Handshake.XOnXOff: return Handshake.XOn;
                case System.IO.Ports.Handshake.RequestToSend: return Handshake.Rts;
                case System.IO.Ports.Handshake.RequestToSendXOnXOff: return Handshake.RtsXOn;
                default: return Handshake.None;
            }
        }
    }
}
