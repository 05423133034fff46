/*
 * Finds COM ports through WMI and looks up details of the device behind a port name. GetPortNames
 * pulls "COMn" tokens out of Plug and Play device names. The lookup methods build WQL queries that
 * pass port names through EscapeWql so they stay inside a quoted literal. GetCurrentlyUsedPorts
 * instead tries to open each port the SerialPort class reports.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace DraraDor.Models.Comm
{
    public static class SerialPortHelper
    {
        /// <summary>
        /// Doubles backslashes before escaping single quotes, because the reverse order would
        /// double the backslash just placed before each quote. Null becomes an empty string; "COM3"
        /// passes unchanged and "a'b" becomes "a\'b".
        /// </summary>
        private static string EscapeWql(string? value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Each Plug and Play entity whose name contains "COM" and a parenthesised token such as
        /// "(COM3)" yields that token, matched without regard to case. Names containing the fixed
        /// Bluetooth serial-link phrase are skipped.
        /// </summary>
        public static string[] GetPortNames()
        {
            List<string> portList = [];

            using (var searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity"))

            {

                // Any exception restarts the whole enumeration, at most 5 times, so a failure that
                // keeps recurring returns the ports found so far.
                var repeat = true;// 上次会出现managementexception异常 所以循环获取
                var tries = 0;
                while (repeat && tries++ < 5)
                {
                    try
                    {
                        // portList is not cleared when a retry starts, so ports found before the
                        // exception are added again. The deduplication below removes those
                        // repeats.
                        foreach (var obj in searcher.Get())
                        {
                            if (obj.Properties["Name"].Value != null)
                            {
                                var name = obj.Properties["Name"].Value.ToString();

                                if (name.Contains("COM") && !name.Contains("蓝牙链接上的标准串行"))
                                {
                                    Match match = Regex.Match(name, @"\((COM\d+)\)", RegexOptions.IgnoreCase);
                                    if (match.Success)
                                    {
                                        string comPort = match.Groups[1].Value;
                                        portList.Add(comPort);

                                    }
                                }
                            }

                        }

                        repeat = false;

                    }
                    catch { }
                }
            }

            // Removes duplicates while keeping the order of first appearance, which decides what
            // PortNameList and FirstOrDefault see first; the list is not sorted.
            List<string> uniquePortList = [];
            foreach (var port in portList)
            {
                if (!uniquePortList.Contains(port))
                {
                    uniquePortList.Add(port);
                }
            }
            return uniquePortList.ToArray();
        }
        /// <summary>
        /// Looks the port up by DeviceID in Win32_SerialPort and returns the Description of the
        /// last match, or an empty string when none matches.
        /// </summary>
        public static string GetPortDescription(string comPortName)
        {
            var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_SerialPort WHERE DeviceID='{EscapeWql(comPortName)}'");

            var friendlyName = "";
            int deviceCount = 0;
            foreach (var queryObj in searcher.Get())
            {
                friendlyName = ((ManagementObject)queryObj)["Description"].ToString();
                deviceCount++;
                Console.WriteLine($"COM Port {comPortName} Friendly Name: {friendlyName}  deviceCount {deviceCount}");
            }
            return friendlyName;
        }

        /// <summary>
        /// The pattern "%(COM1)%" includes the parentheses, so COM1 does not match a device named
        /// with "(COM10)". The vendor id is the four characters after "VID_" in the DeviceID, so
        /// "USB\VID_abcd&amp;PID_..." gives "abcd". With several matches the last one wins, and any
        /// error returns an empty string.
        /// </summary>
        public static string GetVendorId(string comPortName)
        {
            var vendorId = string.Empty;
            var pid = string.Empty;


            try
            {
                string query = $"SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%({EscapeWql(comPortName)})%'";
                Console.WriteLine("search" + query);
                var searcher = new ManagementObjectSearcher(query);

                foreach (var obj in searcher.Get())
                {

                    var deviceId = ((ManagementObject)obj)["DeviceID"].ToString();
                    Console.WriteLine("deviceId" + deviceId);
                    int vidIndex = deviceId.IndexOf("VID_") + 4;
                    int pidIndex = deviceId.IndexOf("PID_") + 4;
                    vendorId = deviceId.Substring(vidIndex, 4);
                    pid = deviceId.Substring(pidIndex, 4);
                }
                return vendorId;
            }
            catch { }
            return "";
        }

        /// <summary>
        /// This pattern has no parentheses, so "COM1" also matches "COM10". The Description of the
        /// first match whose PNPClass is "Ports" is returned, or an empty string if none matches or
        /// an error occurs.
        /// </summary>
        public static string GetUSBSerialDeviceModel(string deviceID)
        {
            string usbSerialModel = string.Empty;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name like '%" + EscapeWql(deviceID) + "%'");

                foreach (ManagementObject managementObject in searcher.Get())
                {
                    if (managementObject["PNPClass"].ToString().Equals("Ports"))
                    {
                        usbSerialModel = managementObject["Description"].ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.ToString());
            }

            return usbSerialModel;
        }
        

        //检测指定串口号的Hardware值
        public static string? GetHardwareId(string portName)
        {
            // Returns the PNPDeviceID of the first entity named with "(portName)", or null when
            // nothing matches.
            using (var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_PnPEntity WHERE Name like '%({EscapeWql(portName)})%'"))
            {
                foreach (var device in searcher.Get())
                {
                    var hardwareId = device.GetPropertyValue("PNPDeviceID")?.ToString();
                    Console.WriteLine("hardwareId:" + hardwareId);
                    return hardwareId;
                }
            }
            return null; // 如果未找到匹配的设备，则返回null
        }

        /// <summary>
        /// Reports true when a matching entity has ConfigManagerErrorCode 0, the WMI code for a
        /// device working properly, and a non-empty PNPDeviceID. A present, working device
        /// therefore reads as true whether or not anything has it open. The pattern has no
        /// parentheses.
        /// </summary>
        public static bool IsUsbPortInUse(string usbPortName)
        {
            var query = $"SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%{EscapeWql(usbPortName)}%' AND ConfigManagerErrorCode = 0";

            var searcher = new ManagementObjectSearcher(query);
            foreach (ManagementObject obj in searcher.Get())
            {
                var deviceId = obj["PNPDeviceID"].ToString();
                Console.WriteLine(deviceId);
                if (!string.IsNullOrEmpty(deviceId))
                {
                    return true; // 设备正在使用中
                }
            }
            return false;
        }
        /// <summary>
        /// Opens each port that SerialPort.GetPortNames lists and counts any failure to open as in
        /// use, whatever its cause. Ports that do open are closed again by the using block.
        /// </summary>
        public static string[] GetCurrentlyUsedPorts()
        {
            var usedPorts = new string[] { };
            var portNameList = SerialPort.GetPortNames();

            foreach (var portName in portNameList)
            {
                using (var port = new SerialPort(portName))
                {
                    try
                    {
                        port.Open();
                    }
                    catch (Exception)
                    {
                        usedPorts = usedPorts.Append(portName).ToArray();
                    }

                }

            }
            return usedPorts;
        }
    }
}
