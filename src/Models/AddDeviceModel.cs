/*
 * Holds the choices of an add-device form as bindable properties. Each setter goes through
 * SetProperty from ObservableObject, so bound views get change notifications, and each *List array
 * supplies the options for one selector. Serial settings (port, baud rate, parity, data bits, stop
 * bits) and network settings (type, local IP and port, remote IP and port) sit side by side.
 * HardwareInterface holds which of the two groups is chosen.
 */
using System.Linq;
using DraraDor.Models.Comm;
using DraraDor.Utils.Mvvm;

namespace DraraDor.Models
{
    public class AddDeviceModel : ObservableObject
    {
        private string _portName;
        public string HardwareInterface
        {
            get => _hardwareInterface;
            set => SetProperty(ref _hardwareInterface, value);
        }
        public string[] HardwareInterfaceList { get; set; } = { "网络", "串口" };

        string _hardwareInterface = "网络";
        public string[] PortNameList { get; set; } = SerialPortHelper.GetPortNames();

        public int[] BaudRateList { get; set; } = { 115200, 57600, 38400, 19200, 9600, 4800, 2400, 1200, 600, 300 };
        int _baudRate = 115200;

        /// <summary>
        /// Parity and StopBits are kept as enum member names rather than enum values, so the "None"
        /// and "One" defaults must match entries of these name lists.
        /// </summary>
        public string[] ParityList { get; set; } = System.Enum.GetNames(typeof(System.IO.Ports.Parity));
        string _parity = "None";

        public int[] DataBitsList { get; set; } = { 8, 7 };
        int _dataBits = 8;

        public string[] StopBitsList { get; set; } = System.Enum.GetNames(typeof(System.IO.Ports.StopBits));
        string _stopBits = "One";

        public string[] NetworkTypeList { get; set; } = { "TCP服务端", "TCP客户端", "Udp" };
        string _networkType = "TCP服务端";

        public string[] LocalIpList { get; set; } = NetWorkHelper.GetLocalIpAddress();
        private string _localIp;
        /// <summary>
        /// Field initializers run before this body, so both lists are already filled here.
        /// FirstOrDefault leaves PortName or LocalIp null when its list is empty, and assigning
        /// through the properties raises change notifications.
        /// </summary>
        public AddDeviceModel()
        {
            PortName = PortNameList.FirstOrDefault();
            LocalIp = LocalIpList.FirstOrDefault();
        }


        public string PortName
        {
            get => _portName;
            set => SetProperty(ref _portName, value);
        }

        public int BaudRate
        {
            get => _baudRate;
            set => SetProperty(ref _baudRate, value);
        }

        public string Parity
        {
            get => _parity;
            set => SetProperty(ref _parity, value);
        }

        public int DataBits
        {
            get => _dataBits;
            set => SetProperty(ref _dataBits, value);
        }

        public string StopBits
        {
            get => _stopBits;
            set => SetProperty(ref _stopBits, value);
        }

        public string NetworkType
        {
            get => _networkType;
            set => SetProperty(ref _networkType, value);
        }

        public string LocalIp
        {
            get => _localIp;
            set => SetProperty(ref _localIp, value);
        }

        /// <summary>
        /// LocalPort has no initializer, so it starts at 0, while RemotePort defaults to 8887.
        /// </summary>
        private int _localPort;
        public int LocalPort
        {
            get => _localPort;
            set => SetProperty(ref _localPort, value);
        }
        private string _remoteIp = "192.168.3.7";
        public string RemoteIp
        {
            get => _remoteIp;
            set => SetProperty(ref _remoteIp, value);
        }
        private int _remotePort = 8887;

        public int RemotePort
        {
            get => _remotePort;
            set => SetProperty(ref _remotePort, value);
        }
    
    }
}
