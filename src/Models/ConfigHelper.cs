/*
 * Keeps settings between runs by copying values between a Config object, stored as XML beside the
 * executable, and the view models reachable from MainViewModel. LoadConfig reads the file if it
 * exists and pushes each stored value into the DeviceTest and CmdInteraction view models.
 * SaveConfig does the reverse: it pulls current values into the Config and then writes the file.
 * GetDataFromConfig and SetDataToConfig mirror each other field by field, so a setting only
 * round-trips if it is handled in both. Both directions dereference the nested view-model objects
 * with no null checks, so MainViewModel and its children must be fully built before either call.
 */
using System;
using System.IO;
using DraraDor.Utils.Helpers;
using DraraDor.ViewModels;

namespace DraraDor.Models
{
    public static class ConfigHelper
    {
        /// <summary>
        /// Resolved once, when the type is first used, from the application base directory rather
        /// than the working directory. Starting the program from another folder still reads and
        /// writes the same file.
        /// </summary>
        private static readonly string _configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");

        /// <summary>
        /// When the file is missing, or deserializes to null, the view models are left untouched
        /// and a fresh Config is returned. That default object is not pushed into the UI, so it and
        /// the view models can disagree until SaveConfig copies the UI values into it.
        /// </summary>
        public static Config LoadConfig(MainViewModel mainViewModel)
        {
            Config config = null;

            if (File.Exists(_configFilePath))
            {
                config = XmlHelper.DeserializeFromFile<Config>(_configFilePath);

                // Values are applied only when deserialization produced an object; on a null
                // result the method falls through to the default below.
                if (config != null)
                {
                    config.GetDataFromConfig(mainViewModel);
                }
            }

            // The caller never receives null, so it can pass the result straight to SaveConfig.
            return config ?? new Config();
        }

        /// <summary>
        /// Copying must come before serializing; in the other order the file would get the previous
        /// values. The whole file is rewritten on each call.
        /// </summary>
        public static void SaveConfig(this Config config, MainViewModel mainViewModel)
        {
            config.SetDataToConfig(mainViewModel);
            XmlHelper.SerializeToFile(config, _configFilePath);
        }

