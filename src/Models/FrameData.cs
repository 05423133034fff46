using System.Collections.Generic;
using System.Windows;

namespace DraraDor.Models
{
    /// <summary>
    /// 一帧图像: what FrameParser reads from the device's image stream.
    /// </summary>
    public class FrameData
    {
        public int FrameNumber { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// JPEG 帧的图像字节数
        /// </summary>
        public int ImageDataLength { get; set; }
        /// <summary>
        /// Gray8 pixels, or the JPEG file bytes
        /// </summary>
        public byte[] ImageData { get; set; }
        public byte DecodeCount { get; set; }
        public short DecodeTimeMs { get; set; }
        public string DecodeResult { get; set; }
        public List<DecodeResult> DecodeResults { get; } = new List<DecodeResult>();
        public bool IsEndFrame { get; set; }
        public bool IsFrameNG { get; set; }

        // The code-area lists are created on first use, so a frame without code areas needs no
        // WPF type.
        private List<CodeArea> _codeAreas;
        public List<CodeArea> CodeAreas => _codeAreas ??= new List<CodeArea>();

        private List<Point> _points;
        /// <summary>
        /// 码区四角, LT, RT, RB, LB for each code area
        /// </summary>
        public List<Point> Points => _points ??= new List<Point>();
    }

    public class DecodeResult
    {
        public short Length { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// 码区: the four corners of one decoded code in image pixels.
    /// </summary>
    public class CodeArea
    {
        public Point LT { get; set; }
        public Point RT { get; set; }
        public Point RB { get; set; }
        public Point LB { get; set; }
    }

    /// <summary>
    /// 历史帧: one shown frame kept in Device.ImageHistory.
    /// </summary>
    public class FrameHistoryItem
    {
        public System.Windows.Media.Imaging.BitmapSource SourceImage { get; set; }
        public System.Windows.Media.Imaging.BitmapSource FullImage { get; set; }
        public System.Windows.Media.Imaging.BitmapSource Thumbnail { get; set; }
        public System.DateTime Timestamp { get; set; }
        public bool IsNG { get; set; }
    }
}
