/*
 * Holds one barcode decode result: text, four location points preset as an array, decode time and
 * success.
 */
using System.Windows;

namespace DraraDor.Models
{
    public class BarcodeInfo
    {
        public string Content { get; set; }
        public Point[] Locations { get; set; } = new Point[4];
        public int DecodeTime { get; set; }
        public bool IsSuccess { get; set; }
    }
}