        /// <summary>
        /// Every stored value is assigned as it stands, with no range or consistency checks. For
        /// example, a stored MinPort of 9000 with MaxPort 100 reaches the scan settings unchanged.
        /// </summary>
        private static void GetDataFromConfig(this Config config, MainViewModel mainViewModel)
        {
            var scanSerialPortSetting = mainViewModel.DeviceTestViewModel.ScanSerialPortSetting;
            scanSerialPortSetting.BaudRate = config.ScanSerialPortBaudRate;
            scanSerialPortSetting.Parity = config.ScanSerialPortParity;
            scanSerialPortSetting.DataBits = config.ScanSerialPortDataBits;
            scanSerialPortSetting.StopBits = config.ScanSerialPortStopBits;
            scanSerialPortSetting.SelectedNames = config.ScanSerialPortSelectedNames;

            var scanNetWorkSetting = mainViewModel.DeviceTestViewModel.ScanNetWorkSetting;
            scanNetWorkSetting.MinPort = config.ScanNetWorkMinPort;
            scanNetWorkSetting.MaxPort = config.ScanNetWorkMaxPort;
            scanNetWorkSetting.CanScanUdp = config.ScanNetCanUdp;
            scanNetWorkSetting.CanScanTcpClient = config.ScanNetCanTcpClient;
            scanNetWorkSetting.CanScanTcpServer = config.ScanNetCanTcpServer;
            scanNetWorkSetting.SelectedNames = config.ScanNetSelectedNames;

            var addDeviceModel = mainViewModel.DeviceTestViewModel.AddDeviceModel;
            addDeviceModel.HardwareInterface = config.AddDeviceHardwareInterface;
            addDeviceModel.PortName = config.AddDevicePortName;
            addDeviceModel.BaudRate = config.AddDeviceBaudRate;
            addDeviceModel.Parity = config.AddDeviceParity;
            addDeviceModel.DataBits = config.AddDeviceDataBits;
            addDeviceModel.StopBits = config.AddDeviceStopBits;
            addDeviceModel.NetworkType = config.AddDeviceNetworkType;
            addDeviceModel.LocalIp = config.AddDeviceLocalIp;
            addDeviceModel.LocalPort = config.AddDeviceLocalPort;
            addDeviceModel.RemoteIp = config.AddDeviceRemoteIp;
            addDeviceModel.RemotePort = config.AddDeviceRemotePort;

            var cmdInteractionViewModel = mainViewModel.CmdInteractionViewModel;
            // CommType only selects a transport; the settings for all four transports below are
            // restored whatever it holds, so switching type keeps the others' values.
            cmdInteractionViewModel.CommType = config.CommType;

            var serialPortComm = cmdInteractionViewModel.SerialPortComm;
            serialPortComm.PortName = config.RS232PortName;
            serialPortComm.BaudRate = config.RS232BaudRate;
            serialPortComm.Parity = config.RS232Parity;
            serialPortComm.DataBits = config.RS232DataBits;
            serialPortComm.StopBits = config.RS232StopBits;

            var tcpClientComm = cmdInteractionViewModel.TcpClientComm;
            tcpClientComm.RemoteIp = config.TcpClientRemoteIp;
            tcpClientComm.RemotePort = config.TcpClientRemotePort;

            var tcpServerComm = cmdInteractionViewModel.TcpServerComm;
            tcpServerComm.LocalIp = config.TcpServerLocalIp;
            tcpServerComm.LocalPort = config.TcpServerLocalPort;

            var udpComm = cmdInteractionViewModel.UdpComm;
            udpComm.LocalIp = config.UdpLocalIp;
            udpComm.LocalPort = config.UdpLocalPort;
            udpComm.RemoteIp = config.UdpRemoteIp;
            udpComm.RemotePort = config.UdpRemotePort;

            cmdInteractionViewModel.IsRecvAscii = config.IsRecvAscii;
            cmdInteractionViewModel.ShowRecvTimeLabel = config.ShowRecvTimeLabel;
            cmdInteractionViewModel.AddLineFeeds = config.AddLineFeeds;
            cmdInteractionViewModel.RealTimeSaveRecData = config.RealTimeSaveRecData;
            // The receive-data path is the only value checked on load. If its folder no longer
            // exists, the file name is kept under a relative "data" folder.
            var recDataFilePath = config.RecDataFilePath;
            var dirPath = Path.GetDirectoryName(recDataFilePath);
            var fileName = Path.GetFileName(recDataFilePath);

            // Worked cases. A stored "D:\logs\rx.txt" whose folder is gone becomes "data\rx.txt".
            // A bare "rx.txt" has an empty directory part, which Directory.Exists reports as
            // missing, so it also becomes "data\rx.txt". A null path gives null for both parts, so
            // the result is "data\". Whether "data" itself exists is not checked here, and the
            // relative path resolves against the working directory when used.
            if (!Directory.Exists(dirPath))
            {
                recDataFilePath = "data\\" + fileName;
            }
            cmdInteractionViewModel.RecDataFilePath = recDataFilePath;
            cmdInteractionViewModel.IsSendAscii = config.IsSendAscii;
            cmdInteractionViewModel.SendWithHeadTail = config.SendWithHeadTail;
            cmdInteractionViewModel.AutoSendInterval = config.AutoSendInterval;
            cmdInteractionViewModel.SendDataText = config.SendDataText;
            cmdInteractionViewModel.IsEditingQuickMsg = config.IsEditingQuickMsg;
            cmdInteractionViewModel.QuickMessages = config.QuickMessages;
        }

