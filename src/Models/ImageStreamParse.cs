/*
 * Drives a capture device over a serial port and turns its byte stream into frames. A start method
 * opens the port, sends the grab command, reads and discards the reply, then attaches a
 * DataReceived handler. The handler reads the bytes waiting, feeds them to a FrameParser and
 * queues the finished frames. GetFrames or GetFramesJPG drains that queue and flushes the parser
 * once no data has arrived for 200 ms. _serialLock serializes the parser and the queue between the
 * port's event thread and those callers. Each raw method has a JPEG twin that differs in which
 * parser entry it calls.
 */
using DraraDor.Models;
using RJCP.IO.Ports;
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using static DraraDor.Models.FrameParser;

namespace DraraDor.Models
{
    /// <summary>
    /// 图像采集类
    /// </summary>
    public class ImageStreamParse
    {
        /// <summary>
        /// Quiet time after the last data event before GetFrames flushes the parser.
        /// </summary>
        private const int FRAME_TIMEOUT_MS = 200;
        private long _lastReceiveStartTime;  // 记录接收开始时间
        private DateTime _lastDataTime = DateTime.MinValue; // 记录最后一次数据接收时间        

        private readonly Stopwatch _receiveTimer = Stopwatch.StartNew(); // 高精度计时器
        private object _lock = new object();
        private List<byte> _accumulatedData = new List<byte>();

        /// <summary>
        /// Set when a chunk is handled and cleared when a chunk completes a frame or parsing
        /// throws.
        /// </summary>
        public bool IsReceivingFrame { get; set; } = false;
        public bool IsWaitingFrame { get; set; } = false; // 是否正在等待下一个帧
        #region 图像流解析       
        public int Type { get; set; }
        /// <summary>
        /// While this is true and Type is nonzero, both handlers leave incoming bytes in the port
        /// buffer for another reader.
        /// </summary>
        public bool IsProcessingCommand { get; set; } = false;
        private const int BufferSize = 819200;
        private byte[] _recvBuffer = new byte[BufferSize];
        private readonly object _bufferLock = new object();
        private int _bufferOffset = 0;
        public List<byte> recBuff = new List<byte>();
        public SerialPortStream _serialPort = null!;
        public readonly object _serialLock = new object();
        /// <summary>
        /// Receives the reply to the grab command in the start methods; only the first 13 bytes are
        /// used.
        /// </summary>
        private readonly byte[] _grabReplyBuffer = new byte[20];
        /// <summary>
        /// Shared with the handlers and GetFrames; a handler replaces it with a new parser after
        /// any exception.
        /// </summary>
        public FrameParser _frameParser = new();
        public int ExpectedFrameSize { get; private set; } = 0; // 当前帧预期大小
        private readonly byte[] _readExactBuffer = new byte[11];
        private readonly MemoryStream _jpgBuffer = new MemoryStream();
        private readonly object _jpgLock = new object();

        /// <summary>
        /// Completed frames waiting for GetFrames; only the 30 newest are kept.
        /// </summary>
        private readonly FixedSizeQueue<FrameData> _frameQueue = new FixedSizeQueue<FrameData>(30);
        private DateTime _lastDataReceived = DateTime.MinValue;
        private readonly System.Timers.Timer _timeoutTimer = new System.Timers.Timer(FRAME_TIMEOUT_MS);
        /// <summary>
        /// Queue that drops its oldest items once it holds more than maxSize. The cap applies only
        /// through this type's Enqueue, which hides the base method rather than overriding it.
        /// Example: with size 30, enqueueing a 31st frame removes the first.
        /// </summary>
        public class FixedSizeQueue<T> : Queue<T>
        {
            private readonly int _maxSize;
            public FixedSizeQueue(int maxSize) => _maxSize = maxSize;
            public new void Enqueue(T item)
            {
                base.Enqueue(item);
                while (Count > _maxSize)
                    Dequeue();
            }
            /// <summary>
            /// Returns false and the default value when empty, where Dequeue would throw.
            /// </summary>
            public bool TryDequeue(out T result)
            {
                if (Count > 0)
                {
                    result = Dequeue();
                    return true;
                }
                result = default!;
                return false;
            }
        }

        public ImageStreamParse()
        {
            _frameParser = new();
            _lastReceiveStartTime = _receiveTimer.ElapsedTicks;  // 记录接收开始时间
        }

