// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// ImageStream builds the raw image frames the scanner streams after ReadGrabImg, in the format
// FrameParser.Parse reads:
//   int32 frameNumber, int16 width, int16 height          (little-endian, 1..4096)
//   width*height bytes of Gray8
//   uint8 decodeCount, int16 decodeTimeMs, int16 addLen
//   addLen bytes of TLV: tag u8, len int16, value
//     01 decode result (UTF-8)   02 end-frame flag (1 byte)
//     03 decode results (int16 len + UTF-8, repeated)   04 code areas (4 x (int16 x, int16 y): LT RT RB LB)
// The picture is a gray gradient with a square "code" whose modules come from the decoded text
// and whose place moves with the frame number; every tenth frame has no code and so no result (NG).
using System;
using System.Collections.Generic;
using System.Text;

namespace ScannerStandIn
{
    public static class ImageStream
    {
        public sealed class FrameInfo
        {
            public int FrameNumber, Width, Height, DecodeTimeMs;
            internal string DecodeResult;   // null for an NG frame
            internal short[] Corners;        // LT.x LT.y RT.x RT.y RB.x RB.y LB.x LB.y, or null
        }

        /// <summary>Builds frame <paramref name="frameNumber"/> (from 1) from the state; the state's decode counter advances on a good frame.</summary>
        public static byte[] BuildFrame(ScannerState state, int frameNumber, bool isEndFrame, out FrameInfo info)
        {
            int w = Math.Clamp(state.ImageWidth, 1, 4096), h = Math.Clamp(state.ImageHeight, 1, 4096);
            info = new FrameInfo { FrameNumber = frameNumber, Width = w, Height = h };
            var pixels = new byte[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    pixels[y * w + x] = (byte)(64 + ((x + y + frameNumber * 4) & 0x7F));

            bool ng = frameNumber % 10 == 0;
            int side = Math.Min(w, h) / 4 / 8 * 8;
            if (!ng && side >= 16)
            {
                string text = state.NextDecodeText();
                int x0 = (frameNumber * 16) % Math.Max(1, w - side), y0 = (h - side) / 2;
                DrawCode(pixels, w, x0, y0, side, Encoding.UTF8.GetBytes(text));
                info.DecodeResult = text;
                info.Corners = new[] { (short)x0, (short)y0, (short)(x0 + side - 1), (short)y0,
                                       (short)(x0 + side - 1), (short)(y0 + side - 1), (short)x0, (short)(y0 + side - 1) };
                int sum = 0;
                foreach (char c in text) sum += c;
                info.DecodeTimeMs = 8 + sum % 25;
            }
            else info.DecodeTimeMs = 40;

            var tlv = new List<byte>();
            if (info.DecodeResult != null)
            {
                byte[] t = Encoding.UTF8.GetBytes(info.DecodeResult);
                AddTlv(tlv, 0x01, t);
                var results = new List<byte>();
                results.AddRange(BitConverter.GetBytes((short)t.Length));
                results.AddRange(t);
                AddTlv(tlv, 0x03, results.ToArray());
                var area = new List<byte>();
                foreach (short v in info.Corners) area.AddRange(BitConverter.GetBytes(v));
                AddTlv(tlv, 0x04, area.ToArray());
            }
            AddTlv(tlv, 0x02, new[] { isEndFrame ? (byte)1 : (byte)0 });

            var frame = new List<byte>(8 + pixels.Length + 5 + tlv.Count);
            frame.AddRange(BitConverter.GetBytes(frameNumber));
            frame.AddRange(BitConverter.GetBytes((short)w));
            frame.AddRange(BitConverter.GetBytes((short)h));
            frame.AddRange(pixels);
            frame.Add(info.DecodeResult != null ? (byte)1 : (byte)0);
            frame.AddRange(BitConverter.GetBytes((short)info.DecodeTimeMs));
            frame.AddRange(BitConverter.GetBytes((short)tlv.Count));
            frame.AddRange(tlv);
            return frame.ToArray();
        }

        private static void AddTlv(List<byte> tlv, byte tag, byte[] value)
        {
            tlv.Add(tag);
            tlv.AddRange(BitConverter.GetBytes((short)value.Length));
            tlv.AddRange(value);
        }

        /// <summary>A white square with a black border and 8x8-pixel modules taken from the bits of the text.</summary>
        private static void DrawCode(byte[] pixels, int w, int x0, int y0, int side, byte[] bits)
        {
            int modules = side / 8;
            for (int my = 0; my < modules; my++)
                for (int mx = 0; mx < modules; mx++)
                {
                    bool border = mx == 0 || my == 0 || mx == modules - 1 || my == modules - 1;
                    int bit = my * modules + mx;
                    bool dark = border || (bits.Length > 0 && (bits[(bit / 8) % bits.Length] >> (bit % 8) & 1) != 0);
                    for (int py = 0; py < 8; py++)
                        for (int px = 0; px < 8; px++)
                            pixels[(y0 + my * 8 + py) * w + x0 + mx * 8 + px] = dark ? (byte)0 : (byte)255;
                }
        }
    }
}
