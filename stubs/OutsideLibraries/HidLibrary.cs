// Stand-in for HidLibrary (HidDevices, IHidDevice): a small stand-in written from DraraDor's
// callers, holding only the members DraraDor calls. It is a device stand-in with no HID access:
// HidDevices.Enumerate never finds a device and returns an empty sequence.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HidLibrary
{
    public delegate void InsertedEventHandler();

    public delegate void RemovedEventHandler();

    public static class HidDevices
    {
        /// <summary>
        /// The connected HID devices with this vendor and product id: none, in this stand-in.
        /// </summary>
        public static IEnumerable<IHidDevice> Enumerate(int vendorId, int productId)
        {
            return Enumerable.Empty<IHidDevice>();
        }
    }

    public interface IHidDevice : IDisposable
    {
        event InsertedEventHandler Inserted;

        event RemovedEventHandler Removed;

        bool IsConnected { get; }

        bool MonitorDeviceEvents { get; set; }

        HidDeviceAttributes Attributes { get; }

        HidDeviceCapabilities Capabilities { get; }

        void OpenDevice();

        void CloseDevice();

        /// <summary>
        /// Sends one output report; false when it could not be sent.
        /// </summary>
        bool Write(byte[] data);
    }

    public class HidDeviceAttributes
    {
        public HidDeviceAttributes(int vendorId, int productId)
        {
            VendorHexId = "0x" + vendorId.ToString("X4");
            ProductHexId = "0x" + productId.ToString("X4");
        }

        /// <summary>
        /// The vendor id as hex, for example "0x0483".
        /// </summary>
        public string VendorHexId { get; }

        public string ProductHexId { get; }
    }

    public class HidDeviceCapabilities
    {
        public HidDeviceCapabilities(short inputReportByteLength, short outputReportByteLength)
        {
            InputReportByteLength = inputReportByteLength;
            OutputReportByteLength = outputReportByteLength;
        }

        /// <summary>
        /// Length of an input report in bytes, report id byte included.
        /// </summary>
        public short InputReportByteLength { get; }

        public short OutputReportByteLength { get; }
    }
}
