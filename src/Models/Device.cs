/*
 * Models one connected device for the WPF views. The constructor creates the single DeviceSetting
 * instance and gives it a reference back to this Device. It then binds each UI command to a
 * handler, with an optional can-execute check. Observable properties hold the connection, busy and
 * playback state, the log text and the displayed image, so bindings refresh through SetProperty.
 * Handlers that talk to the device run DeviceHelper calls through Task.Run and detach
 * Comm_ReceivedData from Comm.ReceivedData for the whole exchange, attaching it again afterwards.
 * IsTestBusy guards the strategy exchange: it is set before the exchange starts and cleared at its
 * end, and CanSendStrategy reads it together with IsOpened.
 */
using AForge.Video.DirectShow;
using DraraDor.Models.Comm;
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Interfaces;
using DraraDor.Utils.Mvvm;
using DraraDor.ViewModels;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject, IIndex
    {
        #region 构造
        public Device()
        {
            // 设备参数在设备的整个生命周期内只有这一个实例，读写都复制到其中
            DeviceSetting = new DeviceSetting().InitSettingItems();
            DeviceSetting.Device = this;

            // Each RelayCommand pairs an execute handler with a can-execute predicate; the
            // commands built with only a handler, such as GenerateQRCodeCmd, PageDialogCmd and the
            // frame counters, pass no check of their own.
            OpenDeviceCmd = new RelayCommand(OpenDevice, CanOpenDevice);
            CloseDeviceCmd = new RelayCommand(CloseDevice, CanCloseDevice);
            SettingItemBtnExecuteCmd = new RelayCommand(SettingItemBtnExecute, CanSettingItemBtnExecute);
            // SaveSensorFlash wraps the Task-returning method in an async lambda, while SaveSensor
            // binds the async void handler directly; both are gated by CanSendStrategy.
            SaveSensorFlash = new RelayCommand(async obj => await SaveSensorFlashCmdAsync(obj), CanSendStrategy);
            SaveSensor = new RelayCommand(SaveSensorCmd, CanSendStrategy);
            ReadFactoryDefaultSettingCmd = new RelayCommand(ReadFactoryDefaultSetting, CanReadFactoryDefaultSetting);
            ReadUserDefaultSettingCmd = new RelayCommand(ReadUserDefaultSetting, CanReadUserDefaultSetting);
            SaveSettingFileCmd = new RelayCommand(SaveSettingFile, CanSaveSettingFile);
            LoadSettingFileCmd = new RelayCommand(LoadSettingFile, CanLoadSettingFile);
            WriteSettingFileCmd = new RelayCommand(WriteSettingFile, CanWriteSettingFile);
            // Both write commands share WriteSetting and CanWriteSetting and differ only in the
            // flag: false for WriteSettingCmd, true for WriteTempSettingCmd.
            WriteSettingCmd = new RelayCommand(obj => WriteSetting(false), CanWriteSetting);
            WriteTempSettingCmd = new RelayCommand(obj => WriteSetting(true), CanWriteSetting);
            RefreshSettingCmd = new RelayCommand(RefreshSetting, CanRefreshSetting);
            PlayImageCmd = new RelayCommand(PlayImage, CanPlayImage);
            GenerateQRCodeCmd = new RelayCommand(GenerateQRCode);
            GrabImageCmd = new RelayCommand(GrabImage, CanGrabImage);
            OpenSensorCmd = new RelayCommand(OpenSensor, CanSendStrategy);
            PauseGrabImgCmd = new RelayCommand(PauseGrabImg, CanPauseGrabImage);
            // The frame counter commands only add or subtract one through the FrameCount property.
            IncreaseFrameCommand = new RelayCommand(obj => FrameCount++);
            DecreaseFrameCommand = new RelayCommand(obj => FrameCount--);
            SelectDirectoryCommand = new RelayCommand(SelectDirectory);
            EnterManualModeCommand = new RelayCommand(EnterManualMode, CanEnterManualMode);
            ExitManualModeCommand = new RelayCommand(ExitManualMode, CanExitManualMode);
            PausePlayCmd = new RelayCommand(PausePlay, CanPausePlay);
            SaveImageCmd = new RelayCommand(SaveImage, CanSaveImage);
            CopyTestMessageCmd = new RelayCommand(CopyTestMessage, CanCopyTestMessage);
            ClearTestMessageCmd = new RelayCommand(ClearTestMessage, CanClearTestMessage);
            CopyDecodeInfoCmd = new RelayCommand(CopyDecodeInfo, CanCopyDecodeInfo);
            ClearDecodeInfoCmd = new RelayCommand(ClearDecodeInfo, CanClearDecodeInfo);
            WriteBarCodeSettingCmd = new RelayCommand(WriteBarCodeSetting, CanWriteBarCodeSetting);
            PageDialogCmd = new RelayCommand(PageDialog);
            OpenCountDialogCmd = new RelayCommand(OpenCountDialog);
            SendStrategyCmd = new RelayCommand(SendStrategy, CanSendStrategy);

            // 抓图时改动的曝光、增益和亮度由 GetDebugImage 在两帧之间发送
            DeviceSetting.Expo.PropertyChanged += (s, e) => IsExpoChanged |= IsPlayingImage && e.PropertyName == nameof(NumberSettingItem.Value);
            // As with the exposure handler above, the |= latches the flag. A later event never
            // clears it, and a change made while IsPlayingImage is false never clears it either.
            // Resetting the flag is left to whoever sends the value.
            DeviceSetting.Gain.PropertyChanged += (s, e) => IsGainChanged |= IsPlayingImage && e.PropertyName == nameof(NumberSettingItem.Value);
            DeviceSetting.Lum.PropertyChanged += (s, e) => IsLumChanged |= IsPlayingImage && e.PropertyName == nameof(NumberSettingItem.Value);

            // UVC 摄像头
            VideoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            // FilterInfoCollection lists the DirectShow video input devices present when the
            // Device is constructed. The first one is preselected, or null when none is attached.
            SelectedVideoDevice = VideoDevices.Count > 0 ? VideoDevices[0] : null;
        }
        #endregion

        #region 连接与设备信息
        public CommBase Comm { get; set; }

        private CommType _commType;
        /// <summary>
        /// 设备的输出通道
        /// </summary>
        public CommType CommType
        {
            get => _commType;
            set => SetProperty(ref _commType, value);
        }

        private string _communicateType;
        /// <summary>
        /// 连接方式或模式: "RS232串口", "网络连接-TCP服务端", "UVC", "BOOT", "APP" ...
        /// </summary>
        public string CommunicateType
        {
            get => _communicateType;
            set => SetProperty(ref _communicateType, value);
        }

        public string CommunicationType { get; set; }

        private string _commName;
        /// <summary>
        /// 连接名称和开关状态, "COM3-关闭"; a link found without a port name shows its link type.
        /// </summary>
        public string CommName
        {
            // Until a name is assigned, the getter builds one from CommunicateType and the current
            // language; for example, "UVC" in English gives "UVC-Closed". Assigning null brings
            // that default back.
            get => _commName ?? CommunicateType + (ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "-关闭" : "-Closed");
            set => SetProperty(ref _commName, value);
        }

        public string Firmware { get; set; } = "";
        public string Version { get; set; } = "";
        public string Arg { get; set; } = "";
        public string FullVersion { get; set; }
        public string SerialNumber { get; set; }
        public string CompiledTime { get; set; }
        public string DecryptedTime { get; set; }
        public string DeviceType { get; set; }
        public int Index { get; set; }

        public event CommTypeChangedDelegate CommTypeChanged;
        #endregion

        #region 状态
        private bool _isOpened;
        public bool IsOpened
        {
            get => _isOpened;
            set => SetProperty(ref _isOpened, value);
        }

        private bool _isTestBusy;
        /// <summary>
        /// True while a device exchange runs. CanSendStrategy returns false while it is set, and
        /// SendStrategy then only records PendingLightingMode.
        /// </summary>
        public bool IsTestBusy
        {
            get => _isTestBusy;
            set => SetProperty(ref _isTestBusy, value);
        }

        private bool _isPlayingImage;
        public bool IsPlayingImage
        {
            get => _isPlayingImage;
            set => SetProperty(ref _isPlayingImage, value);
        }

        private bool _isDecoding;
        public bool IsDecoding
        {
            get => _isDecoding;
            set => SetProperty(ref _isDecoding, value);
        }

        private int _decodeProgress;
        public int DecodeProgress
        {
            get => _decodeProgress;
            set => SetProperty(ref _decodeProgress, value);
        }

        private string _decodeStatus;
        public string DecodeStatus
        {
            get => _decodeStatus;
            set => SetProperty(ref _decodeStatus, value);
        }

        // 抓图时待发送的传感器参数
        public bool IsGainChanged { get; set; }
        public bool IsExpoChanged { get; set; }
        public bool IsLumChanged { get; set; }

        /// <summary>
        /// 读写设备命令的超时, ms
        /// </summary>
        public int TestCmdTimeOut { get; set; } = 2000;
        public string EncodeSetting { get; set; }
        public string SettingFilePath { get; set; }

        private CancellationTokenSource _testCancelTokenSource;
        private CancellationTokenSource _decodeCts;
        private readonly object serialPortLock = new object();
        private bool? _isLoading;
        private OemInfo _currentOemInfo;
        #endregion

        #region 参数
        public DeviceSetting DeviceSetting { get; }
        public DeviceConfiguration DeviceConfiguration { get; } = new DeviceConfiguration();
        public List<byte> CodePsSettings { get; } = new List<byte>();
        /// <summary>
        /// 读出的传感器参数
        /// </summary>
        public List<SettingItemBase> Settings { get; } = new List<SettingItemBase>();
        public bool DataMaskingEnabled { get; set; }
        public bool DataMaskingChanged { get; set; }
        public ObservableCollection<DataMaskingMessage> DataMaskingAbleMessages { get; } = new ObservableCollection<DataMaskingMessage>();
        /// <summary>
        /// A public field fixed at 11 bytes on construction; callers can change its bytes or
        /// replace the whole array.
        /// </summary>
        public byte[] SensorBytes = new byte[11];
        #endregion

        #region 日志与统计
        public DecodeInfo DecodeInfo { get; } = new DecodeInfo();

        private CountModel _countModel;
        // Created on first use: its chart brushes are WPF objects.
        public CountModel CountModel => _countModel ??= new CountModel();

        private string _testMessage = "";
        public string TestMessage
        {
            get => _testMessage;
            set => SetProperty(ref _testMessage, value);
        }

        private readonly object _msgLock = new object();
        /// <summary>
        /// 添加一行设备日志, from any thread
        /// </summary>
        public void AddNewMsgLine(string msg)
        {
            // The += is a read, append and write; the lock keeps two threads from reading the same
            // old text and losing one of the lines.
            lock (_msgLock)
            {
                // Each entry is a bracketed timestamp to the second, a space, the message and a
                // newline. This method only appends, so the text keeps growing until something
                // clears it.
                TestMessage += DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss] ") + msg + Environment.NewLine;
            }
        }
        #endregion

        #region 图像
        private BitmapSource _bitmapSource;
        public BitmapSource BitmapSource
        {
            get => _bitmapSource;
            set => SetProperty(ref _bitmapSource, value);
        }

        public BitmapSource SaveBitmapSource { get; set; }
        /// <summary>
        /// 未显示图像时的 BitmapSource
        /// </summary>
        public BitmapSource EmptyImage { get; }
        /// <summary>
        /// "JPG" or "BMP"
        /// </summary>
        public string ImageFormat { get; set; } = "BMP";
        public int ExpectedFrameSize { get; set; }
        public ObservableCollection<FrameHistoryItem> ImageHistory { get; } = new ObservableCollection<FrameHistoryItem>();

        private double _rotationAngle;
        private int _frameCount = 1;
        private int _frameInterval = 1;
        private bool _enableRealTimeSave;
        private string _saveDirectory;
        private string _saveDirectorySuccess;
        private string _saveDirectoryNG;
        private int _pendingLightingMode;
        private SaveImageType _selectedSaveType;
        private bool _isAutoLighting;
        private bool _isManualMode;
        private FrameHistoryItem _selectedHistoryItem;
        private FilterInfoCollection _videoDevices;
        private FilterInfo _selectedVideoDevice;
        private VideoCaptureDevice videoSource;
        #endregion

        #region 命令
        public RelayCommand OpenDeviceCmd { get; set; }
        public RelayCommand PageDialogCmd { get; set; }
        /// <summary>
        /// 曝光策略: "Manual" 或 "Auto"
        /// </summary>
        public RelayCommand SendStrategyCmd { get; set; }

        /// <summary>
        /// 执行按钮项: the decode item sends a file by XMODEM, every other one is sent as it is.
        /// </summary>
        private async void SettingItemBtnExecute(object obj)
        {
            // This is a reference comparison. Only the exact Decode item instance from
            // DeviceSetting takes the decode path; every other object, including null, is passed
            // to EnterManualMode.
            if (obj == DeviceSetting.Decode)
            {
                // The handler is async void, so the command returns at this await and the method
                // ends when the decode finishes.
                await RunDecodeAsync(DeviceSetting.Decode);
            }
            else
            {
                EnterManualMode(obj);
            }
        }

        /// <summary>
        /// 保存曝光、增益和亮度
        /// </summary>
        private async Task SaveSensorFlashCmdAsync(object obj)
        {
            // Detaching Comm_ReceivedData first keeps that handler from also seeing the device's
            // replies while SetSensor runs on a worker thread. It is attached again only after the
            // call returns.
            Comm.ReceivedData -= Comm_ReceivedData;
            await Task.Run(() => DeviceHelper.SetSensor(this, false));
            Comm.ReceivedData += Comm_ReceivedData;
        }

        private async void SaveSensorCmd(object obj)
        {
            Comm.ReceivedData -= Comm_ReceivedData;
            // Passing true here and false in SaveSensorFlashCmdAsync is the only difference
            // between the two save commands.
            await Task.Run(() => DeviceHelper.SetSensor(this, true));
            Comm.ReceivedData += Comm_ReceivedData;
        }

        private void OpenSensor(object obj)
        {
            // A modal sensor window owned by the main window. Its model receives DeviceSetting and
            // the Settings list of sensor values that were read out.
            var window = new SensorManualSet
            {
                Owner = Application.Current.MainWindow,
                DataContext = new SettingSensorModel { DeviceAllSettingItems = DeviceSetting, Settings = Settings },
            };
            // ShowDialog blocks this handler until the window closes.
            window.ShowDialog();
        }

        private async void OpenCountDialog(object obj)
        {
            // Shown in the DialogHost identified as "MainDialogHost"; the await finishes when the
            // dialog closes. Reading CountModel here creates it on first use.
            await MaterialDesignThemes.Wpf.DialogHost.Show(new CountDialog { DataContext = CountModel }, "MainDialogHost");
        }

        /// <summary>
        /// 选择图片保存目录, with its success and NG folders inside
        /// </summary>
        private void SelectDirectory(object obj)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            // ShowDialog returns bool?, and only an explicit true updates the paths; cancel or
            // null leaves them as they were.
            if (dialog.ShowDialog() == true)
            {
                SaveDirectory = dialog.FolderName;
                // The Success and NG paths are only combined here; nothing creates the folders on
                // disk.
                SaveDirectorySuccess = System.IO.Path.Combine(SaveDirectory, "Success");
                SaveDirectoryNG = System.IO.Path.Combine(SaveDirectory, "NG");
            }
        }
        #endregion

        #region Win32
        /// <summary>
        /// Native clipboard and GDI functions from user32 and gdi32. Win32 requires OpenClipboard
        /// before SetClipboardData and CloseClipboard afterwards, and DeleteObject releases a GDI
        /// handle such as an HBITMAP.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool OpenClipboard(IntPtr hWndNewOwner);

        [DllImport("user32.dll")]
        private static extern bool EmptyClipboard();

        [DllImport("user32.dll")]
        private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);

        [DllImport("user32.dll")]
        private static extern bool CloseClipboard();

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        #endregion

        #region SendStrategy
        private async Task SendStrategyAsync(Object obj)
        {
            // The as cast yields null for a non-string argument. The early return therefore covers
            // null, non-string arguments, and a main window of another type.
            string btnItem = obj as string;
            if (btnItem == null || !(Application.Current.MainWindow is MainWindow window))
            {
                return;
            }

            // During a test, no command is sent; only PendingLightingMode is set to 1 for Manual or 2 for Auto,
            // and any other argument does nothing.
            if (IsTestBusy)
            {
                if (btnItem == "Manual")
                {
                    PendingLightingMode = 1;
                }
                else if (btnItem == "Auto")
                {
                    PendingLightingMode = 2;
                }
                return;
            }

            // This check comes after the busy check. A closed device or a missing Comm leaves
            // PendingLightingMode unchanged and sends nothing.
            if (!IsOpened || Comm == null)
            {
                return;
            }

            // IsTestBusy is set before any await, so a second call made meanwhile takes the busy
            // branch above instead of starting another exchange.
            IsTestBusy = true;
            WaitDialog waitDialog = new WaitDialog();
            // ShowDialog is not awaited here. The wait dialog stays up while the exchange runs and
            // is closed at the end.
            MaterialDesignThemes.Wpf.DialogHostEx.ShowDialog(window.DialogHost, waitDialog);
            // While detached, replies from the device do not reach Comm_ReceivedData; it is
            // reattached after the Auto frame.
            Comm.ReceivedData -= Comm_ReceivedData;
            string result = null;

            string command = "";
            if (btnItem == "Manual")
            {
                command = "02-01-01-04-00-00-94-00-00-90-03";
                // For Manual, the sensor values are read first through GetSensor on a worker
                // thread. InvalidateRequerySuggested then asks WPF to run the commands'
                // can-execute checks again.
                await Task.Run(() => DeviceHelper.GetSensor(this, false, 2000));
                CommandManager.InvalidateRequerySuggested();
            }
            else if (btnItem == "Auto")
            {
                command = "02-01-01-04-00-00-94-00-01-91-03";
            }

            int waitTime = 2000;
            // The out result is captured by the lambda and read after the await. A false return is
            // logged and shown in a message box, but the steps below still run.
            bool written = await Task.Run(() => DeviceHelper.WriteSingleSettingValue(this, command, out result, waitTime));
            if (!written)
            {
                AddNewMsgLine("切换失败");
                MessageBox.Show(window, "超时或失败!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            if (btnItem == "Auto")
            {
                // The frame is the fixed prefix, then the AutoBrightPloyCfg byte, then an XOR
                // checksum, then 0x03.
                var frame = new List<byte>(new byte[] { 0x02, 0x00, 0x01, 0x05, 0x00, 0x04, 0x28, 0x00, 0x00 });
                frame.Add(DeviceSetting.AutoBrightPloyCfg.Value);
                // The checksum starts from frame[1] and XORs every later byte up to the config
                // byte, so the leading 0x02 is left out. For example, the bytes 0x01 and 0x05 give
                // 0x04.
                byte checksum = frame[1];
                for (int index = 2; index < frame.Count; index++)
                {
                    checksum ^= frame[index];
                }
                frame.Add(checksum);
                frame.Add(0x03);
                // Sent with 200 where the switch command used waitTime 2000.
                await Task.Run(() => DeviceHelper.SetCmd(this, frame.ToArray(), 200));
            }

            // Reattached before the result is shown, so the handler is back on Comm for later
            // traffic.
            Comm.ReceivedData += Comm_ReceivedData;
            if (result != null)
            {
                // Only a non-null output from WriteSingleSettingValue reaches DecodeInfo.
                DecodeInfo.UpdateInfoText(result);
            }

            // The dialog is closed only if the host still shows one. Close(false) passes false as
            // the session's result.
            if (window.DialogHost.IsOpen)
            {
                window.DialogHost.CurrentSession?.Close(false);
            }
            IsTestBusy = false;
        }
        /// <summary>
        /// This is the handler behind SendStrategyCmd. It runs the same steps as SendStrategyAsync
        /// in the same order: the busy check, the Manual sensor read, the switch command, the Auto
        /// brightness frame, reattaching the handler, and closing the dialog. Unlike
        /// SendStrategyAsync, it is async void and uses nested conditions instead of early returns.
        /// </summary>
        private async void SendStrategy(Object obj)
        {
            if (obj is string && Application.Current.MainWindow is MainWindow window)
            {
                // While busy, Manual and Auto only set PendingLightingMode to 1 or 2, and any
                // other string does nothing.
                if (IsTestBusy)
                {
                    if (obj as string == "Manual")
                    {
                        PendingLightingMode= 1;
                    }
                    else if (obj as string == "Auto")
                    {
                        PendingLightingMode=2;
                    }
                }
                else
                {

                     // Nothing is sent unless the device is open and Comm is set.
                     if (IsOpened && Comm != null)
                {
                    IsTestBusy = true;
                    WaitDialog waitDialog = new WaitDialog();
                    MaterialDesignThemes.Wpf.DialogHostEx.ShowDialog(window.DialogHost, waitDialog);
                    Comm.ReceivedData -= Comm_ReceivedData;
                    string output = null;


                        string cmd = "";
                        if (obj as string == "Manual")
                        {
                            cmd = "02-01-01-04-00-00-94-00-00-90-03";
                            await Task.Run(() => DeviceHelper.GetSensor(this, false, 2000));
                            CommandManager.InvalidateRequerySuggested();
                        }
                        else if (obj as string == "Auto")
                        {
                            cmd = "02-01-01-04-00-00-94-00-01-91-03";

                        }
                        int timeOut = 2000;
                        // A false result from the worker thread is logged and shown in a message
                        // box, and the Auto frame below is still sent.
                        if (await Task.Run(() => DeviceHelper.WriteSingleSettingValue(this, cmd, out output, timeOut)) == false)
                        {
                            AddNewMsgLine("切换失败");
                            MessageBox.Show(window, $"超时或失败!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        

                        if (obj as string == "Auto")
                        {                            
                            var frame = new List<byte>(new byte[] { 0x02, 0x00, 0x01, 0x05, 0x00, 0x04, 0x28, 0x00, 0x00 });
                            frame.Add(DeviceSetting.AutoBrightPloyCfg.Value);
                            // This is the same XOR checksum as in SendStrategyAsync, running from
                            // frame[1] through the appended config byte.
                            byte checksum = frame[1];
                            for (int i = 2; i < frame.Count; i++)
                            {
                                checksum ^= frame[i];
                            }
                            frame.Add(checksum); frame.Add(0x03);
                            await Task.Run(() => DeviceHelper.SetCmd(this, frame.ToArray(), 200));
                        }
                        // Reattached only after both writes have finished.
                        Comm.ReceivedData += Comm_ReceivedData;
                    if (output != null)
                    {
                        DecodeInfo.UpdateInfoText(output);
                    }
                    
                    if (window.DialogHost.IsOpen)
                    {
                        window.DialogHost.CurrentSession?.Close(false);
                    }
                    // Cleared last, after the dialog closes. Once WPF requeries, this enables the
                    // commands gated by CanSendStrategy again.
                    IsTestBusy = false;                                 
                }
                            
                            


                        }
                    }
        }
        private bool CanSendStrategy(Object obj)
        {
            // The negated OR reduces to IsOpened && !IsTestBusy: enabled only when the device is
            // open and no exchange is running.
            if (!(IsOpened == false || IsTestBusy == true))
            { 
                return true;
            }
            return false;        
        }        
        #endregion 


    }

    /// <summary>
    /// 可脱敏的条码内容
    /// </summary>
    public class DataMaskingMessage
    {
        /// <summary>
        /// Holds one maskable barcode message. Message is set once here and has no setter
        /// afterwards.
        /// </summary>
        public DataMaskingMessage(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
