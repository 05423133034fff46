/*
 * Implements the settings and image commands of the device view model. The settings commands read
 * factory or user defaults from the device, save and load the settings as `.scancfg` XML files,
 * write the settings to the device, and refresh them. The image commands play a UVC camera stream
 * and grab debug images over the communication link. Each long operation sets `IsTestBusy`, which
 * turns off every `Can*` predicate until the operation clears it. During device exchanges it
 * detaches `Comm_ReceivedData` and, for serial links, stops port monitoring, then restores both
 * afterwards. The work runs on a worker thread while a `WaitDialog` is shown, and the dialog is
 * closed when the work finishes.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using DraraDor.Models.Comm;
using DraraDor.Models.Setting;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using static DraraDor.Models.Comm.SerialPortComm;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject
    {
        public RelayCommand ReadFactoryDefaultSettingCmd { get; set; }

        public RelayCommand SwitchLanguageCommand { get; set; }
        /// <summary>
        /// Returns true only when no other operation in this class has set `IsTestBusy`.
        /// </summary>
        private bool CanReadFactoryDefaultSetting(object obj)
        {
            return !IsTestBusy;
            
        }

        /// <summary>
        /// First asks before overwriting pending edits. Then it sets the busy flag and shows the
        /// wait dialog, runs the device read on a worker thread, logs the result, reattaches the
        /// receive handler, closes the dialog and clears the busy flag. If the main window is not a
        /// `MainWindow`, nothing happens.
        /// </summary>
        private async void ReadFactoryDefaultSetting(object obj)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                // Confirmation is needed when `IsDeviceSettingChanged` reports a change or
                // `DataMaskingChanged` is set. Any answer other than Yes returns before anything
                // is changed.
                if (DeviceHelper.IsDeviceSettingChanged(this.DeviceSetting) || DataMaskingChanged)
                {
                    MessageBoxResult result = MessageBox.Show(window, ResourceHelper.GetMessage("WantContinue") + "\r\n\r\n" + ResourceHelper.GetMessage("WantContinue1") + "\r\n" + ResourceHelper.GetMessage("WantContinue2"), ResourceHelper.ConfirmTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
                // Setting the flag before the dialog opens disables every command gated by
                // `IsTestBusy`, so no second device operation can start while this read runs.
                IsTestBusy = true;
                WaitDialog dlg = new WaitDialog();
                DialogHostEx.ShowDialog(window.DialogHost, dlg);

                // The normal receive handler is detached while the read runs, so that replies
                // reach GetDeviceAllSettingValue instead of Comm_ReceivedData. It is reattached
                // whether or not the read succeeds.
                this.Comm.ReceivedData -= Comm_ReceivedData;
                // `Task.Run` keeps the blocking exchange off the UI thread. The await resumes on
                // the WPF dispatcher, so the message box and `AddNewMsgLine` calls that follow run
                // on the UI thread. `ConstInfo.ReadFactoryDefault` selects which setting set is
                // read.
                if (!await System.Threading.Tasks.Task.Run(() => DeviceHelper.GetDeviceAllSettingValue(this, ConstInfo.ReadFactoryDefault, this.TestCmdTimeOut)))
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("ReadFactoryDefaultFailed"));
                    MessageBox.Show(window, ResourceHelper.GetMessage("ReadFactoryDefaultTimeoutOrFailed"), ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("ReadFactoryDefaultSuccess"));
                }
                this.Comm.ReceivedData += Comm_ReceivedData;

                // The dialog is closed only if it is still open, and `CurrentSession` may be null,
                // hence the null-conditional call.
                if (window.DialogHost.IsOpen)
                {
                    window.DialogHost.CurrentSession?.Close(false);
                }
                IsTestBusy = false;
            }
        }

        public RelayCommand ReadUserDefaultSettingCmd { get; set; }
        private bool CanReadUserDefaultSetting(object obj)
        {

            return !IsTestBusy;
        }

        /// <summary>
        /// Follows the same steps as `ReadFactoryDefaultSetting`, but uses
        /// `ConstInfo.ReadUserDefault` and user-default messages. A change to one of these two
        /// methods usually needs the same change in the other.
        /// </summary>
        private async void ReadUserDefaultSetting(object obj)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                if (DeviceHelper.IsDeviceSettingChanged(this.DeviceSetting) || DataMaskingChanged)
                {
                    MessageBoxResult result = MessageBox.Show(window, ResourceHelper.GetMessage("WantContinue") + "\r\n\r\n" + ResourceHelper.GetMessage("WantContinue1") + "\r\n" + ResourceHelper.GetMessage("WantContinue2"), ResourceHelper.ConfirmTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
                IsTestBusy = true;
                WaitDialog dlg = new WaitDialog();
                DialogHostEx.ShowDialog(window.DialogHost, dlg);

                // As in the factory read, the handler is off during `GetDeviceAllSettingValue` and
                // is reattached after the result has been logged.
                this.Comm.ReceivedData -= Comm_ReceivedData;
                if (!await System.Threading.Tasks.Task.Run(() => DeviceHelper.GetDeviceAllSettingValue(this, ConstInfo.ReadUserDefault, this.TestCmdTimeOut)))
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("ReadUserDefaultFailed"));
                    MessageBox.Show(window, ResourceHelper.GetMessage("ReadUserDefaultTimeoutOrFailed"), ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("ReadUserDefaultSuccess"));
                }
                this.Comm.ReceivedData += Comm_ReceivedData;

                if (window.DialogHost.IsOpen)
                {
                    window.DialogHost.CurrentSession?.Close(false);
                }
                IsTestBusy = false;
            }
        }

        public RelayCommand SaveSettingFileCmd { get; set; }
        private bool CanSaveSettingFile(object obj)
        {
            return !IsTestBusy;
        }
        /// <summary>
        /// Serializes the in-memory `DeviceSetting` to XML, including edits that were never written
        /// to the device. If the dialog is cancelled, nothing is logged and the busy flag is not
        /// touched.
        /// </summary>
        private async void SaveSettingFile(object obj)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "配置文件(*.scancfg)|*.scancfg";
            // `ShowDialog` returns `bool?`, so comparing with true treats both false and null as
            // cancel.
            if (true == dlg.ShowDialog())
            {
                IsTestBusy = true;
                bool saved = XmlHelper.SerializeToFile(this.DeviceSetting, dlg.FileName);
                // Success is judged by the write's result and whether the file exists after a
                // fixed 2-second delay.
                await Task.Delay(2000);
                if (!saved || !File.Exists(dlg.FileName))
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("FailedToSave"));
                }
                else
                {
                    AddNewMsgLine(ResourceHelper.GetMessage("SucToSave"));
                }
                IsTestBusy = false;
                // Forces WPF to re-evaluate `CanExecute` now that `IsTestBusy` is false. After the
                // await, the command buttons could otherwise stay disabled until the next input
                // event.
                CommandManager.InvalidateRequerySuggested();
            }
        }
        public RelayCommand LoadSettingFileCmd { get; set; }

        private bool CanLoadSettingFile(object obj)
        {
            return !IsTestBusy;
        }

        /// <summary>
        /// Runs synchronously and does no device I/O. The `DeviceSetting` reference is kept, and
        /// `CopySettingValue` copies the file values into it.
        /// </summary>
        private void LoadSettingFile(object obj)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                if (DeviceHelper.IsDeviceSettingChanged(this.DeviceSetting) || DataMaskingChanged)
                {
                    MessageBoxResult result = MessageBox.Show(window, ResourceHelper.GetMessage("WantContinue") + "\r\n\r\n" + ResourceHelper.GetMessage("WantContinue1") + "\r\n" + ResourceHelper.GetMessage("WantContinue2"), ResourceHelper.ConfirmTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "配置文件(*.scancfg)|*.scancfg";
                if (true == dlg.ShowDialog())
                {
                    IsTestBusy = true;
                    // A null result counts as a failed load, and `SettingFilePath` then keeps its
                    // previous value.
                    var setting = XmlHelper.DeserializeFromFile<DeviceSetting>(dlg.FileName);
                    if (setting != null)
                    {
                        DeviceHelper.CopySettingValue(this.DeviceSetting, setting);
                        // Recording the path makes `CanWriteSettingFile` able to return true,
                        // because that predicate requires a non-null `SettingFilePath`.
                        SettingFilePath = dlg.FileName;
                        AddNewMsgLine(ResourceHelper.GetMessage("FileloadedSuccessfully"));
                    }
                    else
                    {
                        AddNewMsgLine(ResourceHelper.GetMessage("FailedToLoad"));
                    }
                    IsTestBusy = false;
                }
            }
        }
        /// <summary>
        /// Raises change notification on every assignment, even when the same value is assigned
        /// again.
        /// </summary>
        public OemInfo CurrentOemInfo
        {
            get => _currentOemInfo;
            set
            {
                _currentOemInfo = value;
                OnPropertyChanged(nameof(CurrentOemInfo));
            }
        }
        public RelayCommand WriteSettingFileCmd { get; set; }
        private bool CanWriteSettingFile(object obj)
        {
            // A write needs a loaded file path, a `Firmware` value other than "S系列", an open
            // device and no running operation.
            return !IsTestBusy && SettingFilePath != null && Firmware != "S系列" && this.IsOpened;
        }
        /// <summary>
        /// Re-reads the file from `SettingFilePath` at write time, so the file as it is now is used
        /// rather than as it was when loaded. It copies the values into `DeviceSetting`, validates
        /// them, then writes everything with a false temporary flag. On failure the copied file
        /// values stay in `DeviceSetting`, because only `WriteSetting` restores old values.
        /// </summary>
        private async void WriteSettingFile(object obj)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                // If the file has become missing or unreadable, `fileData` is null and the command
                // ends without any message.
                var fileData = XmlHelper.DeserializeFromFile<DeviceSetting>(SettingFilePath);
                if (fileData != null)
                {
                    DeviceHelper.CopySettingValue(this.DeviceSetting, fileData);
                    // Validation happens after the copy. An error returns before the busy flag,
                    // the dialog or the handlers are touched, so nothing needs restoring, but the
                    // file values remain in `DeviceSetting`.
                    if (DeviceHelper.IsDeviceSettingError(this.DeviceSetting, out string information))
                    {
                        MessageBox.Show(window, information, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    IsTestBusy = true;

                    WaitDialog dlg = new WaitDialog() { Message = "正在写入配置文件配置, 请稍候..." };
                    DialogHostEx.ShowDialog(window.DialogHost, dlg);

                    // The receive handler, the port-change subscription and serial port monitoring
                    // are all suspended for the write. They are resumed right after it, whatever
                    // the result.
                    this.Comm.ReceivedData -= Comm_ReceivedData;
                    if (this.Comm is SerialPortComm sp)
                    {
                        UnsubscribeFromPortChanged(sp);
                        sp.StopMonitoringSerialPorts();
                    }
                    // This is captured before SetDeviceAllSettingValue, which is called with
                    // false here, just as in WriteSetting.
                    bool commInterfaceTypeChanged = this.DeviceSetting.OutputChannel.Value != this.DeviceSetting.OutputChannel.OldValue;
                    if (!await System.Threading.Tasks.Task.Run(() => DeviceHelper.SetDeviceAllSettingValue(this, false)))
                    {
                        AddNewMsgLine(ResourceHelper.GetMessage("FailedToWrite"));
                        MessageBox.Show(window, ResourceHelper.GetMessage("FailedToWrite") + "!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        AddNewMsgLine(ResourceHelper.GetMessage("FileWriteSuccessfully"));
                    }
                    this.Comm.ReceivedData += Comm_ReceivedData;
                    if (this.Comm is SerialPortComm sp2)
                    {
                        SubscribeToPortChanged(sp2);
                        sp2.MonitorSerialPorts();
                    }

                    if (window.DialogHost.IsOpen)
                    {
                        window.DialogHost.CurrentSession?.Close(false);
                    }
                    IsTestBusy = false;

                    // The message box is modal, so the device closes only after the user has
                    // acknowledged it. `CommTypeChanged` then lets subscribers react to the new
                    // output channel.
                    if (commInterfaceTypeChanged)
                    {
                        MessageBox.Show(window, ResourceHelper.GetMessage("DeviceTypeChangeMessage"), ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                        CloseDevice(null);
                        CommTypeChanged?.Invoke(this);
                    }
                }
            }
        }

        public RelayCommand WriteSettingCmd { get; set; }
        public RelayCommand WriteTempSettingCmd { get; set; }
        private bool CanWriteSetting(object obj)
        {

            // Same as `CanWriteSettingFile` but with no file needed: not busy, `Firmware` other
            // than "S系列", and the device open.
            return !IsTestBusy && Firmware != "S系列" && IsOpened;

        }
        /// <summary>
        /// The command parameter must be a bool, and it is passed on as the temporary-write flag.
        /// For example, a parameter of true leads to `SetDeviceAllSettingValue(this, true)`. A null
        /// or non-bool parameter does nothing.
        /// </summary>
        private async void WriteSetting(object obj)
        {
            if (obj is bool isTemp)
            {
                if (Application.Current.MainWindow is MainWindow window)
                {
                    // The connection state is read from the `CommName` text here. A name
                    // containing either marker stops the write with a not-connected message.
                    if (CommName.Contains("关闭") || CommName.Contains("Closed"))
                    {
                        MessageBox.Show(window, ResourceHelper.DeviceNotConnected, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    bool hasExposureChanged = false;// 曝光已经发了
                    // Exposure, gain and luminance edits are sent on their own before the bulk
                    // write. `hasExposureChanged` records this so that the "not modified" prompt
                    // is suppressed if nothing else changed.
                    if (this.DeviceSetting.Expo.IsModified || this.DeviceSetting.Gain.IsModified || this.DeviceSetting.Lum.IsModified)
                    {
                        //这里先发保存，在发自动曝光;
                        await SaveSensorFlashCmdAsync(null);
                        await SendStrategyAsync("Auto");

                        hasExposureChanged = true;
                    }

                    // The bulk write runs only when `IsDeviceSettingChanged` reports a change or
                    // `DataMaskingChanged` is set. Otherwise control goes to the else branch
                    // below.
                    if (DeviceHelper.IsDeviceSettingChanged(this.DeviceSetting) || DataMaskingChanged)
                    {
                        if (DeviceHelper.IsDeviceSettingError(this.DeviceSetting, out string information))
                        {
                            MessageBox.Show(window, information, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }

                        IsTestBusy = true;

                        WaitDialog dlg = new WaitDialog();
                        DialogHostEx.ShowDialog(window.DialogHost, dlg);

                        this.Comm.ReceivedData -= Comm_ReceivedData;// 加载配置参数时,关掉接收
                        if (this.Comm is SerialPortComm sp)
                        {
                            UnsubscribeFromPortChanged(sp);
                            sp.StopMonitoringSerialPorts();
                        }
                        // Both flags compare `Value` with `OldValue` before
                        // `SetDeviceAllSettingValue` runs. The channel flag uses the output
                        // channel, and the serial flag uses baud rate, parity and stop bits.
                        // Either flag later closes the device.
                        bool commInterfaceTypeChanged = this.DeviceSetting.OutputChannel.Value != this.DeviceSetting.OutputChannel.OldValue;
                        bool serialPortChanged = this.DeviceSetting.SerialPortBaudRateSetting.Value != this.DeviceSetting.SerialPortBaudRateSetting.OldValue || this.DeviceSetting.SerialPortParitySetting.Value != this.DeviceSetting.SerialPortParitySetting.OldValue || this.DeviceSetting.SerialPortStopBitsSetting.Value != this.DeviceSetting.SerialPortStopBitsSetting.OldValue;

                        // `isTemp` is passed through unchanged, so the temporary and permanent
                        // write commands share this path.
                        if (!await System.Threading.Tasks.Task.Run(() => DeviceHelper.SetDeviceAllSettingValue(this, isTemp)))
                        {
                            AddNewMsgLine(ResourceHelper.WriteConfigTimeout);
                            MessageBox.Show(window, ResourceHelper.WriteConfigTimeout, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                            // On failure, every number, combo-box and text item whose `Value`
                            // differs from `OldValue` is reset, so the shown settings return to
                            // their previous values. Items of any other type are left alone.
                            foreach (var item in DeviceSetting.AllSettingItems)
                            {
                                if (item is NumberSettingItem numberSettingItem)
                                {
                                    if (numberSettingItem.Value != numberSettingItem.OldValue)
                                    {
                                        // 设置失败恢复旧配置
                                        numberSettingItem.Value = numberSettingItem.OldValue;
                                    }
                                }
                                else if (item is ComboBoxSettingItem comboBoxSettingItem)
                                {
                                    if (comboBoxSettingItem.Value != comboBoxSettingItem.OldValue)
                                    {
                                        // 设置失败恢复旧配置
                                        comboBoxSettingItem.Value = comboBoxSettingItem.OldValue;
                                    }
                                }
                                else if (item is TextSettingItem textSettingItem && textSettingItem.Value != textSettingItem.OldValue)
                                {
                                    textSettingItem.Value = textSettingItem.OldValue;
                                }
                            }
                        }
                        else
                        {
                            AddNewMsgLine(ResourceHelper.WriteConfigSuccess);
                        }
                        this.Comm.ReceivedData += Comm_ReceivedData;// 接收开放
                        if (this.Comm is SerialPortComm sp2)
                        {
                            SubscribeToPortChanged(sp2);
                            sp2.MonitorSerialPorts();
                        }

                        if (window.DialogHost.IsOpen)
                        {
                            window.DialogHost.CurrentSession?.Close(false);
                        }
                        IsTestBusy = false;

                        // The flags were taken before the write, so this branch runs whether or
                        // not the write succeeded. Since both operands are already-computed bools,
                        // the non-short-circuit `|` gives the same result as `||`.
                        if (commInterfaceTypeChanged | serialPortChanged)
                        {
                            if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                            {
                                MessageBox.Show(window, "输出通道已发生改变, 请重新搜索并打开设备!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                            }
                            else
                            {
                                MessageBox.Show(window, "The output channel has changed. Please search for the device again and open it!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            CloseDevice(null);

                            CommTypeChanged?.Invoke(this);
                        }
                    }
                    else
                    {
                        // If only exposure, gain or luminance changed, those values were already
                        // sent above, so the method returns without a prompt.
                        if (hasExposureChanged)
                        {
                            return;
                        }

                        if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                        {
                            MessageBox.Show(window, "当前参数配置未发生修改, 无需写入!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(window, "The current parameter configuration has not been modified, no need to write!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                }
            }
        }

        public RelayCommand RefreshSettingCmd { get; set; }
        private bool CanRefreshSetting(object obj)
        {
            return !IsTestBusy;
        }
        /// <summary>
        /// Runs `DeviceHelper.RefreshSettingValue` on a worker thread without detaching the receive
        /// handler. It has no success check, so the completion line is always logged.
        /// </summary>
        private async void RefreshSetting(object obj)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                IsTestBusy = true;

                WaitDialog dlg = new WaitDialog() { Message = "正在刷新参数配置, 请稍候..." };
                DialogHostEx.ShowDialog(window.DialogHost, dlg);
                await System.Threading.Tasks.Task.Run(() => DeviceHelper.RefreshSettingValue(this.DeviceSetting));
                if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                {
                    AddNewMsgLine("刷新参数配置完成");
                }
                else
                {
                    AddNewMsgLine("Parameter configuration refresh completed.");
                }

                if (window.DialogHost.IsOpen)
                {
                    window.DialogHost.CurrentSession?.Close(false);
                }
                IsTestBusy = false;
            }
        }

        public RelayCommand PlayImageCmd { get; set; }

        public RelayCommand GenerateQRCodeCmd { get; set; }

        public RelayCommand GrabImageCmd { get; set; }

        public RelayCommand OpenSensorCmd { get; set; }

        public RelayCommand PauseGrabImgCmd { get; set; }

        /// <summary>
        /// Playback is offered only when `CommunicateType` is exactly "UVC" and nothing else is
        /// running.
        /// </summary>
        private bool CanPlayImage(object obj)
        {
            return !IsTestBusy && CommunicateType == "UVC";
        }

        public FilterInfoCollection VideoDevices
        {
            get => _videoDevices;
            set
            {
                _videoDevices = value;
                OnPropertyChanged(nameof(VideoDevices));
            }
        }
        public FilterInfo SelectedVideoDevice
        {
            get => _selectedVideoDevice;
            set
            {
                _selectedVideoDevice = value;
                OnPropertyChanged(nameof(SelectedVideoDevice));

            }
        }
        /// <summary>
        /// Builds an AForge `VideoCaptureDevice` from the selected device's moniker string,
        /// subscribes `VideoSource_NewFrame` and starts it. AForge raises `NewFrame` on its own
        /// capture thread. `IsTestBusy` and `IsPlayingImage` stay true after this method returns.
        /// </summary>
        private void PlayImage(object obj)
        {
            if (SelectedVideoDevice == null)
            {
                // This overload has no owner window, unlike the other message boxes in this class.
                MessageBox.Show("请先选择视频设备。");
                return;
            }

            IsTestBusy = true;
            IsPlayingImage = true;
            videoSource = new VideoCaptureDevice(SelectedVideoDevice.MonikerString);
            videoSource.NewFrame += VideoSource_NewFrame;
            videoSource.Start();
        }

        /// <summary>
        /// Pausing is possible only while an operation is running that has also set
        /// `IsPlayingImage`.
        /// </summary>
        private bool CanPauseGrabImage(object obj)
        {
            return IsTestBusy && IsPlayingImage;
        }

        /// <summary>
        /// Cancels the token that `GrabImage` passes to `GetDebugImage`, detaches the receive
        /// handler and stops the link. The busy and playing flags are cleared later by the
        /// remainder of `GrabImage`.
        /// </summary>
        private void PauseGrabImg(object obj)
        {
            AddNewMsgLine(ResourceHelper.PauseGrabimage);
            // The null-conditional call covers the case where no grab has created a token source
            // yet.
            _testCancelTokenSource?.Cancel();
            this.Comm.ReceivedData -= Comm_ReceivedData;
            this.Comm.Stop();
        }

        /// <summary>
        /// Each `-=` removes one subscription, and removing a handler that is not attached does
        /// nothing. Three removals before one `+=` therefore leave exactly one subscription when up
        /// to three were attached. For example, with two attached: 2, 1, 0, 0, then 1.
        /// </summary>
        public void DeviceStartRecv()
        {
            this.Comm.ReceivedData -= Comm_ReceivedData;// 开始先注销，防止同时接收
            this.Comm.ReceivedData -= Comm_ReceivedData;
            this.Comm.ReceivedData -= Comm_ReceivedData;
            this.Comm.ReceivedData += Comm_ReceivedData;// 接收开放
        }

        /// <summary>
        /// Same three removals as `DeviceStartRecv`, without reattaching, so up to three duplicate
        /// subscriptions are cleared.
        /// </summary>
        public void DeviceStopRecv()
        {
            this.Comm.ReceivedData -= Comm_ReceivedData;// 开始先注销，防止同时接收
            this.Comm.ReceivedData -= Comm_ReceivedData;
            this.Comm.ReceivedData -= Comm_ReceivedData;
        }

        /// <summary>
        /// Suspends port monitoring and the receive handler, then queries the sensor mode and the
        /// exposure, gain and luminance values on newer firmware. It runs the debug-image capture
        /// on a worker thread, then restarts the link at the configured baud rate and restores the
        /// handler and monitoring. Any exception in these steps goes to `HandleDeviceDisconnect`.
        /// </summary>
        private async void GrabImage(object obj)
        {
            try
            {
                if (this.Comm is SerialPortComm sp)
                {
                    UnsubscribeFromPortChanged(sp);
                    sp.StopMonitoringSerialPorts();
                }
                this.Comm.ReceivedData -= Comm_ReceivedData;// 抓图时注销，防止此时置入配置和关闭时收数据
                IsTestBusy = true;
                IsPlayingImage = true;
                IsTestBusy = true;
                if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                {
                    AddNewMsgLine("开始抓图");
                }
                else
                {
                    AddNewMsgLine("Start GrabImage");
                }

                // A fresh token source is created for each grab, and `PauseGrabImg` cancels it.
                _testCancelTokenSource = new CancellationTokenSource();
                CancellationToken token = _testCancelTokenSource.Token;

                #region 切换到图像模式
                // The mode and sensor-value queries go out directly over the link, and only when
                // the firmware is newer than "2.17".
                if (FirmwareVersionChecker.IsFirmwareNewer(Version, "2.17"))
                {
                    //查询是否是手动模式
                    this.Comm.WriteBytes(ConstInfo.SensorIsMan, ConstInfo.SensorIsMan.Length, out string errInfo);//查询光源开启状态
                    // The reply is read into 12 bytes with a 5000 ms timeout. Byte 8 must be zero
                    // before byte 9 is used: a byte 9 of zero selects auto lighting, and any other
                    // value selects manual mode.
                    byte[] buffer = new byte[12];
                    this.Comm.ReadBytes(ref buffer, 12, 5000, out errInfo);
                    if (buffer != null && buffer[8] == 0 && buffer.Length >= 11)
                    {
                        if (buffer[9] == 0)
                        {
                            IsAutoLighting = true;
                            IsManualMode = false;
                            // Re-evaluates the command states right after the mode flags change.
                            CommandManager.InvalidateRequerySuggested();
                        }
                        else
                        {
                            IsManualMode = true;
                            IsAutoLighting = false;
                            CommandManager.InvalidateRequerySuggested();
                        }
                    }

                    //曝光增益亮度读取
                    this.Comm.WriteBytes(ConstInfo.GetSensorSetting, ConstInfo.GetSensorSetting.Length, out errInfo);
                    {
                        // The 17-byte reply is used only when byte 8 is zero.
                        // `BitConverter.ToInt16` reads bytes 9–10 as exposure and bytes 13–14 as
                        // luminance in the machine's byte order. For example, bytes 0x2C and 0x01
                        // give 300 on a little-endian machine.
                        byte[] sensorReply = new byte[17];//读取曝光增益
                        this.Comm.ReadBytes(ref sensorReply, 17, 5000, out errInfo);
                        if (sensorReply[8] == 0 && sensorReply.Length > 13)
                        {

                            // The `Version` text chooses the items that receive the values. "SX10"
                            // fills `Expo`/`Gain` and "SD13V" fills `Expo2`/`Gain2`. Any other
                            // version fills `Expo1`/`Gain1`, with gain computed as a double from
                            // bytes 11 and 12.
                            if (Version.Contains("SX10"))
                            {
                                int getExpo = BitConverter.ToInt16(sensorReply, 9);
                                // The chained assignment gives `OldValue` and `Value` the same
                                // number, so the item does not count as a pending change.
                                DeviceSetting.Expo.OldValue = DeviceSetting.Expo.Value = getExpo;
                                DeviceSetting.Expo.IsModified = false;
                                Settings.Add(DeviceSetting.Expo);

                                int getGain = BitConverter.ToInt16(sensorReply, 11);
                                DeviceSetting.Gain.OldValue = DeviceSetting.Gain.Value = getGain;
                                DeviceSetting.Gain.IsModified = false;
                                Settings.Add(DeviceSetting.Gain);
                            }
                            else if (Version.Contains("SD13V"))
                            {
                                int getExpo = BitConverter.ToInt16(sensorReply, 9);
                                DeviceSetting.Expo2.OldValue = DeviceSetting.Expo2.Value = getExpo;
                                DeviceSetting.Expo.IsModified = false;
                                Settings.Add(DeviceSetting.Expo2);

                                int getGain = BitConverter.ToInt16(sensorReply, 11);
                                DeviceSetting.Gain2.OldValue = DeviceSetting.Gain2.Value = getGain;
                                DeviceSetting.Gain.IsModified = false;
                                Settings.Add(DeviceSetting.Gain2);
                            }
                            else
                            {
                                int getExpo = BitConverter.ToInt16(sensorReply, 9);
                                DeviceSetting.Expo1.OldValue = DeviceSetting.Expo1.Value = getExpo;
                                DeviceSetting.Expo.IsModified = false;
                                Settings.Add(DeviceSetting.Expo1);

                                double getGain = MathHelper.CalculateGainFromData(sensorReply[11], sensorReply[12]);
                                DeviceSetting.Gain1.OldValue = DeviceSetting.Gain1.Value = getGain;
                                DeviceSetting.Gain.IsModified = false;
                                Settings.Add(DeviceSetting.Gain1);
                            }

                            // Luminance is read from the same bytes for every version and goes
                            // into `Lum`.
                            int getLum = BitConverter.ToInt16(sensorReply, 13);
                            DeviceSetting.Lum.OldValue = DeviceSetting.Lum.Value = getLum;
                            DeviceSetting.Lum.IsModified = false;
                            Settings.Add(DeviceSetting.Lum);
                        }
                    } 
                }

                #endregion
                // 上面读出的值不是改动, 不需再发送
                IsExpoChanged = IsGainChanged = IsLumChanged = false;

                // Exceptions from `GetDebugImage`, including those after cancellation, are only
                // written to the console. The restore steps below therefore still run.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        CommHelper.GetDebugImage(this.Comm, token, this);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                    }
                });
                // A fixed 1.5-second pause follows the capture before the handler is removed and
                // the link is stopped and restarted.
                await Task.Delay(1500);
                this.Comm.ReceivedData -= Comm_ReceivedData;// 抓图完注销，防止同时接收
                this.Comm.StopRecData();
                this.Comm.Stop();
                if (this.Comm is SerialPortComm sp2)
                {
                    // Finds the baud-rate entry whose `Value` equals the current setting and
                    // parses its key text up to the first space; a key such as "115200 bps" gives
                    // 115200. If no entry matches, the access throws and the outer catch handles
                    // it.
                    int serialBaudRate = int.Parse(this.DeviceSetting.SerialPortBaudRateSetting.KeyValuePairs.FirstOrDefault(p => p.Value == this.DeviceSetting.SerialPortBaudRateSetting.Value).Key.Split(' ')[0]);
                    // Both the underlying port and the wrapper's `BaudRate` are set before `Start`
                    // reopens the link.
                    sp2.SerialPort.BaudRate = serialBaudRate;
                    sp2.BaudRate = serialBaudRate;
                    Console.WriteLine($"baud:{sp2.SerialPort.BaudRate},{sp2.BaudRate}");
                }
                this.Comm.Start(out string portInfo);

                this.Comm.ReceivedData += Comm_ReceivedData;// 结束
                IsPlayingImage = false;
                IsTestBusy = false;
                // `IsLoading` is cleared together with the busy and playing flags once the link is
                // running again.
                IsLoading = false;

                if (this.Comm is SerialPortComm sp3)
                {
                    SubscribeToPortChanged(sp3);
                    sp3.MonitorSerialPorts();
                }
                CommandManager.InvalidateRequerySuggested();
            }
            catch (Exception ex)
            {
                // Exceptions from the setup, the sensor queries or the restart steps end here
                // instead of reaching the dispatcher from this async void method.
                HandleDeviceDisconnect(ex);
            }
        }

        public RelayCommand OpenCountDialogCmd { get; set; }
    }
}
