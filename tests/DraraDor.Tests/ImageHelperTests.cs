/*
 * Checks that ImageHelper.Stream2file writes a MemoryStream's whole contents to a file even when
 * it is called right after writing, with the position still at the end.
 */
using DraraDor.Utils.Helpers;
using System.IO;
using Xunit;

namespace DraraDor.Tests
{
    public class ImageHelperTests
    {
        [Fact]
        public void Stream2file_SavesAStreamJustWritten()
        {
            // After the write the stream's position is at its end.
            var stream = new MemoryStream();
            stream.Write(new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 });
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".jpg");
            try
            {
                ImageHelper.Stream2file(stream, path);

                // ToArray returns every written byte whatever the position, so it gives the
                // expected file contents.
                Assert.Equal(stream.ToArray(), File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
