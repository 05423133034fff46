using DraraDor.Models;
using ScannerStandIn;
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace DraraDor.Tests
{
    public class FrameParserTests
    {
        [Fact]
        public void Parse_ReadsARawFrameAsTheScannerStreamsIt()
        {
            // Frame 10 is a frame without a code (NG); it is the last one of the grab.
            byte[] stream = ImageStream.BuildFrame(new ScannerState(), 10, true, out var info);
            var parser = new FrameParser();

            // The stream arrives in pieces; the frame is complete with the last one.
            Assert.Empty(parser.Parse(stream, 0, 1000, out bool done));
            Assert.False(done);
            var frame = parser.Parse(stream.Skip(1000).ToArray(), 0, stream.Length - 1000, out done).Single();

            Assert.True(done);
            Assert.Equal((info.FrameNumber, info.Width, info.Height), (frame.FrameNumber, frame.Width, frame.Height));
            Assert.Equal(stream.Skip(8).Take(info.Width * info.Height), frame.ImageData);
            Assert.Equal(info.DecodeTimeMs, frame.DecodeTimeMs);
            Assert.Null(frame.DecodeResult);
            Assert.True(frame.IsEndFrame);
        }

        [Fact]
        public void Parse_ReadsTheNextFrameAfterARejectedHeader()
        {
            // A header of width and height 0, then the next frame in the next read.
            byte[] stream = ImageStream.BuildFrame(new ScannerState { ImageWidth = 48, ImageHeight = 32 }, 2, false, out _);
            var parser = new FrameParser();

            Assert.Empty(parser.Parse(new byte[8], 0, 8, out _));
            var frame = parser.Parse(stream, 0, stream.Length, out bool done).Single();

            Assert.True(done);
            Assert.Equal((2, 48, 32), (frame.FrameNumber, frame.Width, frame.Height));
        }

        [Fact]
        public void ParseJPG_ReadsTheImageAndTheDecodeResult()
        {
            // Header (frame number, image length), a JPEG from FF D8 to FF D9, decode info
            // (count, time, TLV length), then the decode result and the end flag.
            byte[] jpeg = new byte[1200];
            jpeg[0] = 0xFF; jpeg[1] = 0xD8; jpeg[^2] = 0xFF; jpeg[^1] = 0xD9;
            byte[] text = Encoding.UTF8.GetBytes("6901234567892");
            byte[] tlv = new byte[] { 0x01 }.Concat(BitConverter.GetBytes((short)text.Length)).Concat(text)
                .Concat(new byte[] { 0x02, 0x01, 0x00, 0x00 }).ToArray();
            byte[] stream = BitConverter.GetBytes(7).Concat(BitConverter.GetBytes(jpeg.Length)).Concat(jpeg)
                .Concat(new byte[] { 1 }).Concat(BitConverter.GetBytes((short)12)).Concat(BitConverter.GetBytes((short)tlv.Length))
                .Concat(tlv).ToArray();

            var frame = new FrameParser().ParseJPG(stream, 0, stream.Length, out bool done).Single();

            Assert.True(done);
            Assert.Equal(7, frame.FrameNumber);
            Assert.Equal(jpeg, frame.ImageData);
            Assert.Equal(("6901234567892", (short)12, false), (frame.DecodeResult, frame.DecodeTimeMs, frame.IsEndFrame));
        }
    }
}
