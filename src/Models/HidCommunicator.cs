/*
 * Wraps one HID device from HidLibrary: Connect opens the first device matching a vendor and
 * product ID and subscribes to its insert and remove events, SendData writes one output report,
 * and Disconnect closes and disposes the device. Connect calls Disconnect first, so only one
 * device is held at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using HidLibrary;

namespace DraraDor.Models
{
    public class HidCommunicator
    {
        private HidLibrary.IHidDevice _device;

        public bool IsConnected => _device != null && _device.IsConnected;

        /// <summary>
        /// Returns false when no device matches; when several match, only the first is used.
        /// </summary>
        public bool Connect(int vendorId, int productId)
        {
            Disconnect();

            var devices = HidLibrary.HidDevices.Enumerate(vendorId, productId).ToList();
            if (devices.Count == 0)
            {
                Console.WriteLine($"未找到设备: VID={vendorId:X4}, PID={productId:X4}");
                return false;
            }

            _device = devices.First();
            _device.OpenDevice();
            _device.Inserted += DeviceAttached;
            _device.Removed += DeviceRemoved;
            _device.MonitorDeviceEvents = true;

            Console.WriteLine($"已连接设备: VID={_device.Attributes.VendorHexId}, PID={_device.Attributes.ProductHexId}");
            Console.WriteLine($"输入报告长度: {_device.Capabilities.InputReportByteLength}, " +
                              $"输出报告长度: {_device.Capabilities.OutputReportByteLength}");

            return true;
        }

        /// <summary>
        /// Does nothing when no device is held; afterwards IsConnected is false.
        /// </summary>
        public void Disconnect()
        {
            if (_device != null)
            {
                _device.CloseDevice();
                _device.Dispose();
                _device = null;
                Console.WriteLine("设备已断开");
            }
        }

        public bool SendData(byte reportId, byte[] data)
        {
            if (!IsConnected)
            {
                Console.WriteLine("设备未连接");
                return false;
            }

            // 获取输出报告长度
            int outputLength = _device.Capabilities.OutputReportByteLength;

            if (outputLength == 0)
            {
                Console.WriteLine("设备不支持输出报告");
                return false;
            }

            var buffer = new byte[outputLength];
            // Byte 0 is always the report ID, 0 for a device without numbered reports, so the
            // data starts after it.
            int offset = 1;

            // 如果报告 ID 非0，添加到报文开头
            if (reportId != 0)
            {
                buffer[0] = reportId;
                offset = 1;
            }

            // 复制数据到发送缓冲区
            int dataLength = Math.Min(data.Length, outputLength - offset);
            Array.Copy(data, 0, buffer, offset, dataLength);

            Console.WriteLine($"发送数据: {BitConverter.ToString(buffer)}");
            bool success = _device.Write(buffer);  // 同步 Write

            if (!success)
            {
                Console.WriteLine("发送失败");
            }

            return success;
        }

        private void DeviceAttached()
        {
            Console.WriteLine("设备已连接");
        }

        private void DeviceRemoved()
        {
            Console.WriteLine("设备已断开");
            // Closes the handle but keeps _device, so IsConnected then depends on the device
            // object's own state.
            _device?.CloseDevice();
        }
    }
}
