/*
 * View model behind the device-scan window and the add-device dialog. The constructor sets the
 * localized labels, puts a placeholder device in SelectedDevice and creates the four commands.
 * Opening the scan window rebuilds one scan model per serial port name and per local IP address.
 * StartStopScan starts the selected models in two passes or stops them all. Found or connected
 * devices enter Devices through AddDevice and leave it when they raise CommTypeChanged. IsScanning
 * is recomputed from every model whenever one of them reports a change, and it gates closing the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using System.Windows;
using DraraDor.Models;
using DraraDor.Models.Comm;
using DraraDor.Models.ScanDevice;
using DraraDor.Utils.Mvvm;
using MaterialDesignThemes.Wpf;
using System.Threading;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using DraraDor.Utils.Helpers;

namespace DraraDor.ViewModels
{
    /// <summary>
    /// A single instance is the DataContext of the scan window, while its AddDeviceModel is the
    /// DataContext of the add-device dialog.
    /// </summary>
    public class DeviceTestViewModel : ObservableObject
    {
        /// <summary>
        /// Assigned by the constructor; OpenScanDeviceDlg raises its IsDlgShow flag for as long as
        /// the modal scan window is open.
        /// </summary>
        public MainViewModel MainViewModel { get; set; }

        /// <summary>
        /// Every label property below is filled by InitTest, which picks the Chinese text when
        /// ResourceHelper.CurrentLanguage is AppLanguage.Chinese and the English text for any other
        /// value; SetProperty raises the change notification bound views listen to.
        /// </summary>
        private string _scanDeviceText;
        public string ScanDeviceText
        {
            get => _scanDeviceText;
            set => SetProperty(ref _scanDeviceText, value);
        }

        private string _searchDevicesText;
        public string SearchDevicesText
        {
            get => _searchDevicesText;
            set => SetProperty(ref _searchDevicesText, value);
        }

        private string _selectText;
        public string SelectText
        {
            get => _selectText;
            set => SetProperty(ref _selectText, value);
        }

        private string _serialPortText;
        public string SerialPortText
        {
            get => _serialPortText;
            set => SetProperty(ref _serialPortText, value);
        }

        private string _baudRateText;
        public string BaudRateText
        {
            get => _baudRateText;
            set => SetProperty(ref _baudRateText, value);
        }

        private string _checkBitsText;
        public string CheckBitsText
        {
            get => _checkBitsText;
            set => SetProperty(ref _checkBitsText, value);
        }

        private string _dataBitsText;
        public string DataBitsText
        {
            get => _dataBitsText;
            set => SetProperty(ref _dataBitsText, value);
        }

        private string _stopbitsText;
        public string StopbitsText
        {
            get => _stopbitsText;
            set => SetProperty(ref _stopbitsText, value);
        }

        private string _allText;
        public string AllText
        {
            get => _allText;
            set => SetProperty(ref _allText, value);
        }

        private string _portText;
        public string PortText
        {
            get => _portText;
            set => SetProperty(ref _portText, value);
        }

        private string _scanProgressText;
        public string ScanProgressText
        {
            get => _scanProgressText;
            set => SetProperty(ref _scanProgressText, value);
        }

        private string _countText;
        public string CountText
        {
            get => _countText;
            set => SetProperty(ref _countText, value);
        }

        private string _listOfScannedDevicesText;
        public string ListOfScannedDevicesText
        {
            get => _listOfScannedDevicesText;
            set => SetProperty(ref _listOfScannedDevicesText, value);
        }

        private string _startText;

        public string StartText
        {
            get => _startText;
            set => SetProperty(ref _startText, value);
        }
        private string _closeText;
        public string CloseText
        {
            get => _closeText;
            set => SetProperty(ref _closeText, value);
        }
        private string _devInfoText;
        public string DevInfoText
        {
            get => _devInfoText;
            set => SetProperty(ref _devInfoText, value);
        }

        private string _devTypeText;
        public string DevTypeText
        {
            get => _devTypeText;
            set => SetProperty(ref _devTypeText, value);
        }

        private string _outputChannelText;
        public string OutputChannelText
        {
            get => _outputChannelText;
            set => SetProperty(ref _outputChannelText, value);
        }



        /// <summary>
        /// Backing field for SelectedDevice; write it only through the property so the IsOpened
        /// subscription follows the device.
        /// </summary>
        private Device _selectedDevice;





        private string _openDeviceText;
        public string OpenDeviceText
        {
            get => _openDeviceText;
            set => SetProperty(ref _openDeviceText, value);
        }

        private string _closeDeviceText;
        public string CloseDeviceText
        {
            get => _closeDeviceText;
            set => SetProperty(ref _closeDeviceText, value);
        }

        /// <summary>
        /// The setter unhooks the previous device before hooking the new one, so a replaced device
        /// no longer raises CanTestDevice notifications; assigning the same device again unhooks
        /// and rehooks it, leaving exactly one subscription.
        /// </summary>
        public Device SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                if (_selectedDevice != null)
                {
                    _selectedDevice.PropertyChanged -= SelectedDevice_PropertyChanged;
                }
                if (value != null)
                {
                    value.PropertyChanged += SelectedDevice_PropertyChanged;
                }
                SetProperty(ref _selectedDevice, value);
                // CanTestDevice has no backing field, so bindings only re-read it when this
                // notification is raised by hand.
                OnPropertyChanged(nameof(CanTestDevice));
            }

        }
        /// <summary>
        /// Only IsOpened changes are forwarded; the selected device's other property changes are
        /// ignored here.
        /// </summary>
        private void SelectedDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Device.IsOpened))
            {
                OnPropertyChanged(nameof(CanTestDevice));
            }
        }


        /// <summary>
        /// Returns true in every state; the notifications raised from SelectedDevice only make
        /// bindings read it again.
        /// </summary>
        public bool CanTestDevice
        {
            get => true;
        }

        /// <summary>
        /// InitTest runs first so the labels exist before anything binds, and InitScanDevice
        /// creates the commands, which later read MainViewModel when executed.
        /// </summary>
        public DeviceTestViewModel(MainViewModel mainViewModel)
        {
            InitTest();
            MainViewModel = mainViewModel;

            InitScanDevice();
        }

        /// <summary>
        /// With no device selected, a placeholder Device is created already opened and carrying the
        /// firmware string both dialog predicates accept. Trace: SelectedDevice null, so the new
        /// device has IsOpened true and that Firmware, and CanOpenScanDeviceDlg returns true
        /// through its third clause.
        /// </summary>
        private void InitScanDevice()
        {
            if (SelectedDevice == null)
            {
                SelectedDevice = new Device();
                SelectedDevice.Firmware = "S系列";
                SelectedDevice.IsOpened = true;
                SelectedDevice.IsLoading = false;
                SelectedDevice.IsTestBusy = false;
            }
            // CanStartStopScan depends on AllScanModels, which stays empty until the scan window
            // opens, so StartStopScanCmd reports it cannot execute before then.
            OpenScanDeviceDlgCmd = new RelayCommand(OpenScanDeviceDlg, CanOpenScanDeviceDlg);
            OpenAddDeviceDlgCmd = new RelayCommand(OpenAddDeviceDlg, CanOpenAddDeviceDlg);
            StartStopScanCmd = new RelayCommand(StartStopScan, CanStartStopScan);
            CloseCmd = new RelayCommand(Close, CanClose);
        }

        /// <summary>
        /// Also called on each scan-window opening, so the labels follow a language switch made
        /// after construction.
        /// </summary>
        private void InitTest()
        {
            SearchDevicesText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "搜索设备" : "Search Devices";
            OpenDeviceText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "打开设备" : "Open";
            CloseDeviceText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "关闭设备" : "Close";
            ScanDeviceText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "扫描设备" : "Scan Device";
            SerialPortText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "串口" : "Serial Port";
            BaudRateText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "波特率" : "Baud Rate";
            CheckBitsText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "校验位" : "Check Bits";
            DataBitsText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "数据位" : "Data Bits";
            StopbitsText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "停止位" : "Stop Bits";
            PortText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "端口号" : "Port";
            ScanProgressText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "扫描进度" : "Scan Progress";
            CountText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "设备数量" : "Count";
            ListOfScannedDevicesText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "扫描到的设备列表" : "List Of Scanned Devices";
            DevInfoText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "厂商信息" : "Dev Info";
            DevTypeText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "设备模式" : "Dev Type";
            OutputChannelText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "输出通道" : "Output Channel";
            SelectText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "选择" : "Select";
            StartText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "开始扫描" : "Start";
            CloseText = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "关闭" : "Close";
        }

        /// <summary>
        /// Filled only through AddDevice, cleared when a scan starts, and pruned by
        /// Device_CommTypeChanged.
        /// </summary>
        public ObservableCollection<Device> Devices { get; set; } = new ObservableCollection<Device>();
        public AddDeviceModel AddDeviceModel { get; set; } = new AddDeviceModel();

        /// <summary>
        /// Serial models followed by network models, rebuilt by InitScanModels; used to derive
        /// IsScanning and to stop every model.
        /// </summary>
        public List<ScanModelBase> AllScanModels { get; set; } = new List<ScanModelBase>();

        /// <summary>
        ///  配置信息
        /// </summary>
        public ScanSerialPortSetting ScanSerialPortSetting { get; set; } = new ScanSerialPortSetting();
        /// <summary>
        /// One model per serial port name, each sharing the single ScanSerialPortSetting instance.
        /// </summary>
        public ObservableCollection<ScanSerialPortModel> ScanSerialPortModels { get; set; } = new ObservableCollection<ScanSerialPortModel>();
        /// <summary>
        /// Outlives the models rebuilt per opening, so its SelectedNames carries the chosen
        /// addresses from one opening to the next.
        /// </summary>
        public ScanNetWorkSetting ScanNetWorkSetting { get; set; } = new ScanNetWorkSetting();
        public ObservableCollection<ScanModelBase> ScanNetWorkModels { get; set; } = new ObservableCollection<ScanModelBase>();


        /// <summary>
        /// Handlers are detached before the lists are cleared so models from an earlier opening
        /// stop updating IsScanning. A name is reselected only if it is still listed: with
        /// SelectedNames holding "COM3", a new COM3 model starts selected, while a port that
        /// vanished simply gets no model.
        /// </summary>
        private void InitScanModels()
        {
            Console.WriteLine("InitScanModels");
            AllScanModels.ForEach(x => x.PropertyChanged -= ScanModel_PropertyChanged);
            AllScanModels.Clear();
            ScanSerialPortModels.Clear();
            ScanNetWorkModels.Clear();

            // Every model receives AddDevice as its callback, so devices it reports go through the
            // same lock and indexing as connected ones.
            foreach (string portName in SerialPortHelper.GetPortNames())
            {
                ScanSerialPortModels.Add(new ScanSerialPortModel
                {
                    Name = portName,
                    IsSelected = ScanSerialPortSetting.SelectedNames.Contains(portName),
                    ScanSetting = ScanSerialPortSetting,
                    AddDeviceAction = AddDevice,
                });
            }

            foreach (string ipAddress in NetWorkHelper.GetLocalIpAddress())
            {
                ScanNetWorkModels.Add(new ScanNetWorkModel
                {
                    Name = ipAddress,
                    IsSelected = ScanNetWorkSetting.SelectedNames.Contains(ipAddress),
                    ScanSetting = ScanNetWorkSetting,
                    AddDeviceAction = AddDevice,
                });
            }

            AllScanModels.AddRange(ScanSerialPortModels);
            AllScanModels.AddRange(ScanNetWorkModels);
            // Subscribed only after both lists are merged, so every model in AllScanModels has
            // exactly one handler.
            AllScanModels.ForEach(x => x.PropertyChanged += ScanModel_PropertyChanged);
        }

        /// <summary>
        /// Refreshed on every opening of the add dialog so ports and addresses that appeared since
        /// the last opening are offered.
        /// </summary>
        private void InitAddDeviceModel()
        {
            AddDeviceModel.PortNameList = SerialPortHelper.GetPortNames();
            AddDeviceModel.LocalIpList = NetWorkHelper.GetLocalIpAddress();
        }
        /// <summary>
        /// IsScanning is recomputed across all models instead of copying the sender's value, so one
        /// model finishing leaves it true while another still scans. The requery goes through the
        /// dispatcher because the event can arrive from the worker thread used in StartStopScan,
        /// and it makes WPF re-evaluate predicates such as CanClose.
        /// </summary>
        private void ScanModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ScanModelBase.IsScanning))
            {
                IsScanning = AllScanModels.Exists(x => x.IsScanning);
                Application.Current.Dispatcher.Invoke(() => { CommandManager.InvalidateRequerySuggested(); });
            }
        }

        #region Open
        /// <summary>
        /// 打开扫描设备窗口
        /// </summary>
        public RelayCommand OpenScanDeviceDlgCmd { get; set; }
        /// <summary>
        /// The scan dialog stays available while a device is open only when its firmware equals
        /// this exact string, as does the add dialog.
        /// </summary>
        private bool CanOpenScanDeviceDlg(object obj)
        {
            return SelectedDevice == null || !SelectedDevice.IsOpened || SelectedDevice.Firmware == "S系列";
        }
        /// <summary>
        /// ShowDialog blocks until the window closes, which brackets IsDlgShow being true. The
        /// models are rebuilt before showing so the lists reflect current ports and addresses, and
        /// the window binds to this same instance.
        /// </summary>
        private void OpenScanDeviceDlg(object obj)
        {
            MainViewModel.IsDlgShow = true;
            InitScanModels();
            InitTest();
            Console.WriteLine("OpenScanDeviceDlg打开");
            Console.WriteLine("all:" + AllText);
            Views.ScanDeviceWindow dlg = new Views.ScanDeviceWindow { DataContext = this, Owner = Application.Current.MainWindow };
            dlg.ShowDialog();
            MainViewModel.IsDlgShow = false;
        }

        /// <summary>
        /// 打开添加设备窗口
        /// </summary>
        public RelayCommand OpenAddDeviceDlgCmd { get; set; }
        /// <summary>
        /// Same test as the scan window, so both dialogs are enabled and disabled together.
        /// </summary>
        private bool CanOpenAddDeviceDlg(object obj)
        {
            return SelectedDevice == null || !SelectedDevice.IsOpened || SelectedDevice.Firmware == "S系列";
        }

        /// <summary>
        /// Only a boolean true from the dialog proceeds; any other result, including null, does
        /// nothing. A wait dialog is shown on the main window during the connection attempt, then
        /// the device is added or an error box is shown.
        /// </summary>
        private async void OpenAddDeviceDlg(object obj)
        {
            InitAddDeviceModel();
            // The identifier names the DialogHost that hosts the add-device dialog and must match
            // the host declared in the view.
            object result = await DialogHost.Show(new Views.Dialogs.AddDeviceDialog { DataContext = AddDeviceModel }, "MainDialogHost");
            if (result is bool isConfirm && isConfirm)
            {
                if (Application.Current.MainWindow is DraraDor.Views.MainWindow window)
                {
                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                    Console.WriteLine("===============================================================DeviceTestModel");
                    Views.Dialogs.WaitDialog dialog = new Views.Dialogs.WaitDialog
                    {
                        Message = "正在连接设备, 请稍候..."
                    };
                    DialogHostEx.ShowDialog(window.DialogHost, dialog);

                    Device device = await AddDeviceModelHelper.ConnectDevice(AddDeviceModel, cancellationTokenSource.Token);
                    if (device != null)
                    {
                        AddDevice(device);
                    }
                    else
                    {
                        MessageBox.Show(window, "连接设备超时或失败!!!", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // The wait dialog is closed only if the host is still open, so nothing is
                    // closed when the host was already dismissed.
                    if (window.DialogHost.IsOpen)
                    {
                        window.DialogHost.CurrentSession?.Close(false);
                    }

                }
            }
        }

        #endregion
        /// <summary>
        /// Written by ScanModel_PropertyChanged and by StartStopScan; CanClose returns its
        /// negation.
        /// </summary>
        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        private bool _isScanning = false;
        /// <summary>
        /// Shared across StartStopScan calls so each call can cancel the token handed out by the
        /// previous one.
        /// </summary>
        public CancellationTokenSource cancellationTokenSource;
        public RelayCommand StartStopScanCmd { get; set; }
        private bool CanStartStopScan(object obj)
        {
            return AllScanModels.Count > 0;
        }
        /// <summary>
        /// Toggles scanning. When idle it clears the device list and starts every selected model;
        /// when already scanning it stops all models instead. The previous call's cancellation
        /// source is cancelled and a new one created on each call, so a stop also ends a start
        /// that is still waiting below.
        /// </summary>
        private async void StartStopScan(object obj)
        {
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = cancellationTokenSource.Token;
            // When idle but no model is selected, the call only clears Devices and leaves
            // IsScanning unchanged.
            if (!IsScanning)
            {
                Devices.Clear();
                var startedModelNames = new List<string>();
                if (AllScanModels.Any(x => x.IsSelected))
                {
                    // A snapshot of the selection taken once, so both passes and the delay test
                    // see the same models even if checkboxes change during the awaits.
                    var selectedModels = AllScanModels.Where(x => x.IsSelected).ToList();
                    //先判断串口设备
                    await Task.WhenAll(selectedModels.Select(async (model) =>
                    {
                        // Each selected model is checked in parallel. The manufacturer lookup runs
                        // on a worker thread so the UI thread is not held while it runs. Models
                        // whose manufacturer matches one of the two strings below are started
                        // asynchronously here and recorded in startedModelNames so the second pass skips
                        // them.
                        string manufacturer = await Task.Run(() => SerialPortHelper.GetVendorId(model.Name));
                        if (manufacturer == "246C" || manufacturer == "37B4")
                        {
                            await model.StartAsync();
                            // The lambdas above run concurrently and List<string> is not
                            // thread-safe, so every add to startedModelNames goes through this lock.
                            lock (startedModelNames)
                            {
                                startedModelNames.Add(model.Name);
                            }
                            Console.WriteLine("执行USB");
                        }
                    }));

                    // The pause happens only if the first pass started something and more than one
                    // model was selected: two ports selected with one matching waits 3000 ms,
                    // while a single selected model never waits.
                    try
                    {
                        // 如果即选择串口又选择数据线的情况下,并且有获取到串口设备
                        if (startedModelNames.Count > 0 && selectedModels.Count != 1)
                        {
                            // 等待3秒<----串口不支持多线程并发
                            await Task.Delay(3000, cancellationToken);
                        }

                    }
                    catch (TaskCanceledException)
                    {
                        // 等待被取消，直接退出
                        return;
                    }
                    // Also catches a cancellation that arrives without any delay having run,
                    // before the second pass begins.
                    if (cancellationToken.IsCancellationRequested) { return; }
                    //再判断其他设备
                    await Task.Run(() =>
                    {
                        // Task.WhenAll has finished by this point, so no thread is adding to
                        // startedModelNames and this Contains runs without the lock. The remaining
                        // models start one after another on a worker thread.
                        foreach (var scanModel in selectedModels.Where(model => !startedModelNames.Contains(model.Name)))
                        {
                            // 停止扫描后不再开始余下的模型
                            if (cancellationToken.IsCancellationRequested) break;
                            Console.WriteLine("执行其他");
                            Console.WriteLine("scanModel.Name:" + scanModel.Name);
                            scanModel.Start();
                        }
                    });
                    // Selections are saved only when the call gets this far; a cancelled start
                    // returns earlier and leaves the previous SelectedNames in place.
                    ScanSerialPortSetting.SelectedNames = ScanSerialPortModels.Where(model => model.IsSelected).Select(model => model.Name).ToList();
                    ScanNetWorkSetting.SelectedNames = ScanNetWorkModels.Where(model => model.IsSelected).Select(model => model.Name).ToList();
                    // Start returns when its scan ends, so by now the models tell whether any still
                    // scans, as ScanModel_PropertyChanged does.
                    IsScanning = AllScanModels.Exists(x => x.IsScanning);
                }

            }
            else
            {
                // Stop is sent to every model, selected or not, and IsScanning is forced false
                // rather than recomputed.
                foreach (var scanModel in AllScanModels)
                {
                    scanModel.Stop();
                }
                IsScanning = false;

            }
        }

        /// <summary>
        /// AddDevice can be called from scan models running on different threads. Taking Index from
        /// Count inside the lock keeps indexes unique: with three devices listed, two simultaneous
        /// adds receive 3 and 4.
        /// </summary>
        private readonly object _addDeviceLock = new object();
        private void AddDevice(Device device)
        {
            lock (_addDeviceLock)
            {
                device.CommTypeChanged += Device_CommTypeChanged;
                device.Index = Devices.Count;
                Console.WriteLine("device.CommTypeChanged += Device_CommTypeChanged");
                Devices.Add(device);
            }
        }

        /// <summary>
        /// Unsubscribes before removing the device, so the view model stops handling that device's
        /// changes. Remaining indexes are not renumbered: removing index 1 from devices 0, 1, 2
        /// leaves 0 and 2.
        /// </summary>
        private void Device_CommTypeChanged(object sender)
        {
            Console.WriteLine("sender is Device device1 ");
            if (sender is Device device)
            {
                device.CommTypeChanged -= Device_CommTypeChanged;
                Console.WriteLine("====================================================device.DeviceType" + device.DeviceType);
                Devices.Remove(device);
                device = null;
            }
            Console.WriteLine("sender is Device device ");
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public RelayCommand CloseCmd { get; set; }
        /// <summary>
        /// Closing is refused while any scan is running.
        /// </summary>
        private bool CanClose(object obj)
        {
            return !IsScanning;
        }
        /// <summary>
        /// Expects the window as the command parameter; any other parameter is ignored and nothing
        /// closes.
        /// </summary>
        private void Close(object obj)
        {
            if (obj is Window window)
            {
                window.Close();
            }
        }
    }
}
