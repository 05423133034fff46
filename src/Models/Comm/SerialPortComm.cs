/*
 * Wraps one System.IO.Ports.SerialPort as a CommBase transport bound to a settings UI. The
 * bindable PortName, BaudRate, Parity, DataBits and StopBits values reach the port only when
 * OpenClosePort opens it, and IsWorking and the button caption are then read back from the port's
 * real open state. Incoming bytes go to the base class through OnReceivedData from the
 * DataReceived handler, which StartRecData and StopRecData attach and detach. WriteBytes,
 * ReadBytes and SendData use the port directly. A WMI watcher on a background thread raises
 * SerialPortChanged when a serial device is removed.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace DraraDor.Models.Comm
{
    public class SerialPortComm : CommBase
    {
        /// <summary>
        /// The _portNameList field initializer runs before this body, so a WMI enumeration has
        /// already filled PortNameList when PortName is picked here; with no ports found,
        /// FirstOrDefault leaves PortName null.
        /// </summary>
        public SerialPortComm()
        {
            SerialPort = new System.IO.Ports.SerialPort();
            PortName = PortNameList.FirstOrDefault();
            // 初始化打开关闭命令
            OpenClosePortCmd = new Utils.Mvvm.RelayCommand(OpenClosePort);
        }
        /// <summary>
        /// Created once in the constructor and reconfigured in place by OpenClosePort; ReleasePort
        /// is the only member that replaces it, and it replaces it with null.
        /// </summary>
        public System.IO.Ports.SerialPort? SerialPort { get; set; }
        private readonly object _portLock = new(); // 锁对象，防止多线程冲突
        /// <summary>
        /// Closes, disposes and clears the port inside _portLock, so two threads releasing at once
        /// cannot both dispose it; a second call finds null and only resets the flag.
        /// </summary>
        public void ReleasePort()
        {
            lock (_portLock)
            {
                if (SerialPort != null)
                {
                    if (SerialPort.IsOpen)
                    { 
                        SerialPort.Close();
                    }
                    SerialPort.Dispose();
                    SerialPort = null;
                }
                _isPortInUse = false;
            }
        }
        /// <summary>
        /// Runs on the thread SerialPort uses for its events, not the UI thread. Before reading, it
        /// sleeps 10 ms at a time until BytesToRead stops growing, so data arriving in pieces is
        /// passed on as one block: 20 bytes, then 32 after a sleep, then still 32, gives a single
        /// 32-byte read. Any exception is written to the console and that data is not passed on.
        /// </summary>
        public void SerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                if (SerialPort.BytesToRead > 0)
                {
                    int bytes;
                    // 等待直到缓冲区数据稳定
                    do
                    {
                        bytes = SerialPort.BytesToRead;
                        System.Threading.Thread.Sleep(10); // 延迟，确保数据稳定
                    } while (SerialPort.BytesToRead > bytes);

                    // 从串口读取数据
                    byte[] inputData = new byte[SerialPort.BytesToRead]; 
                    // The array was sized from BytesToRead after the wait, so bytes arriving
                    // between that check and this Read stay in the driver buffer for the next
                    // event.
                    SerialPort.Read(inputData, 0, inputData.Length);
                    OnReceivedData(this, inputData);
                    System.Console.WriteLine("SerialPortComm:"+Encoding.UTF8.GetString(inputData));
                }
            }
            catch (Exception ex)
            {
                // 错误处理
                Console.WriteLine($"Error in SerialPort_DataReceived: {ex.Message}");
            }
        }
        /// <summary>
        /// Discards both driver buffers; any failure, such as the port being closed, is swallowed
        /// so callers can clear without checking state.
        /// </summary>
        public override void ClearBuffer()
        {
            try
            {
                SerialPort.DiscardInBuffer();
                SerialPort.DiscardOutBuffer();
            }
            catch { }
        }
        /// <summary>
        /// Opens the port on first use with whatever settings it currently holds, then writes the
        /// first cnt bytes of buf; returns 0 on success, or -1 with the exception text in msg.
        /// </summary>
        public override int WriteBytes(byte[] buf, int cnt, out string msg)
        {
            msg = "";
            try
            {
                if (!SerialPort.IsOpen)
                {
                    System.Console.WriteLine("serialport open");
                    SerialPort.Open();
                }
                System.Console.WriteLine($"SerialPort.isOpen:{SerialPort.IsOpen}");
                SerialPort.Write(buf, 0, cnt);
                return 0;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                System.Console.WriteLine("WriteBytesmsg:"+msg);
                return -1;
            }
        }
        /// <summary>
        /// Loops until exactly cnt bytes are in buf, placing each partial Read after the previous
        /// ones. ReadTimeout applies to each Read call, so with timeout 200 one byte every 100 ms
        /// keeps the loop going; only a gap longer than the timeout raises the TimeoutException
        /// that returns the partial count with its message. A closed port returns 0 without
        /// reading.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout, out string msg)
        {
            if (!SerialPort.IsOpen)
            {
                msg = "serial is closed";
                return 0;
            }
            int totalRead = 0;
            msg = "";
            SerialPort.ReadTimeout = timeout;
            while (totalRead != cnt)
            {
                try
                {
                    var read = SerialPort.Read(buf, totalRead, cnt - totalRead);
                    totalRead += read;
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    System.Console.WriteLine("readbytes:"+msg);
                    return totalRead;
                }
            }
            return totalRead;
        }
        //调用的时候扫码头数据线是要关闭的 然后取完数据在打开  否则会出现数据乱码的情况
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout)
        {
            // The shared port is closed and a separate RJCP SerialPortStream is opened on the same
            // name with the same line settings. It uses a fixed 500 ms read timeout and a single
            // Read of up to buf.Length, so it can return fewer than cnt bytes. The finally block
            // reopens the shared port, so it ends up open even if it was closed on entry.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            // The port's line settings are copied by name (RJCP writes 1.5 stop bits as One5).
            var portStream = new RJCP.IO.Ports.SerialPortStream(SerialPort.PortName, SerialPort.BaudRate, SerialPort.DataBits,
                Enum.Parse<RJCP.IO.Ports.Parity>(SerialPort.Parity.ToString()),
                Enum.Parse<RJCP.IO.Ports.StopBits>(SerialPort.StopBits == System.IO.Ports.StopBits.OnePointFive ? "One5" : SerialPort.StopBits.ToString()))
            {
                ReadTimeout = 500,
                ReadBufferSize = cnt,
                WriteBufferSize = cnt
            };
            try
            {
                portStream.Open();

                var totalRead = portStream.Read(buf, 0, buf.Length);
                Console.WriteLine($"Bytes read: {totalRead}");
                return totalRead;
            }
            finally
            {
                portStream.Close();
                // Reopens the original port, also when opening or reading the temporary one threw.
                SerialPort.Open();
            }
        }
        /// <summary>
        /// Each call adds one more subscription of the handler and StopRecData removes one, so the
        /// calls must be paired or every block is delivered more than once.
        /// </summary>
        public override void StartRecData()
        {
            SerialPort.DataReceived += SerialPort_DataReceived;//data received
        }
        public override void StopRecData()
        {
            SerialPort.DataReceived -= SerialPort_DataReceived;//data received
        }
        /// <summary>
        /// Starts a WMI event watcher that polls every 2 seconds, the WITHIN clause, for creation,
        /// modification or deletion of Win32_SerialPort instances. Start is called on a background
        /// thread, and isMonitoring turns true there only after Start returns.
        /// </summary>
        public void MonitorSerialPorts()
        {
            // watcher is set before the thread starts, so the null check covers the moment before
            // isMonitoring turns true.
            if (watcher != null || isMonitoring) return; // 防止重复启动

            watcher = new();
            var query = new System.Management.WqlEventQuery("SELECT * FROM __InstanceOperationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_SerialPort'");

            watcher.EventArrived += DeviceInsertedOrRemoved;
            watcher.Query = query;

            watcherThread = new Thread(() =>
            {
                watcher.Start();
                isMonitoring = true;
            })
            {
                IsBackground = true
            };
            watcherThread.Start();
        }
        /// <summary>
        /// Needs both a watcher and isMonitoring; after stopping, both references are dropped so
        /// MonitorSerialPorts can build a fresh watcher.
        /// </summary>
        public void StopMonitoringSerialPorts()
        {
            if (watcher == null || !isMonitoring) return; // 确保监视正在运行
            watcher.Stop();
            isMonitoring = false;
            // 释放资源并将监视器设置为 null
            watcher = null;
            watcherThread = null;
        }
        /// <summary>
        /// Called on a WMI thread, so SerialPortChanged subscribers run off the UI thread. Only
        /// deletion events are forwarded, with the removed device's Name property. Creation and
        /// modification events also arrive, because the query asks for every instance operation,
        /// but they are ignored.
        /// </summary>
        private void DeviceInsertedOrRemoved(object sender, System.Management.EventArrivedEventArgs e)
        {
            var instance = (System.Management.ManagementBaseObject)e.NewEvent["TargetInstance"];

            if (e.NewEvent.ClassPath.ClassName.Equals("__InstanceDeletionEvent"))
            {
                // 设备被移除
                SerialPortChanged?.Invoke((instance["Name"]).ToString());
            }
        }

        /// <summary>
        /// Opens the port with its current settings and attaches the receive handler; IsWorking
        /// becomes true only if both succeed, otherwise mess holds "error:" plus the exception text
        /// and IsWorking is left as it was.
        /// </summary>
        public override void Start(out string mess)
        {
            try
            {
                SerialPort.Open();
                StartRecData();
                IsWorking = true;
                mess = "success";
                Console.WriteLine($"success{SerialPort.BaudRate}");
            }
            catch (Exception er)
            {
                mess = "error:" + er.Message;
                Console.WriteLine("mess"+mess);
            }
        }

        /// <summary>
        /// Clears IsWorking and detaches the handler first, then closes and disposes the port only
        /// if it was open; exceptions are discarded.
        /// </summary>
        public override void Stop()
        {
            try
            {
                IsWorking = false;
                StopRecData();
                if (SerialPort.IsOpen)
                {
                    SerialPort.Close();
                    SerialPort.Dispose();
                }
            }
            catch
            { }
        }

        #region property ---------------------------------------
        //自定义一个串口变化改变事件
        public delegate void SerialPortChangeEvent(string portName);
        public event SerialPortChangeEvent? SerialPortChanged;

        private bool isMonitoring = false;
        private Thread? watcherThread;
        private System.Management.ManagementEventWatcher? watcher;
        /// <summary>
        /// Choice lists for the settings UI. Parity and StopBits are the enum names, which is what
        /// lets OpenClosePort parse the selected string straight back into the enum.
        /// </summary>
        public int[] BaudRateList { get; set; } = [115200, 57600, 38400, 19200, 9600, 4800, 2400, 1200, 600, 300];
        public string[] ParityList { get; set; } = Enum.GetNames(typeof(System.IO.Ports.Parity));
        public int[] DataBitsList { get; set; } = [8, 7];
        public string[] StopBitsList { get; set; } = Enum.GetNames(typeof(System.IO.Ports.StopBits));

        public string[] PortNameList
        {
            get { return _portNameList; }
            // A new list picks its first entry as PortName only when none is chosen yet; an
            // existing choice is kept even if the new list no longer holds it.
            set
            {
                SetProperty(ref _portNameList, value);
                if (PortName == null) PortName = _portNameList.FirstOrDefault();
            }
        }
        private string[] _portNameList = SerialPortHelper.GetPortNames();
        public string PortName
        {
            get { return _portName; }
            set { SetProperty(ref _portName, value); }
        }
        private string _portName;

        public int BaudRate
        {
            get { return _baudRate; }
            set { SetProperty(ref _baudRate, value); }
        }
        private int _baudRate = 9600;
        public string Parity
        {
            get { return _parity; }
            set { SetProperty(ref _parity, value); }
        }
        private string _parity = "None";

        public int DataBits
        {
            get { return _dataBits; }
            set { SetProperty(ref _dataBits, value); }
        }
        private int _dataBits = 8;
        public string StopBits
        {
            get { return _stopBits; }
            set { SetProperty(ref _stopBits, value); }
        }
        private string _stopBits = "One";

        public string OpenCloseBtnText
        {
            get { return _openCloseBtnText; }
            set { SetProperty(ref _openCloseBtnText, value); }
        }
        private string _openCloseBtnText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "打开" : "Open";

        public Utils.Mvvm.RelayCommand OpenClosePortCmd { get; set; }
        /// <summary>
        /// Toggles on IsWorking. When idle it copies the five bound settings onto the port, parsing
        /// Parity and StopBits by enum name while ignoring case, then opens it and attaches the
        /// receive handler. An error at any step shows a message box over the main window. The
        /// finally block reads IsWorking back from IsOpen, so the flag and caption match the port
        /// even when opening failed partway.
        /// </summary>
        private void OpenClosePort(object? obj)
        {
            try
            {
                if (!IsWorking)
                {
                    SerialPort.PortName = PortName;
                    SerialPort.BaudRate = BaudRate;
                    SerialPort.Parity = (System.IO.Ports.Parity)System.Enum.Parse(typeof(System.IO.Ports.Parity), Parity, true);
                    SerialPort.DataBits = DataBits;
                    SerialPort.StopBits = (System.IO.Ports.StopBits)System.Enum.Parse(typeof(System.IO.Ports.StopBits), StopBits, true);
                    SerialPort.Open();
                    SerialPort.DataReceived += SerialPort_DataReceived;//data received
                }
                else
                {
                    SerialPort.Close();
                    SerialPort.DataReceived -= SerialPort_DataReceived;//data received
                }
            }
            catch (Exception er)
            {
                //打开或关闭串口出错 表示为openerror or closeerror
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, er.Message, "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                IsWorking = SerialPort!.IsOpen;
                string closeText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "关闭" : "Close";
                string openText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "打开" : "Open";
                OpenCloseBtnText = IsWorking ? closeText : openText;
            }
        }

        /// <summary>
        /// Opens the port on demand and writes all of bytes; errors go to a message box rather than
        /// a return code.
        /// </summary>
        public override void SendData(byte[] bytes)
        {
            try
            {
                if (!SerialPort!.IsOpen) SerialPort.Open();
                SerialPort.Write(bytes, 0, bytes.Length);
            }
            catch (Exception er)
            {
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, er.Message, "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns the name set on the port itself, which OpenClosePort copies from PortName.
        /// </summary>
        public override string GetPortName()
        {
            return SerialPort!.PortName;
        }

        //串口错误测试事件
        public void SerialPort_ErrorReceived(object? sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
        {
            // Only logs: frame, overrun and receive-overflow errors get their own message, and
            // every other SerialError value gets the generic one.
            if (e.EventType == System.IO.Ports.SerialError.Frame)
            {
                // Handle serial port framing error
                Console.WriteLine("Serial port frame error.");
            }
            else if (e.EventType == System.IO.Ports.SerialError.Overrun)
            {
                // Handle serial port buffer overrun
                Console.WriteLine("Serial port buffer overrun.");
            }
            else if (e.EventType == System.IO.Ports.SerialError.RXOver)
            {
                // Handle serial port receive buffer overflow
                Console.WriteLine("Serial port receive buffer overflow.");
            }
            else
            {
                // Handle any other unhandled errors
                Console.WriteLine("Unhandled serial port error: " + e.EventType.ToString());

            }
        }

        public override void DisconnectComm()
        {
        }

        #endregion -------------------------------------------------
        private volatile bool _isPortInUse = false;  // 标记串口是否为占用状态
    }
}
