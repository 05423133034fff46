/*
 * Reassembles frames from a byte stream that can arrive in chunks of any size. Received bytes go
 * into a ring buffer, and a state machine pulls fixed or header-declared amounts from it as they
 * become available. Each frame is a header, image bytes, a 5-byte decode-info block and a block of
 * tag-length-value records. The records carry decode results, an end-frame flag and code-area
 * corners. Parse reads raw images sized by width times height, and ParseJPG reads JPEG images
 * sized by an explicit length; both share the later states, the ring buffer and the frame being
 * built. Flush runs the machine again without new bytes and drops an unfinished frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace DraraDor.Models
{
    public class FrameParser
    {
        /// <summary>
        /// Tag byte values of the TLV records; a record with any other tag is consumed but
        /// ProcessTlvValue stores nothing for it.
        /// </summary>
        private enum TlvTag : byte
        {
            DecodeResult = 0x01,
            EndFrameFlag = 0x02,
            DecodeResults = 0x03,
            CodeAreaCoords = 0x04
        }
        /// <summary>
        /// Position of the state machine: Parse and ParseJPG step from WaitingForHeader to
        /// WaitingForImageData, WaitingForDecodeInfo and WaitingForAdditionalData, then Reset
        /// returns to WaitingForHeader; ParseAdditionalData sets ParsingTLV only while it runs.
        /// </summary>
        public enum ParseState
        {
            WaitingForHeader,
            WaitingForImageData,
            WaitingForDecodeInfo,
            WaitingForAdditionalLength,
            WaitingForAdditionalData,
            ParsingTLV,
            Final
        }

        /// <summary>
        /// Raised once a header is accepted, with the size it announces: 8 header bytes plus the
        /// image bytes plus 5 decode-info bytes, without the TLV block.
        /// </summary>
        public event Action<int> FrameStarted;

        private ParseState _currentState = ParseState.WaitingForHeader;
        /// <summary>
        /// Counts passes of the Parse loop and is used only for the console trace.
        /// </summary>
        private int _currentNum;
        /// <summary>
        /// Byte list that FindNextFrameHeader scans and trims; Parse and ParseJPG read from
        /// _circularBuffer, not from this list.
        /// </summary>
        private readonly List<byte> _buffer = new List<byte>();
        /// <summary>
        /// Frame being filled; Reset replaces it with a new object, so a frame already returned is
        /// never written to again.
        /// </summary>
        private FrameData _currentFrame = new FrameData();
        /// <summary>
        /// Bytes the current state needs before it can advance; 8 is the header size for both
        /// formats.
        /// </summary>
        private int _bytesRequired = 8;
        /// <summary>
        /// Size of the TLV block, taken from bytes 3-4 of the decode info.
        /// </summary>
        private int _additionalDataLength = 0;
        /// <summary>
        /// TLV position: tag and declared value length of the current record and how many of its
        /// value bytes were taken; ParseAdditionalData sets the count back to 0 on every call.
        /// </summary>
        private TlvTag _currentTag;
        private int _tlvValueLength;
        private int _tlvValueReceived;
        /// <summary>
        /// Holds received bytes not yet consumed; the capacity is 4 MiB, and EnqueueRange throws
        /// instead of overwriting when a chunk does not fit.
        /// </summary>
        private readonly CircularBuffer _circularBuffer = new CircularBuffer(4 * 1048576);
        private const int MAX_BUFFER_SIZE = 2 * 1024 * 1024; // 2MB 缓冲区限制
        private readonly object _parseLock = new object();
        bool IsSuccess = false;
        int _length = 0;
        /// <summary>
        /// Buffered byte count right after the latest Parse or ParseJPG stored its input;
        /// ImageStreamParse reads it to decide whether to flush.
        /// </summary>
        public int CircularBufferLength;
        public FrameParser()
        {
            Reset();
            _circularBuffer.Clear();
        }

        /// <summary>
        /// Runs the raw state machine over bytes already buffered when no more input is expected.
        /// At most one frame comes back. If the machine is still mid-frame afterwards, the partial
        /// frame and every buffered byte are dropped, while fewer than 8 leftover bytes in the
        /// header state are kept. Returns null rather than an empty list when nothing is buffered.
        /// </summary>
        public List<FrameData> Flush(out bool isSuccess)
        {
            if (_circularBuffer.Count == 0)
            {
                isSuccess = false;
                return null;
            }
            var results = Parse([], 0, 0, out isSuccess);
            if (_currentState != ParseState.WaitingForHeader)
            {
                Reset();
                _circularBuffer.Clear();
            }
            return results;
        }

        /// <summary>
        /// Same as Flush but drives ParseJPG, so buffered bytes are read with the JPEG header
        /// layout.
        /// </summary>
        public List<FrameData> FlushJPG(out bool isSuccess)
        {
            if (_circularBuffer.Count == 0)
            {
                isSuccess = false;
                return null;
            }
            var results = ParseJPG([], 0, 0, out isSuccess);
            if (_currentState != ParseState.WaitingForHeader)
            {
                Reset();
                _circularBuffer.Clear();
            }
            return results;
        }

        public int BufferCount => _circularBuffer.Count;
        public ParseState CurrentState => _currentState;
        /// <summary>
        /// Returns to the header state with a fresh frame; buffered bytes and the TLV fields are
        /// left as they are, so parsing goes on from the next unread byte.
        /// </summary>
        public void Reset()
        {

            _currentState = ParseState.WaitingForHeader;
            _currentFrame = new FrameData();
            _bytesRequired = 8;
            _additionalDataLength = 0;
        }

        /// <summary>
        /// Appends count bytes from data at offset to the buffer, then moves the raw-frame states
        /// forward as far as the buffered bytes allow. The loop stops after a complete frame, so
        /// one call returns at most one frame even when more are buffered; the rest wait for the
        /// next call or for Flush. isSuccess is true only when this call completed a frame.
        /// Example: a 4x2 image with a 3-byte TLV block needs 8 + 8 + 5 + 3 = 24 bytes, in one call
        /// or in many.
        /// </summary>
        public List<FrameData> Parse(byte[] data, int offset, int count, out bool isSuccess)
        {
            var results = new List<FrameData>(2);
            isSuccess = false;
            // 存储新数据
            _circularBuffer.EnqueueRange(data, offset, count);
            CircularBufferLength = _circularBuffer.Count;
            bool canContinue;
            do
            {
                canContinue = false;
                _currentNum++;
                Console.WriteLine($"CurrentNum:{_currentNum}");
                switch (_currentState)
                {
                    case ParseState.WaitingForHeader:
                        // 获取所需数据
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var headerData = _circularBuffer.Dequeue(_bytesRequired);
                            Console.WriteLine();
                            ParseHeader(headerData);
                            // A rejected header leaves Width 0, the parser reset and the buffer
                            // emptied: the next bytes are read as a header again.
                            if (_currentFrame.Width == 0)
                                break;
                            _currentState = ParseState.WaitingForImageData;
                            // Raw frames carry one byte per pixel, so a 1280x960 frame needs
                            // 1,228,800 bytes before the state can advance.
                            _bytesRequired = _currentFrame.Width * _currentFrame.Height;
                            canContinue = true;
                        }
                        isSuccess = false;
                        break;
                    case ParseState.WaitingForImageData:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            SetImageData(_circularBuffer.Dequeue(_bytesRequired));
                            _currentState = ParseState.WaitingForDecodeInfo;
                            _bytesRequired = 5;
                            canContinue = true;
                        }
                        isSuccess = false;
                        break;
                    case ParseState.WaitingForDecodeInfo:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var infoData = _circularBuffer.Dequeue(_bytesRequired);
                            ParseDecodeInfo(infoData);
                            // _bytesRequired can be 0 here; the next pass then dequeues an empty
                            // array and the frame completes with no TLV records.
                            _currentState = ParseState.WaitingForAdditionalData;
                            _bytesRequired = _additionalDataLength;
                            canContinue = true;
                        }
                        isSuccess = false;
                        break;
                    case ParseState.WaitingForAdditionalData:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var additionalData = _circularBuffer.Dequeue(_bytesRequired);
                            ParseAdditionalData(additionalData);
                            // The frame object is added before Reset swaps in a new one, so the
                            // returned frame belongs to the caller.
                            results.Add(_currentFrame);
                            Reset();
                            isSuccess = true;
                            // Stopping here limits each call to one frame.
                            canContinue = false;
                        }
                        break;
                }
            } while (canContinue);
            return results;
        }

        /// <summary>
        /// Same machine as Parse, for JPEG frames: the header gives an explicit image length, and
        /// the image bytes must start with the JPEG start marker FF D8 and end with the end marker
        /// FF D9. A frame whose markers do not match is dropped, and the bytes after it are read as
        /// a new header on the next call.
        /// </summary>
        public List<FrameData> ParseJPG(byte[] data, int offset, int count, out bool isSuccess)
        {
            var results = new List<FrameData>(2);
            isSuccess = false;
            // 存储新数据
            _circularBuffer.EnqueueRange(data, offset, count);
            CircularBufferLength = _circularBuffer.Count;
            bool canContinue;
            do
            {
                canContinue = false;
                switch (_currentState)
                {
                    case ParseState.WaitingForHeader:
                        // 获取所需数据
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var headerData = _circularBuffer.Dequeue(_bytesRequired);
                            ParseHeaderJPG(headerData);
                            Console.WriteLine("imageLengthByte:" + BitConverter.ToString(headerData));
                            _currentState = ParseState.WaitingForImageData;
                            // ImageDataLength was just set from header bytes 4-7 by
                            // ParseHeaderJPG.
                            _bytesRequired = _currentFrame.ImageDataLength;
                            canContinue = true;
                        }

                        break;
                    case ParseState.WaitingForImageData:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            byte[] imageBytes = _circularBuffer.Dequeue(_bytesRequired);
                            var hexBuilder = new StringBuilder();
                            foreach (byte b in imageBytes)
                            {
                                hexBuilder.Append($"{b:X2} ");
                            }
                            // Checks for at least two bytes, FF D8 at the front and FF D9 at the
                            // back; a 1024-byte image that starts FF D8 but ends 00 00 is
                            // rejected.
                            if (imageBytes.Length < 2 || imageBytes[0] != 0xFF || imageBytes[1] != 0xD8 || imageBytes[imageBytes.Length - 2] != 0xFF || imageBytes[imageBytes.Length - 1] != 0xD9)
                            {
                                Console.WriteLine("JPG格式错误：非标准JPG文件头/尾");
                                // Only this frame is lost: its header and image bytes are already
                                // consumed, and the loop stops until the next call.
                                Reset();
                            }
                            else
                            {
                                SetImageData(imageBytes);
                                _currentState = ParseState.WaitingForDecodeInfo;
                                _bytesRequired = 5;
                                canContinue = true;
                            }
                        }
                        break;
                    case ParseState.WaitingForDecodeInfo:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var infoData = _circularBuffer.Dequeue(_bytesRequired);
                            ParseDecodeInfo(infoData);
                            _currentState = ParseState.WaitingForAdditionalData;
                            _bytesRequired = _additionalDataLength;
                            canContinue = true;
                        }
                        break;
                    case ParseState.WaitingForAdditionalData:
                        if (_circularBuffer.Count >= _bytesRequired)
                        {
                            var additionalData = _circularBuffer.Dequeue(_bytesRequired);
                            ParseAdditionalData(additionalData);
                            results.Add(_currentFrame);
                            Reset();
                            isSuccess = true;
                            canContinue = false;
                        }
                        break;
                }
            } while (canContinue);
            return results;
        }

        private void SetImageData(byte[] imageData)
        {
            _currentFrame.ImageData = imageData;
        }

        /// <summary>
        /// Reads the 5-byte block: byte 0 is the decode count, bytes 1-2 the decode time in ms and
        /// bytes 3-4 the TLV block length, the last two as Int16 in machine byte order. Example on
        /// a little-endian machine: 02 0A 00 06 00 gives 2 results, 10 ms and a 6-byte TLV block.
        /// </summary>
        private void ParseDecodeInfo(byte[] decodeInfo)
        {
            _currentFrame.DecodeCount = decodeInfo[0];
            _currentFrame.DecodeTimeMs = BitConverter.ToInt16(decodeInfo, 1);
            _additionalDataLength = BitConverter.ToInt16(decodeInfo, 3);
        }

        /// <summary>
        /// Splits the TLV block into records made of one tag byte, an Int16 value length and that
        /// many value bytes, and passes each complete value to ProcessTlvValue. The received count
        /// starts at 0 on every call and the whole block arrives at once, so a value is either
        /// taken in one piece or left unprocessed when the block ends early. Example: 01 03 00 41
        /// 42 43 gives tag DecodeResult with the 3-byte value ABC.
        /// </summary>
        private void ParseAdditionalData(byte[] additionalData)
        {
            _currentState = ParseState.ParsingTLV;
            _tlvValueReceived = 0;
            while (additionalData.Length != 0)
            {
                if (_tlvValueReceived == 0)
                {
                    // 1. TLV头解析（保留最后1字节）
                    if (additionalData.Length < 1)
                    {
                        return;
                    }

                    _currentTag = (TlvTag)additionalData[0];
                    additionalData = [.. additionalData.Skip(1).Take(additionalData.Length - 1)];
                    // A tag followed by fewer than two length bytes ends the scan.
                    if (additionalData.Length < 2)
                    {
                        return;
                    }

                    _tlvValueLength = BitConverter.ToInt16(additionalData, 0);
                    additionalData = [.. additionalData.Skip(2).Take(additionalData.Length - 2)];
                }
                // 2. 值数据处理

                int bytesToTake = Math.Min(_tlvValueLength - _tlvValueReceived, additionalData.Length);
                // A declared length of zero or less also ends the scan, so records after it are
                // not read.
                if (bytesToTake <= 0)
                {
                    return;
                }

                // When the record completes, valuePart holds its whole value, because the value is
                // taken in one chunk within this call.
                var valuePart = additionalData.Take(bytesToTake).ToArray();
                additionalData = [.. additionalData.Skip(bytesToTake).Take(additionalData.Length - bytesToTake)];
                _tlvValueReceived += bytesToTake;

                // 3. 完成检测
                if (_tlvValueReceived >= _tlvValueLength)
                {
                    ProcessTlvValue(_currentTag, valuePart);
                    _tlvValueReceived = 0;
                }
            }
        }

        /// <summary>
        /// Reads the 8-byte raw header: bytes 0-3 are the frame number as Int32, bytes 4-5 the
        /// width and bytes 6-7 the height as Int16. Each side must be 1 to 4096. Otherwise the
        /// exception is caught here, _buffer is searched for a header, and the parser is reset with
        /// its ring buffer emptied, which loses every buffered byte. Example: 1280x960 announces 8
        /// + 1,228,800 + 5 = 1,228,813 bytes through FrameStarted.
        /// </summary>
        private void ParseHeader(byte[] headerData)
        {
            try
            {
                if (headerData.Length < 8)
                {
                    return;
                }

                // 解析图像尺寸
                int width = BitConverter.ToInt16(headerData, 4);
                int height = BitConverter.ToInt16(headerData, 6);
                // 尺寸校验
                if (width <= 0 || width > 4096 || height <= 0 || height > 4096)
                {
                    throw new InvalidDataException($"无效的图像尺寸: {width}x{height}");
                }
                _currentFrame.FrameNumber = BitConverter.ToInt32(headerData, 0);
                _currentFrame.Width = width;
                _currentFrame.Height = height;

                // 计算本帧总长度
                int totalLength = 8 + width * height + 5; // 帧头 + 图像数据 + 解码信息

                FrameStarted?.Invoke(totalLength);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"帧头解析错误: {ex.Message}");
                FindNextFrameHeader();
                Reset();
                _circularBuffer.Clear();
            }
        }

        /// <summary>
        /// Reads the JPEG header: bytes 0-3 are the frame number and bytes 4-7 the image length,
        /// both Int32. The length must be 1024 bytes to 10 MiB, and a failure gets the same
        /// recovery as in ParseHeader. Example: a 50,000-byte image announces 50,013 bytes.
        /// </summary>
        private void ParseHeaderJPG(byte[] headerData)
        {
            try
            {
                if (headerData.Length < 8)
                    return;

                int imageLength = BitConverter.ToInt32(headerData, 4);

                if (imageLength <= 0 || imageLength < 1024 || imageLength > 10 * 1024 * 1024)
                {
                    throw new InvalidDataException($"JPG长度非法：{imageLength} 字节");
                }

                _currentFrame.FrameNumber = BitConverter.ToInt32(headerData, 0);
                _currentFrame.ImageDataLength = imageLength;
                int totalLength = 8 + imageLength + 5;
                FrameStarted?.Invoke(totalLength);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"JPG帧头解析错误: {ex.Message}");
                FindNextFrameHeader();
                Reset();
                _circularBuffer.Clear();
            }
        }
        /// <summary>
        /// 验证帧头合法性
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        /// <returns>帧头是否合法</returns>
        private static bool IsValidHeader(short width, short height) => (width >= 600 && width <= 1300) && (height >= 450 && height <= 1100);

        /// <summary>
        /// 查找下一个帧头（从缓冲区开头开始）
        /// </summary>
        private void FindNextFrameHeader()
        {
            // 调整搜索范围，避免越界
            int startIndex = Math.Min(1, _buffer.Count - 8);
            // startIndex is 1 once the list holds 9 or more bytes, so offset 0 is then never
            // tested; endIndex caps the offsets at the first 1024 and leaves 8 bytes after each
            // one. Example: with 20 bytes, offsets 1 to 12 are tested.
            int endIndex = Math.Min(_buffer.Count - 7, 1024);

            // 候选帧头索引列表
            var candidateIndices = new List<int>();

            // 第一阶段：快速扫描可能的候选帧头位置
            for (int i = startIndex; i < endIndex; i++)
            {
                try
                {
                    // Each try copies the whole list into a new array before slicing; a read past
                    // the end throws and that offset is skipped.
                    var span = new Span<byte>([.. _buffer]).Slice(i);
                    // Width and height are read little-endian at offsets 4 and 6, the same places
                    // ParseHeader reads them.
                    short width = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(span.Slice(4));
                    short height = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(span.Slice(6));

                    // 只对尺寸进行初步筛选
                    if (width > 600 && width < 1300 && height > 450 && height < 1100)
                    {
                        candidateIndices.Add(i);
                    }
                }
                catch { continue; }
            }

            // 第二阶段：从候选帧头中寻找最可能的真实帧头
            foreach (var candidateIndex in candidateIndices)
            {
                try
                {
                    var span = new Span<byte>([.. _buffer]).Slice(candidateIndex);
                    var frameNum = System.Buffers.Binary.BinaryPrimitives.ReadInt32LittleEndian(span);
                    short width = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(span.Slice(4));
                    short height = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(span.Slice(6));
                    if (IsValidHeader(width, height))
                    {
                        // 找到高置信度的帧头，直接返回
                        int bytesToSkip = candidateIndex;
                        // Bytes before the accepted candidate are removed, so the list then starts
                        // at that header.
                        _buffer.RemoveRange(0, bytesToSkip);
                        Console.WriteLine($"同步到新帧头，跳过 {bytesToSkip} 字节");
                        return;
                    }
                }
                catch { continue; }
            }

            // 快速跳过策略：如果没找到候选帧头，快速跳过一段数据并重新扫描
            int defaultSkip = Math.Min(_buffer.Count, 128); // 每次最多跳过128字节
            // Without a candidate, up to 128 bytes are dropped from the front; a 50-byte list is
            // emptied.
            _buffer.RemoveRange(0, defaultSkip);

            Console.WriteLine($"未找到有效帧头，跳过 {defaultSkip} 字节");
        }

        /// <summary>
        /// Stores one complete TLV value on the current frame, chosen by tag: UTF-8 text, a flag
        /// that is true when the first byte is nonzero, a list of length-prefixed results, or
        /// corner coordinates. DecodeResult replaces any earlier value, while the list fields are
        /// appended to.
        /// </summary>
        private void ProcessTlvValue(TlvTag tag, byte[] valueData)
        {
            switch (tag)
            {
                case TlvTag.DecodeResult:
                    _currentFrame.DecodeResult = Encoding.UTF8.GetString(valueData);
                    break;
                case TlvTag.EndFrameFlag:
                    _currentFrame.IsEndFrame = valueData.Length > 0 && valueData[0] != 0;
                    break;
                case TlvTag.DecodeResults:
                    ParseDecodeResults(valueData);
                    break;
                case TlvTag.CodeAreaCoords:
                    ParseCodeAreaCoords(valueData);
                    // ConvertToPoints walks every code area of the frame, not only those just
                    // added.
                    ConvertToPoints();
                    break;
            }
        }

        /// <summary>
        /// Reads consecutive entries, each an Int16 length followed by that many UTF-8 bytes. It
        /// stops without error at a single trailing byte or at a length that runs past the end, and
        /// keeps the entries read so far. Example: 02 00 4F 4B 01 00 41 gives OK, then A.
        /// </summary>
        private void ParseDecodeResults(byte[] data)
        {
            int offset = 0;
            while (offset < data.Length)
            {
                if (offset + 2 > data.Length)
                {
                    break;
                }

                // 读取长度
                short length = BitConverter.ToInt16(data, offset);
                offset += 2;
                if (offset + length > data.Length)
                {
                    break;
                }

                // 读取値
                var resultValue = Encoding.UTF8.GetString(data, offset, length);
                offset += length;

                _currentFrame.DecodeResults.Add(new DecodeResult
                {
                    Length = length,
                    Value = resultValue
                });
            }
        }

        /// <summary>
        /// Each code area takes 16 bytes: four Int16 x, y pairs for the LT, RT, RB and LB points,
        /// in that order. A length that is not a multiple of 16 drops the whole value; 32 bytes
        /// give two areas and 0 bytes give none.
        /// </summary>
        private void ParseCodeAreaCoords(byte[] data)
        {
            if (data.Length % 16 != 0)
            {
                Console.WriteLine($"无效的码区坐标数据长度: {data.Length}");
                return;
            }
            int codeCount = data.Length / 16;
            for (int i = 0; i < codeCount; i++)
            {
                int offset = i * 16;
                var area = new CodeArea
                {
                    LT = new Point(
                        BitConverter.ToInt16(data, offset),
                        BitConverter.ToInt16(data, offset + 2)),
                    RT = new Point(
                        BitConverter.ToInt16(data, offset + 4),
                        BitConverter.ToInt16(data, offset + 6)),
                    RB = new Point(
                        BitConverter.ToInt16(data, offset + 8),
                        BitConverter.ToInt16(data, offset + 10)),
                    LB = new Point(
                        BitConverter.ToInt16(data, offset + 12),
                        BitConverter.ToInt16(data, offset + 14))
                };
                _currentFrame.CodeAreas.Add(area);
            }

        }

        /// <summary>
        /// Flattens every code area into Points in the order LT, RT, RB, LB, four points per area.
        /// </summary>
        private void ConvertToPoints()
        {
            foreach (var codeArea in _currentFrame.CodeAreas)
            {
                _currentFrame.Points.Add(codeArea.LT);
                _currentFrame.Points.Add(codeArea.RT);
                _currentFrame.Points.Add(codeArea.RB);
                _currentFrame.Points.Add(codeArea.LB);
            }
        }

        /// <summary>
        /// Fixed-capacity byte FIFO over one array: _head is the next byte to read, _tail the next
        /// slot to write and _count the number of bytes held. The indices wrap modulo Capacity, and
        /// nothing is overwritten.
        /// </summary>
        private class CircularBuffer
        {
            private readonly byte[] _buffer;
            private int _head;
            private int _tail;
            private int _count;

            public int Capacity { get; }
            public int Count => _count;

            public CircularBuffer(int capacity)
            {
                Capacity = capacity;
                _buffer = new byte[capacity];
            }

            public void Enqueue(byte item)
            {
                if (_count == Capacity)
                {
                    throw new InvalidOperationException("Buffer full");
                }

                _buffer[_tail] = item;
                _tail = (_tail + 1) % Capacity;
                _count++;
            }

            /// <summary>
            /// Checks room for the whole range first, so a chunk that does not fit throws and
            /// leaves the buffer unchanged.
            /// </summary>
            public void EnqueueRange(byte[] data, int offset, int count)
            {
                if (_count + count > Capacity)
                {
                    throw new InvalidOperationException("Buffer overflow");
                }

                for (int i = 0; i < count; i++)
                {
                    _buffer[_tail] = data[offset + i];
                    _tail = (_tail + 1) % Capacity;
                }
                _count += count;
            }

            /// <summary>
            /// Copies count bytes from _head into a new array, using two block copies when they
            /// wrap past the end. Example: with capacity 10, _head at 8 and 4 bytes wanted, indices
            /// 8-9 and then 0-1 are copied, and _head becomes 2.
            /// </summary>
            public byte[] Dequeue(int count)
            {
                if (count > _count)
                {
                    throw new InvalidOperationException("Not enough data");
                }

                var result = new byte[count];
                if (_head + count <= Capacity)
                {
                    // 连续内存复制
                    Buffer.BlockCopy(_buffer, _head, result, 0, count);
                }
                else
                {
                    // 跨边界复制
                    int firstPart = Capacity - _head;
                    Buffer.BlockCopy(_buffer, _head, result, 0, firstPart);
                    Buffer.BlockCopy(_buffer, 0, result, firstPart, count - firstPart);
                }

                _head = (_head + count) % Capacity;
                _count -= count;
                return result;
            }

            /// <summary>
            /// Only the indices are reset; the array keeps its old contents, but none of them can
            /// be read.
            /// </summary>
            public void Clear()
            {
                _head = _tail = _count = 0;
            }
        }
    }
}
