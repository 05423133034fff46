/*
 * Converts between raw bytes, streams, files and WPF bitmaps. The two decoding methods return
 * frozen bitmaps, or null when anything fails. The file and stream methods let their exceptions
 * propagate. SaveBitmapSourceToFile picks a JPEG or BMP encoder, and every save writes through a
 * FileStream that overwrites its target.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// UTILITY CLASS FOR HANDLING IMAGE OPERATIONS
/// CONVERTING BETWEEN BYTE ARRAYS AND IMAGESOURCE
/// </summary>
namespace DraraDor.Utils.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// CONVERT byte[] TO ImageSource
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static BitmapImage ByteArrayToBitmapImage(byte[] byteArray)
        {
            //在方法内使用using语句。这是处理IDisposable对象的推荐方式，它可以确保资源被正确释放。
            try
            {
                // The stream is disposed when this block ends. OnLoad caching makes EndInit decode
                // every pixel before that happens, and Freeze then lets other threads use the
                // image.
                using (Stream stream = new MemoryStream(byteArray))
                {
                    BitmapImage bmp = new BitmapImage();
                    stream.Position = 0;
                    bmp.BeginInit();
                    bmp.CacheOption = BitmapCacheOption.OnLoad;
                    bmp.StreamSource = stream;
                    bmp.EndInit();
                    bmp.Freeze();
                    return bmp;
                }
            }
            catch
            {
            }
            // Reached only after a failure, such as null or undecodable bytes.
            return null;
        }

        /// <summary>
        /// CONVERT byte[] TO BitmapSource
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static BitmapSource ByteArrayToBitmapSource(int width, int height, byte[] bytes)
        {
            try
            {
                PixelFormat format = PixelFormats.Gray8;
                // Gray8 uses 8 bits per pixel, so each row takes width bytes: 640 wide gives a
                // stride of 640. The bytes must cover at least stride × height, or Create throws
                // and null is returned.
                int stride = width * format.BitsPerPixel / 8;

                BitmapSource bs = BitmapSource.Create(width, height, 0, 0, format, null, bytes, stride);
                bs.Freeze();
                return bs;
            }
            catch
            {
            }
            return null;
        }

        //流保存成文件
        public static void Stream2file(Stream stream, string fileName)
        {
            // The whole stream is copied from its start, wherever its position was, and is left
            // rewound.
            byte[] bytes = new byte[stream.Length];
            // The stream must support Length and Seek, and ReadExactly throws if it ends before
            // Length bytes have been read.
            stream.Seek(0, SeekOrigin.Begin);
            stream.ReadExactly(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);
            // FileMode.Create overwrites an existing file.
            FileStream fs = new FileStream(fileName, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(bytes);
            bw.Close();
            fs.Close();
        }

        //将文件读成流
        public static Stream File2stream(string fileName)
        {
            // The whole file is copied into memory and the file is closed. The returned stream
            // therefore starts at position 0 and does not hold the file open.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Writes the image as "JPG" (any case) or, for any other type, as BMP.
        /// </summary>
        public static void SaveBitmapSourceToFile(BitmapSource bitmap, string filePath, string type)
        {
            if (type.Equals("JPG", System.StringComparison.OrdinalIgnoreCase))
            {
                SaveAsJpg(bitmap, filePath);
            }
            else
            {
                SaveAsBmp(bitmap, filePath);
            }
        }

        private static void SaveAsJpg(BitmapSource bitmap, string filePath)
        {
            // 转换为兼容格式
            var convertedBitmap = bitmap;
            // Gray8 sources are converted to Bgr24 before JPEG encoding; every other format goes
            // to the encoder as it is.
            if (bitmap.Format == PixelFormats.Gray8)
            {
                convertedBitmap = new FormatConvertedBitmap(bitmap, PixelFormats.Bgr24, null, 0);
            }
            // JpegBitmapEncoder takes a QualityLevel from 1 to 100.
            var encoder = new JpegBitmapEncoder
            {
                QualityLevel = 85 // 设置合理质量值
            };
            SaveWithEncoder(convertedBitmap, filePath, encoder);
        }

        private static void SaveWithEncoder(BitmapSource bitmap, string filePath, BitmapEncoder encoder)
        {
            // The encoder gets one frame here, and each save method creates its own encoder.
            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                encoder.Save(stream);
            }
        }
        public static void SaveAsBmp(BitmapSource bitmapSource, string filePath)
        {
            var bmpEncoder = new BmpBitmapEncoder();
            // Writes the bitmap in whatever pixel format it has, without the Gray8 conversion that
            // the JPEG path applies.
            bmpEncoder.Frames.Add(BitmapFrame.Create(bitmapSource));

            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                bmpEncoder.Save(stream);
            }
        }
    }
}
