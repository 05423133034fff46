// Stand-in for RJCP.IO.Ports (SerialPortStream): a small stand-in written from DraraDor's callers,
// holding only the members DraraDor calls. Every call is handed on to System.IO.Ports.SerialPort.
using System;
using System.IO;

namespace RJCP.IO.Ports
{
    // In the order of System.IO.Ports.Parity, so a cast hands it on.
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
        Rts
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
            _port = new System.IO.Ports.SerialPort(port, baud, (System.IO.Ports.Parity)parity, data,
                stopbits == StopBits.Two ? System.IO.Ports.StopBits.Two : stopbits == StopBits.One5 ? System.IO.Ports.StopBits.OnePointFive : System.IO.Ports.StopBits.One);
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
            set { _port.ReadBufferSize = value; }
        }

        public int WriteBufferSize
        {
            set { _port.WriteBufferSize = value; }
        }

        public Handshake Handshake
        {
            set { _port.Handshake = value == Handshake.Rts ? System.IO.Ports.Handshake.RequestToSend : System.IO.Ports.Handshake.None; }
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
    }
}