        /// <summary>
        /// Opens the port at 1,500,000 baud, 8N1 with RTS/CTS flow control, and sends the grab
        /// command. A ReadTimeout of -1 makes reads wait without limit, so a device that never
        /// answers blocks the Read call. Whatever arrives during the 950 ms pause is discarded with
        /// the input buffer, so the handler attached last sees only later data.
        /// </summary>
        public void Start(string name)
        {
            _serialPort = new SerialPortStream(name, 1500000, 8, RJCP.IO.Ports.Parity.None, RJCP.IO.Ports.StopBits.One)
            {
                ReadTimeout = -1,
                WriteTimeout = 1000,  // 设置合理的超时值
                ReadBufferSize = 2*1024*1024,  // 2MB
                WriteBufferSize = 1024*64,
                Handshake = RJCP.IO.Ports.Handshake.Rts      // 启用 RTS/CTS 硬件流控
            };
            _serialPort.Open();
            Thread.Sleep(50);
            _serialPort.Write(ConstInfo.ReadGrabImg, 0, ConstInfo.ReadGrabImg.Length);
            _serialPort.Read(_grabReplyBuffer, 0, 13);
            Thread.Sleep(950);
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.DataReceived += SerialPortDataReceived;            
        }

        /// <summary>
        /// Same sequence as Start on a 115,200-baud link without flow control, feeding the raw
        /// handler.
        /// </summary>
        public void TTLStart(string name)
        {
            _serialPort = new SerialPortStream(name, 115200, 8, RJCP.IO.Ports.Parity.None, RJCP.IO.Ports.StopBits.One)
            {
                ReadTimeout = -1
            };
            _serialPort.Open();
            Thread.Sleep(950);
            _serialPort.Write(ConstInfo.ReadGrabImg, 0, ConstInfo.ReadGrabImg.Length);
            // A read can return the first bytes only, and the discard below comes at once: the
            // whole 13-byte reply is read, so none of it reaches the parser.
            for (int got = 0; got < 13; got += _serialPort.Read(_grabReplyBuffer, got, 13 - got)) { }
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.DataReceived += SerialPortDataReceived;
        }

        /// <summary>
        /// Same setup as Start, but it attaches the JPEG handler.
        /// </summary>
        public void StartJPG(string name)
        {
            _serialPort = new SerialPortStream(name, 1500000, 8, Parity.None, RJCP.IO.Ports.StopBits.One)
            {
                ReadTimeout = -1,
                WriteTimeout = 1000,  // 设置合理的超时值
                WriteBufferSize = 1024 * 64,
                Handshake = RJCP.IO.Ports.Handshake.Rts      // 启用 RTS/CTS 硬件流控
            };
            _serialPort.Open();
            Thread.Sleep(50);
            _serialPort.Write(ConstInfo.ReadGrabImg, 0, ConstInfo.ReadGrabImg.Length);
            _serialPort.Read(_grabReplyBuffer, 0, 13);
            Thread.Sleep(950);
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.DataReceived += SerialPortDataReceivedJpg;
        }

        /// <summary>
        /// 115,200-baud counterpart of StartJPG.
        /// </summary>
        public void TTLStartJPG(string name)
        {
            _serialPort = new SerialPortStream(name, 115200, 8, RJCP.IO.Ports.Parity.None, RJCP.IO.Ports.StopBits.One)
            {
                ReadTimeout = -1
            };
            _serialPort.Open();
            Thread.Sleep(950);
            _serialPort.Write(ConstInfo.ReadGrabImg, 0, ConstInfo.ReadGrabImg.Length);
            for (int got = 0; got < 13; got += _serialPort.Read(_grabReplyBuffer, got, 13 - got)) { }
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.DataReceived += SerialPortDataReceivedJpg;
        }

        /// <summary>
        /// Detaches the raw handler under _serialLock; the port stays open, and unread bytes stay
        /// in its buffer.
        /// </summary>
        public void Stop()
        {
            lock (_serialLock)
            {
                _serialPort.DataReceived -= SerialPortDataReceived;
            }
            
        }

        public void StopJpg()
        {
            lock (_serialLock)
            {
                _serialPort.DataReceived -= SerialPortDataReceivedJpg;
            }
        }

        /// <summary>
        /// Attaches the raw handler again; each += adds one more subscription, so calling this
        /// while the handler is attached makes every event run it twice.
        /// </summary>
        public void StartData()
        {
            lock (_serialLock)
            {
                _serialPort.DataReceived += SerialPortDataReceived;
            }
        }

        public void StartDataJpg()
        {
            lock (_serialLock)
            {
                _serialPort.DataReceived += SerialPortDataReceivedJpg;
            }
        }

        /// <summary>
        /// Blocks until exactly 11 bytes are in _readExactBuffer, looping over partial reads; a
        /// read that returns 0 throws TimeoutException.
        /// </summary>
        public void ReadExact()
        {
            int offset = 0;
            while (offset < 11)
            {
                int read = _serialPort.Read(_readExactBuffer, offset, 11 - offset);
                if (read == 0)
                {
                    throw new TimeoutException("串口读取超时");
                }

                offset += read;
            }
        }