        /// <summary>
        /// Exact mirror of GetDataFromConfig, reading each view-model value back into the matching
        /// Config property; it must run before serialization so the file reflects the UI.
        /// </summary>
        private static void SetDataToConfig(this Config config, MainViewModel mainViewModel)
        {
            var scanSerialPortSetting = mainViewModel.DeviceTestViewModel.ScanSerialPortSetting;
            config.ScanSerialPortBaudRate = scanSerialPortSetting.BaudRate;
            config.ScanSerialPortParity = scanSerialPortSetting.Parity;
            config.ScanSerialPortDataBits = scanSerialPortSetting.DataBits;
            config.ScanSerialPortStopBits = scanSerialPortSetting.StopBits;
            config.ScanSerialPortSelectedNames = scanSerialPortSetting.SelectedNames;

            var scanNetWorkSetting = mainViewModel.DeviceTestViewModel.ScanNetWorkSetting;
            config.ScanNetWorkMinPort = scanNetWorkSetting.MinPort;
            config.ScanNetWorkMaxPort = scanNetWorkSetting.MaxPort;
            config.ScanNetCanUdp = scanNetWorkSetting.CanScanUdp;
            config.ScanNetCanTcpClient = scanNetWorkSetting.CanScanTcpClient;
            config.ScanNetCanTcpServer = scanNetWorkSetting.CanScanTcpServer;
            config.ScanNetSelectedNames = scanNetWorkSetting.SelectedNames;

            var addDeviceModel = mainViewModel.DeviceTestViewModel.AddDeviceModel;
            config.AddDeviceHardwareInterface = addDeviceModel.HardwareInterface;
            config.AddDevicePortName = addDeviceModel.PortName;
            config.AddDeviceBaudRate = addDeviceModel.BaudRate;
            config.AddDeviceParity = addDeviceModel.Parity;
            config.AddDeviceDataBits = addDeviceModel.DataBits;
            config.AddDeviceStopBits = addDeviceModel.StopBits;
            config.AddDeviceNetworkType = addDeviceModel.NetworkType;
            config.AddDeviceLocalIp = addDeviceModel.LocalIp;
            config.AddDeviceLocalPort = addDeviceModel.LocalPort;
            config.AddDeviceRemoteIp = addDeviceModel.RemoteIp;
            config.AddDeviceRemotePort = addDeviceModel.RemotePort;

            var cmdInteractionViewModel = mainViewModel.CmdInteractionViewModel;
            // All four transports' settings are saved whatever CommType is, so the ones not in use
            // keep their values across runs.
            config.CommType = cmdInteractionViewModel.CommType;

            var serialPortComm = cmdInteractionViewModel.SerialPortComm;
            config.RS232PortName = serialPortComm.PortName;
            config.RS232BaudRate = serialPortComm.BaudRate;
            config.RS232Parity = serialPortComm.Parity;
            config.RS232DataBits = serialPortComm.DataBits;
            config.RS232StopBits = serialPortComm.StopBits;

            var tcpClientComm = cmdInteractionViewModel.TcpClientComm;
            config.TcpClientRemoteIp = tcpClientComm.RemoteIp;
            config.TcpClientRemotePort = tcpClientComm.RemotePort;

            var tcpServerComm = cmdInteractionViewModel.TcpServerComm;
            config.TcpServerLocalIp = tcpServerComm.LocalIp;
            config.TcpServerLocalPort = tcpServerComm.LocalPort;

            var udpComm = cmdInteractionViewModel.UdpComm;
            config.UdpLocalIp = udpComm.LocalIp;
            config.UdpLocalPort = udpComm.LocalPort;
            config.UdpRemoteIp = udpComm.RemoteIp;
            config.UdpRemotePort = udpComm.RemotePort;

            config.IsRecvAscii = cmdInteractionViewModel.IsRecvAscii;
            config.ShowRecvTimeLabel = cmdInteractionViewModel.ShowRecvTimeLabel;
            config.AddLineFeeds = cmdInteractionViewModel.AddLineFeeds;
            config.RealTimeSaveRecData = cmdInteractionViewModel.RealTimeSaveRecData;
            // Saved as the view model holds it; the missing-folder fallback is applied only on
            // load, never here.
            config.RecDataFilePath = cmdInteractionViewModel.RecDataFilePath;
            config.IsSendAscii = cmdInteractionViewModel.IsSendAscii;
            config.SendWithHeadTail = cmdInteractionViewModel.SendWithHeadTail;
            config.AutoSendInterval = cmdInteractionViewModel.AutoSendInterval;
            config.SendDataText = cmdInteractionViewModel.SendDataText;
            config.IsEditingQuickMsg = cmdInteractionViewModel.IsEditingQuickMsg;
            config.QuickMessages = cmdInteractionViewModel.QuickMessages;
        }
    }
}
