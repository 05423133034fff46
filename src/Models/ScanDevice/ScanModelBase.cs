using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DraraDor.Models.ScanDevice
{
    /// <summary>
    /// 扫描模型基类: one serial port or local network address to scan for devices. Start runs
    /// Scan on the calling thread, StartAsync on a worker thread; Stop cancels it.
    /// </summary>
    public abstract class ScanModelBase : ObservableObject
    {
        public string Name { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private bool _isScanning;
        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private int _progress;
        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        private int _maxProgress;
        public int MaxProgress
        {
            get => _maxProgress;
            set => SetProperty(ref _maxProgress, value);
        }

        private int _deviceCnt;
        public int DeviceCnt
        {
            get => _deviceCnt;
            set => SetProperty(ref _deviceCnt, value);
        }

        /// <summary>
        /// 发现设备后的回调
        /// </summary>
        public Action<Device> AddDeviceAction { get; set; }

        public CancellationTokenSource CancellationTokenSource { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Scans until done or until the token of CancellationTokenSource is cancelled.
        /// </summary>
        public abstract void Scan();

        /// <summary>
        /// Returns when the scan ends, so models started one after another scan in turn.
        /// </summary>
        public void Start()
        {
            CancellationTokenSource = new CancellationTokenSource();
            DeviceCnt = 0;
            Progress = 0;
            Message = "";
            IsScanning = true;
            Scan();
        }

        /// <summary>
        /// The returned task ends when the scan ends.
        /// </summary>
        public Task StartAsync()
        {
            return Task.Run(Start);
        }

        public void Stop()
        {
            CancellationTokenSource.Cancel();
            Message = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "扫描已停止." : "Scan stopped.";
            IsScanning = false;
        }
    }

    public class ScanNetWorkSetting : ObservableObject
    {
        private int _minPort;
        public int MinPort
        {
            get => _minPort;
            set => SetProperty(ref _minPort, value);
        }

        private int _maxPort;
        public int MaxPort
        {
            get => _maxPort;
            set => SetProperty(ref _maxPort, value);
        }

        private bool _canScanUdp;
        public bool CanScanUdp
        {
            get => _canScanUdp;
            set => SetProperty(ref _canScanUdp, value);
        }

        private bool _canScanTcpClient;
        public bool CanScanTcpClient
        {
            get => _canScanTcpClient;
            set => SetProperty(ref _canScanTcpClient, value);
        }

        private bool _canScanTcpServer;
        public bool CanScanTcpServer
        {
            get => _canScanTcpServer;
            set => SetProperty(ref _canScanTcpServer, value);
        }

        public System.Collections.Generic.List<string> SelectedNames { get; set; } = new System.Collections.Generic.List<string>();
    }
}