        /// <summary>
        /// Runs on the port's event thread: it reads every byte waiting, parses them under the lock
        /// and queues any completed frame. Any exception replaces the parser, which loses its
        /// buffered bytes and its partial frame. One such exception is the ring buffer rejecting a
        /// chunk that would take it past 4 MiB.
        /// </summary>
        private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // 更新最后一次数据接收时间
            _lastDataTime = DateTime.Now;

            if (IsProcessingCommand && Type != 0)
            {
                return;
            }

            try
            {
                IsReceivingFrame = true;
                int available = _serialPort.BytesToRead;
                if (available == 0)
                {
                    return;
                }

                IsWaitingFrame = false;  // 收到数据，不再等待
                byte[] buffer = new byte[available];
                // Only bytesRead bytes are parsed, which can be fewer than available.
                int bytesRead = _serialPort.Read(buffer, 0, available);
                // The parser and the queue are shared with GetFrames on the caller's thread.
                lock (_serialLock)
                {
                    var frames = _frameParser.Parse(buffer, 0, bytesRead, out bool isSuccess);
                    foreach (var frame in frames)
                    {
                        _frameQueue.Enqueue(frame);
                    }
                    if (isSuccess)
                    {
                        IsReceivingFrame = false;
                    }
                }
            }
            catch (Exception)
            {
                IsReceivingFrame = false;
                _frameParser = new FrameParser();
            }
        }

        /// <summary>
        /// Same flow as SerialPortDataReceived, using ParseJPG.
        /// </summary>
        private void SerialPortDataReceivedJpg(object sender, SerialDataReceivedEventArgs e)
        {
            // 更新最后一次数据接收时间
            _lastDataTime = DateTime.Now;

            if (IsProcessingCommand && Type != 0)
            {
                return;
            }

            try
            {
                IsReceivingFrame = true;
                int available = _serialPort.BytesToRead;
                if (available == 0)
                {
                    return;
                }

                IsWaitingFrame = false;  // 收到数据，不再等待
                byte[] buffer = new byte[available];
                int bytesRead = _serialPort.Read(buffer, 0, available);
                lock (_serialLock)
                {
                    var frames = _frameParser.ParseJPG(buffer, 0, bytesRead, out bool isSuccess);
                    foreach (var frame in frames)
                    {
                        _frameQueue.Enqueue(frame);
                    }
                    if (isSuccess)
                    {
                        IsReceivingFrame = false;
                    }
                }
                
            }
            catch (Exception)
            {
                IsReceivingFrame =false;
                _frameParser = new FrameParser();
            }
        }

        /// <summary>
        /// Returns up to maxCount queued frames, oldest first. If the parser still holds bytes and
        /// more than 200 ms have passed since the last data event, those bytes are flushed. Frames
        /// from that flush go into the queue for the next call; they are not returned now. Example:
        /// with data last seen at 0 ms and a complete frame buffered, a call at 250 ms returns that
        /// frame on the following call.
        /// </summary>
        public List<FrameData> GetFrames(int maxCount = int.MaxValue)
        {
            var framesToReturn = new List<FrameData>();
            lock (_serialLock)
            {
                while (framesToReturn.Count < maxCount && _frameQueue.TryDequeue(out var frame))
                {
                    framesToReturn.Add(frame);
                }
            }

            // 直接检查当前缓冲区状态
            if (_frameParser.CircularBufferLength > 0)
            {
                var elapsed = (DateTime.Now - _lastDataTime).TotalMilliseconds;
                if (elapsed > FRAME_TIMEOUT_MS)
                {
                    lock (_serialLock)
                    {
                        var flushedFrames = _frameParser.Flush(out bool isSuccess);
                        if (flushedFrames != null)
                        {
                            foreach (var frame in flushedFrames)
                            {
                                _frameQueue.Enqueue(frame);
                            }
                        }
                    }
                }

            }
            return framesToReturn;
        }

        /// <summary>
        /// JPEG counterpart of GetFrames, which flushes with FlushJPG.
        /// </summary>
        public List<FrameData> GetFramesJPG(int maxCount = int.MaxValue)
        {
            var framesToReturn = new List<FrameData>();
            lock (_serialLock)
            {
                while (framesToReturn.Count < maxCount && _frameQueue.TryDequeue(out var frame))
                {
                    framesToReturn.Add(frame);
                }
            }

            if (_frameParser.CircularBufferLength > 0)
            {
                var elapsed = (DateTime.Now - _lastDataTime).TotalMilliseconds;
                if (elapsed > FRAME_TIMEOUT_MS)
                {
                    lock (_serialLock)
                    {
                        var flushedFrames = _frameParser.FlushJPG(out bool isSuccess);
                        if (flushedFrames != null)
                        {
                            foreach (var frame in flushedFrames)
                            {
                                _frameQueue.Enqueue(frame);
                            }
                        }
                    }
                }
            }
            return framesToReturn;
        }
        #endregion
    }
}
