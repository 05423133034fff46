/*
 * Plain settings holder for serial scan, network scan, device adding, connection, display, send
 * and quick-message options. It has no logic, and every property starts at its type's default
 * except the two selection lists, which start empty.
 */
using DraraDor.Models.Comm;
using DraraDor.Models.ScanDevice;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Documents;

namespace DraraDor.Models
{
    public class Config
    {
        #region 串口
        /// <summary>
        /// Scan serial options are stored as strings, unlike the AddDevice and RS232 groups below,
        /// which keep baud rate and data bits as int.
        /// </summary>
        public string ScanSerialPortBaudRate { get; set; }
        public string ScanSerialPortParity { get; set; }
        public string ScanSerialPortDataBits { get; set; }
        public string ScanSerialPortStopBits { get; set; }
        #endregion

        #region 网络
        /// <summary>
        /// Bounds of the network-scan port range; nothing here checks that Min is at most Max.
        /// </summary>
        public int ScanNetWorkMinPort { get; set; }
        public int ScanNetWorkMaxPort { get; set; }
        /// <summary>
        /// Three independent flags, one per protocol; any combination, including none, can be
        /// stored.
        /// </summary>
        public bool ScanNetCanUdp { get; set; }
        public bool ScanNetCanTcpClient { get; set; }
        public bool ScanNetCanTcpServer { get; set; }
        #endregion

        #region 设备列表
        /// <summary>
        /// 串口列表框选中串口名称
        /// </summary>
        public List<string> ScanSerialPortSelectedNames { get; set; } = new List<string>();
        /// <summary>
        /// 网络列表框选中名称
        /// </summary>
        public List<string> ScanNetSelectedNames { get; set; } = new List<string>();
        #endregion

        #region 设备连接
        //未连接状态下，连接界面
        public string AddDeviceHardwareInterface { get; set; }
        //串口
        public string AddDevicePortName { get; set; }
        /// <summary>
        /// Parity and StopBits beside this are kept as strings, while baud rate and data bits are
        /// ints.
        /// </summary>
        public int AddDeviceBaudRate { get; set; }
        public string AddDeviceParity { get; set; }
        public int AddDeviceDataBits { get; set; }
        public string AddDeviceStopBits { get; set; }
        //网络
        public string AddDeviceNetworkType { get; set; }
        public string AddDeviceLocalIp { get; set; }
        public int AddDeviceLocalPort { get; set; }
        public string AddDeviceRemoteIp { get; set; }
        public int AddDeviceRemotePort { get; set; }
        #endregion

        #region 连接设置
        //连接模式
        public CommType CommType { get; set; }
        //串口
        public string RS232PortName { get; set; }
        /// <summary>
        /// Connection serial settings are kept apart from the AddDevice serial fields above,
        /// although the types match.
        /// </summary>
        public int RS232BaudRate { get; set; }
        public string RS232Parity { get; set; }
        public int RS232DataBits { get; set; }
        public string RS232StopBits { get; set; }
        //tcpclient作为客户端
        public string TcpClientRemoteIp { get; set; }
        public int TcpClientRemotePort { get; set; }
        //作为服务端
        public string TcpServerLocalIp { get; set; }
        public int TcpServerLocalPort { get; set; }
        //udp
        public string UdpLocalIp { get; set; }
        public int UdpLocalPort { get; set; }
        public string UdpRemoteIp { get; set; }
        public int UdpRemotePort { get; set; }
        #endregion

        #region 显示设置
        /// <summary>
        /// Each display flag is independent, and RecDataFilePath is a bare string with no check
        /// here that it exists.
        /// </summary>
        public bool IsRecvAscii { get; set; }               //ascii编码
        public bool ShowRecvTimeLabel { get; set; }         //接收时间标签
        public bool AddLineFeeds { get; set; }              //添加换行
        public bool RealTimeSaveRecData { get; set; }       //实时保存
        public string RecDataFilePath { get; set; }         //文件路径
        #endregion

        #region 发送设置
        public bool IsSendAscii { get; set; }               //ascii编码
        public bool SendWithHeadTail { get; set; }          //带头尾
        /// <summary>
        /// The class does not clamp this value, so any int can be stored.
        /// </summary>
        public int AutoSendInterval { get; set; }           //ms 10-2000
        public string SendDataText { get; set; }            //编辑区内容
        #endregion

        #region 快捷串口消息
        /// <summary>
        /// 快捷消息是否编辑状态
        /// </summary>
        public bool IsEditingQuickMsg { get; set; }
        /// <summary>
        /// 快捷消息列表
        /// </summary>
        public ObservableCollection<QuickMessageItem> QuickMessages { get; set; }
        #endregion
    }
}
