/*
 * Manages the device connection lifecycle for the shared Device view model: opening, closing,
 * reacting to a serial port disappearing, receiving decode results and running an XMODEM transfer.
 * OpenDevice starts Comm, waits for it to report working, reads every setting and only then
 * attaches Comm_ReceivedData and, for serial links outside "S系列" firmware, port monitoring.
 * CloseDevice and HandleSerialPortChanged undo those steps in reverse and reset DeviceSetting to
 * fresh defaults. IsTestBusy and IsOpened are the shared flags that the CanExecute predicates
 * read, so the commands are enabled or disabled from them.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DraraDor.Models.Comm;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using MaterialDesignThemes.Wpf;
using static DraraDor.Utils.Helpers.ResourceHelper;
using DraraDor.Models.Setting;
using System.Threading;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject
    {

        /// <summary>
        /// Shows a dialog bound to the device's DeviceSetting in the "MainDialogHost" host and
        /// awaits it until the dialog closes; a parameter that is not a Device is ignored.
        /// </summary>
        private async void GenerateQRCode(object obj)
        {
            var device = obj as Device;
            if (device == null) return;


            var dialog = new GenerateQRCodeDialog() { DataContext = device.DeviceSetting };

            await DialogHost.Show(dialog, "MainDialogHost");

        }



        /// <summary>
        /// Each call adds one more handler to the event, so calls must be balanced with
        /// UnsubscribeFromPortChanged or the handler runs once per subscription.
        /// </summary>
        public void SubscribeToPortChanged(SerialPortComm serial)
        {
            serial.SerialPortChanged += HandleSerialPortChanged;
        }



        public RelayCommand SaveSensorFlash { get; set; } = null!;

        public RelayCommand SaveSensor { get; set; } = null!;



        public void HandleSerialPortChanged(string portName)
        {
            // serialPortLock serialises handling, so two port-change reports cannot tear down the
            // same connection at once.
            lock (serialPortLock)
            {
                // A whole-word match, not equality, because the reported name may carry extra
                // text around the port name; "COM1" does not match "COM10".
                if (System.Text.RegularExpressions.Regex.IsMatch(portName, @"\b" + System.Text.RegularExpressions.Regex.Escape(Comm.GetPortName()) + @"\b"))
                {
                    // Invoke is synchronous, so the rest of the teardown waits, still holding the
                    // lock, until the user dismisses the box.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show(portName + CutDown, PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                    });



                    // With "S系列" firmware the link is left running; only the view-model state
                    // below is reset.
                    if (Firmware != "S系列")
                    {
                        if (Comm is SerialPortComm serial)
                        {
                            UnsubscribeFromPortChanged(serial);
                            serial.StopMonitoringSerialPorts();
                        }
                        // Cancels any running test so it stops using the link that is about to
                        // stop.
                        _testCancelTokenSource?.Cancel();


                        Comm.ReceivedData -= Comm_ReceivedData;
                        Comm.Stop();

                    }

                    AddNewMsgLine(CurrentLanguage == AppLanguage.Chinese ? "关闭设备" : "Close Device");

                    IsOpened = false;
                    IsTestBusy = false;

                    // Swaps whichever language's "opened" marker is in the display name, e.g.
                    // "COM3 Opened" becomes "COM3 Closed".
                    CommName = CommName.Replace("Opened", "Closed").Replace("开启", "关闭");


                    // Overwrites the current settings with a freshly initialised DeviceSetting, so
                    // stale values read from the lost device are not shown.
                    DeviceHelper.CopySettingValue(DeviceSetting, new DeviceSetting().InitSettingItems());
                }
            }
        }


        /// <summary>
        /// IsTestBusy is set for the whole of OpenDevice, so a second open cannot start while one
        /// is in progress.
        /// </summary>
        bool CanOpenDevice(object obj)
        {
            return !IsTestBusy && !IsOpened;
        }



        public void UnsubscribeFromPortChanged(SerialPortComm serial)
        {
            serial.SerialPortChanged -= HandleSerialPortChanged;
        }



        /// <summary>
        /// Nullable, so null is a third state besides loading and not loading; SetProperty raises
        /// the change notification.
        /// </summary>
        public bool? IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
            }
        }



        #region OpenDevice()
        async void OpenDevice(object obj)
        {
            #region Ready to Open
            var window = Application.Current.MainWindow as MainWindow;
            if (window != null)
            {
                // Stopping first makes Start below begin from a stopped link even if an earlier
                // session was left running.
                Comm.Stop();


                var waitDialog = new WaitDialog() { Message = "正在打开设备, 请稍候..." };
                IsTestBusy = true;
                DialogHostEx.ShowDialog(window.DialogHost, waitDialog);

                // Failure is detected only by the text "error" appearing in errorInfo; any other
                // text counts as started.
                Comm.Start(out string errorInfo);
                if (errorInfo.Contains("error"))
                {
                    Comm.Stop();
                    AddNewMsgLine(OpendeviceFail);
                    MessageBox.Show(window, OpendeviceFail, PromptInfo,
                            MessageBoxButton.OK, MessageBoxImage.Hand);

                    if (window.DialogHost.IsOpen)
                    {
                        window.DialogHost.CurrentSession?.Close(false);
                    }

                    IsTestBusy = false;
                    return;
                }
                #endregion


                #region Wait for Comm to Open
                await Task.Run(() =>
                {
                    // Each pass sleeps 5 ms, so the wait is at most about 1000 × 5 ms = 5 s for a
                    // TCP server and 5000 × 5 ms = 25 s otherwise, ending early once IsWorking
                    // turns true.
                    var waitTime = CommType == CommType.TCP服务端 ? 1000 : 5000;

                    // 检查 Comm.IsWorking 是否为 true
                    for (int i = waitTime; i > 0; i--)
                    {

                        if (Comm.IsWorking)
                            break;

                        Thread.Sleep(5);
                    }
                });


                Thread.Sleep(100);
                Console.WriteLine("device.version:" + Version);
                #endregion


                #region SendCommand
                // The || short-circuits: if Comm never became working, the settings read is
                // skipped and the failure branch runs directly.
                if (Comm.IsWorking == false || await Task.Run(() =>
                {
                    return DeviceHelper.GetDeviceAllSettingValue(this, ConstInfo.ReadCurrent, TestCmdTimeOut) == false;
                }))
                {
                    Comm.Stop();

                    AddNewMsgLine(OpendeviceFail);

                    MessageBox.Show(window, TimeoutFailure, PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // The settings read has succeeded at this point, so this records them as the
                    // baseline that IsDeviceSettingChanged later compares against in CloseDevice.
                    DeviceHelper.OpenDeviceCopyOldNew(DeviceSetting);

                    AddNewMsgLine(OpendeviceSuccess);

                    IsOpened = true;
                    // Attached only after the settings read, so replies to that read are not
                    // counted as decode results.
                    Comm.ReceivedData += Comm_ReceivedData;


                    CommName = CommName.Replace("关闭", "开启").Replace("Closed", "Opened");


                    if (Comm is SerialPortComm serial && Firmware != "S系列")
                    {
                        SubscribeToPortChanged(serial);
                        serial.MonitorSerialPorts();
                    }
                }
                #endregion


                #region Close Wait Dialog
                if (window.DialogHost.IsOpen)
                {
                    window.DialogHost.CurrentSession?.Close(false);
                }
                IsTestBusy = false;
                #endregion

                // Asks WPF to re-run the CanExecute predicates now that IsOpened and IsTestBusy
                // have changed.
                CommandManager.InvalidateRequerySuggested();
            }
        }
        #endregion



        #region EncodeStr()
        public string EncodeStr(string encodeSetting, byte[] bytes)
        {
            // The text is always decoded as UTF-8.
            return Encoding.UTF8.GetString(bytes);
        }
        #endregion



        #region Comm_ReceivedData
        void Comm_ReceivedData(object? sender, byte[] bytes)
        {
            Console.WriteLine($"byte:{BitConverter.ToString(bytes)}");


            // Framed packets (STX first, ETX last) whose second byte is 0 or 1 are dropped; any
            // other packet is treated as decode text.
            if (bytes[0] == ConstInfo.STX && bytes[bytes.Length - 1] == ConstInfo.ETX)
            {
                if (bytes[1] == 0
                    || bytes[1] == 1)
                    return;
            }




            var readStr = EncodeStr(EncodeSetting, bytes);


            // A trailing newline leaves an empty last element, e.g. "OK\nNG\n" splits into "OK",
            // "NG", "", and the empty one is skipped below.
            var lines = readStr.Split('\n');


            // Counters are updated on the UI thread at ContextIdle priority, after higher-priority
            // UI work.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new
                Action(() =>
                {
                    foreach (var line in lines)
                    {
                        if (line == string.Empty) continue;

                        if (line.StartsWith("NG"))
                        {
                            DecodeInfo.NgNum += 1;
                        }
                        else
                        {
                            DecodeInfo.SuccessNum += 1;
                        }

                        //统计
                        DecodeInfo.Total += 1;
                        // The rate is cumulative: starting from zero, lines "OK", "NG", "OK" give
                        // SuccessNum 2, Total 3, so 2 × 100 / 3 ≈ 66.67.
                        DecodeInfo.SuccessRate = DecodeInfo.SuccessNum * 100f / DecodeInfo.Total;

                    }

                    DecodeInfo.UpdateInfoText(readStr);
                }));
        }
        #endregion


        #region CloseDeviceCmd
        public RelayCommand CloseDeviceCmd { get; set; } = null!;



        /// <summary>
        /// Closing is unavailable for "S系列" firmware and while a test is running.
        /// </summary>
        bool CanCloseDevice(object obj)
        {
            return !IsTestBusy && IsOpened && Firmware != "S系列";
        }


        public void CloseDevice(object obj)
        {
            var window = Application.Current.MainWindow as MainWindow;
            if (window != null)
            {
                // 设备设置参数改变
                if (DeviceHelper.IsDeviceSettingChanged(DeviceSetting) || DataMaskingChanged)
                {
                    if (MessageBox.Show(window, GetMessage("WantContinue") +
                        "\r\n\r\n" +
                        GetMessage("WantContinue1") +
                        "\r\n" +
                        GetMessage("WantContinue2")
                        , ConfirmTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;
                }


                Console.WriteLine("Firmware:" + Firmware);
                if (Firmware != "S系列")
                {
                    // The receive handler is detached before Stop, so no further packets reach the
                    // decode counters.
                    Comm.ReceivedData -= Comm_ReceivedData;

                    Comm.Stop();

                    if (Comm is SerialPortComm serial)
                    {
                        UnsubscribeFromPortChanged(serial);
                        serial.StopMonitoringSerialPorts();
                    }
                }


                AddNewMsgLine(DraraDor.Utils.Helpers.ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "关闭设备" : "Close Device");


                IsOpened = false;
                CommName = CommName.Replace("开启", "关闭").Replace("Opened", "Closed");
                DeviceHelper.CopySettingValue(DeviceSetting, new DeviceSetting().InitSettingItems());
            }
        }
        #endregion



        #region SettingItemBtnExecuteCmd
        public RelayCommand SettingItemBtnExecuteCmd { get; set; } = null!;

        bool CanSettingItemBtnExecute(object obj)
        {
            return !IsTestBusy && Firmware != "S系列" && IsOpened;
        }
        #endregion


        private async Task RunDecodeAsync(ButtonSettingItem btnItem)
        {
            // A second call while a transfer runs returns at once.
            if (IsDecoding) { return; }                 // 并发保护

            _decodeCts = new CancellationTokenSource();
            IsDecoding = true;
            DecodeProgress = 0;
            DecodeStatus = "准备中…";

            // 进度回调：UI 线程中更新
            var progress = new Progress<int>(p =>
            {
                DecodeProgress = p;
                DecodeStatus = p >= 100 ? "发送完成，等待解码结果…" : $"正在传输 {p}%";
            });

            var outcome = await CommHelper.TransferXmodemAsync(
                Comm, this, progress, _decodeCts.Token);

            var ok = outcome.Ok;
            var decodeMsg = outcome.Message;
            DecodeProgress = ok ? 100 : 0;

            // Reception is restarted whether the transfer succeeded or failed.
            Comm.Start(out _);
            Comm.StartRecData();
            DecodeInfo.UpdateInfoText(decodeMsg);

            if (ok)
                AddNewMsgLine(CurrentLanguage == AppLanguage.Chinese
                              ? btnItem.Name + "成功"
                              : btnItem.EnglishText + " Success");
            else
                AddNewMsgLine("失败：" + decodeMsg);

            DecodeStatus = ok ? "完成" : decodeMsg;

            IsDecoding = false;
        }
    }
}
