/*
 * Turns frames from the device into grayscale bitmaps on the UI thread, then shows them, keeps a
 * short history of them, counts them in the statistics and can queue them for saving on disk.
 * ProcessFrame and ProcessFrameDecode post the work to the dispatcher, and ExpectedFrameSize holds
 * the posted frame's byte count until that work finishes. ParseAdditionalData walks a
 * tag-length-value trailer to get the decode text and the corner points of code regions.
 * EnterManualMode sends button commands to the device while the ReceivedData handler is detached,
 * or only records a lighting request when a test is already running. Saved frames go through a
 * queue that one background task empties one at a time.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Buffers.Binary;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using DraraDor.Utils;
using System.IO;
using System.Runtime.InteropServices;
using DraraDor.Utils.Mvvm;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
using DraraDor.Models.Setting;
using System.Windows.Media;
using DraraDor.Utils.Helpers;
using System.Windows.Threading;
using System.Windows.Controls;
using DraraDor.ViewModels;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using DraraDor.Models.Comm;
using MaterialDesignThemes.Wpf;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject
    {

        /// <summary>
        /// The remainder keeps the sign, so 450 becomes 90 and -90 stays -90. Listeners are
        /// notified on every set, even when the value does not change.
        /// </summary>
        public double RotationAngle
        {
            get => _rotationAngle;
            set
            {
                _rotationAngle = value % 360;
                OnPropertyChanged(nameof(RotationAngle));
            }
        }

        /// <summary>
        /// The busy flags are cleared first, so commands gated on IsTestBusy (such as CanGrabImage)
        /// stop seeing a running test. A failure in the serial Stop call is swallowed so that
        /// CloseDevice(null) still runs.
        /// </summary>
        public void HandleDeviceDisconnect(Exception ex)
        {
            IsPlayingImage = false;
            IsTestBusy = false;
            IsLoading = false;

            string prefix = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "设备异常:" : "Device Error:";
            AddNewMsgLine(prefix + ex.Message);

            BitmapSource = CreateEmptyBitmap(640, 480); // 重置图像显示

            if (Comm is SerialPortComm spComm)
            {
                try { spComm.Stop(); } catch { }
            }

            CloseDevice(null);
        }

        /// <summary>
        /// Bgra32 uses 4 bytes per pixel, so the stride is width * 4. For 640x480 that gives a
        /// stride of 2560 and a buffer of 1,228,800 zero bytes, which is fully transparent black.
        /// </summary>
        private static BitmapSource CreateEmptyBitmap(int width, int height)
        {
            int stride = width * 4;
            byte[] pixels = new byte[height * stride];
            return BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, pixels, stride);
        }

        #region APP 帧处理


        /// <summary>
        /// The value is clamped before it is stored, so 300 becomes 255 and 0 becomes 1. Error is
        /// re-announced only when the stored value actually changes.
        /// </summary>
        public int FrameCount
        {
            get => _frameCount;
            set
            {
                int clampedValue = MathHelper.Clamp(value, 1, 255);
                if (SetProperty(ref _frameCount, clampedValue))
                {
                    OnPropertyChanged(nameof(Error));
                }
            }
        }
        /// <summary>
        /// Clamped the same way to the range 1..500, so setting 0 stores 1 and setting 800 stores
        /// 500.
        /// </summary>
        public int FrameInterval
        {
            get => _frameInterval;
            set
            {
                int clampedValue = MathHelper.Clamp(value, 1, 500);
                if (SetProperty(ref _frameInterval, clampedValue))
                {
                    OnPropertyChanged(nameof(Error));
                }
            }
        }

        /// <summary>
        /// Error comes from the indexer's FrameCount check and is null while FrameCount is within
        /// range.
        /// </summary>
        public string Error { get => this["FrameCount"]; }
        /// <summary>
        /// Only the "FrameCount" column is checked, against 1..255, and the messages are Chinese
        /// text. Any other column name, and any in-range value, returns null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "FrameCount")
                {
                    if (FrameCount < 1)
                        return "最小帧数为1";
                    if (FrameCount > 255)
                        return "最大帧数为255";
                }
                return null;
            }
        }



        #region 保存参数
        // 保存开关
        public bool EnableRealTimeSave
        {
            get => _enableRealTimeSave;
            set => SetProperty(ref _enableRealTimeSave, value);
        }
        // 保存目录
        public string SaveDirectory
        {
            // Real-time saving writes no files into this directory. It only has to be non-empty
            // for saving to run, and the files go to SaveDirectorySuccess or SaveDirectoryNG.
            get => _saveDirectory;
            set => SetProperty(ref _saveDirectory, value);
        }

        /// <summary>
        /// Target directory for frames with a non-empty decode result. If it is empty, those frames
        /// are skipped without a message.
        /// </summary>
        public string SaveDirectorySuccess
        {
            get => _saveDirectorySuccess;
            set => SetProperty(ref _saveDirectorySuccess, value);
        }

        /// <summary>
        /// Target directory for frames whose decode result is empty. If it is empty, those frames
        /// are skipped without a message.
        /// </summary>
        public string SaveDirectoryNG
        {
            get => _saveDirectoryNG;
            set => SetProperty(ref _saveDirectoryNG, value);
        }

        // 命令

        public RelayCommand IncreaseFrameCommand { get; set; }

        public RelayCommand DecreaseFrameCommand { get; set; }

        public RelayCommand SelectDirectoryCommand { get; set; }

        public RelayCommand EnterManualModeCommand { get; set; }

        public RelayCommand ExitManualModeCommand { get; set; }

        #endregion




        #endregion



        #region APP进入disNG模式


        /// <summary>
        /// 0 none; 1 manual lighting (enter manual mode) or 2 automatic (exit), sent by the image grab
        /// </summary>
        public int PendingLightingMode
        {
            get => _pendingLightingMode;
            set => SetProperty(ref _pendingLightingMode, value);
        }


        /// <summary>
        /// Handler for async button commands. It acts only on a ButtonSettingItem while the main
        /// window is a MainWindow. Device I/O runs with Comm_ReceivedData detached, so reply bytes
        /// reach ReadBytes and DeviceHelper directly.
        /// </summary>
        private async void EnterManualMode(object obj)
        {
            if (obj is ButtonSettingItem btnItem)
            {
                var window = Application.Current.MainWindow as MainWindow;
                if (window is not null)
                {
                    // While a test is running, no bytes are sent; the request is only recorded in
                    // PendingLightingMode (1 enter, 2 exit), which NeedParameterUpdate then reports as pending.
                    if (IsTestBusy)
                    {
                        // Only the two manual-mode buttons are recorded while a test is running.
                        // Any other button pressed in that state is dropped with no message.
                        if (btnItem.ChineseText == "进入手动模式")
                        {
                            PendingLightingMode = 1;
                        }
                        else if (btnItem.ChineseText == "退出手动模式")
                        {
                            PendingLightingMode = 2;
                        }
                    }
                    else
                    {
                        // Setting IsTestBusy here makes CanGrabImage return false and makes
                        // further presses go to the deferred branch above.
                        IsTestBusy = true;
                        // A one-byte buffer, so a reply of any single byte counts as an
                        // acknowledgement of the start bytes.
                        byte[] readBytes = new byte[1];

                        WaitDialog waitDialog = new WaitDialog() { Message = "正在" + btnItem.Name + ", 请稍候..." };
                        DialogHostEx.ShowDialog(window.DialogHost, waitDialog);
                        // Detached so the bytes coming back are consumed by the reads below rather
                        // than by the ReceivedData handler. It is added back after the try block.
                        Comm.ReceivedData -= Comm_ReceivedData;
                        string output = null;
                        try
                        {
                            if (btnItem.ChineseText == "触发" || btnItem.ChineseText == "取消")
                            {
                                // Counting from 5 down to 0 gives up to six attempts. Each attempt
                                // writes the start bytes and waits 500 ms for one byte. If none of
                                // the six gets a reply, the loop ends and the command is still
                                // sent.
                                for (int i = 5; i >= 0; i--)
                                {
                                    Comm.WriteBytes(ConstInfo.startByte, ConstInfo.startByte.Length, out string content);
                                    if (Comm.ReadBytes(ref readBytes, readBytes.Length, 500, out _) > 0)
                                    {
                                        break;
                                    }
                                }

                                // The command text is dash-separated hex, so "0A-FF" becomes
                                // {0x0A, 0xFF}. Text that is not hex throws a FormatException,
                                // which the catch below reports.
                                string[] bytes = btnItem.Command.Split('-');
                                var byteValues = new byte[bytes.Length];
                                for (int i = 0; i < bytes.Length; i++)
                                {
                                    byteValues[i] = Convert.ToByte(bytes[i], 16);
                                }
                                // Both branches write the command bytes without reading a reply.
                                // The else branch also prints the bytes to the console.
                                if (DeviceSetting.PowMode.Value == DeviceSetting.PowMode.OldValue && DeviceSetting.PowMode.Value == 1) //DR232-EA添加关停电照明灯功能
                                {     //在开启关闭命令的时候只往串口写数据但是不读数据，避免和读图像数据冲突                           
                                    Comm.WriteBytes(byteValues, byteValues.Length, out string outputInfo);
                                    if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                                        AddNewMsgLine(btnItem.Name + "成功");
                                    else
                                        AddNewMsgLine(btnItem.EnglishText + " Success");
                                }
                                else
                                {
                                    System.Console.WriteLine($"btnItem.Name:{btnItem.Name}:{BitConverter.ToString(byteValues)}");
                                    Comm.WriteBytes(byteValues, byteValues.Length, out string outputInfo);
                                    if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                                        AddNewMsgLine(btnItem.Name + "成功");
                                    else
                                        AddNewMsgLine(btnItem.EnglishText + " Success");
                                }
                            }
                            else
                            {
                                // The timeout in milliseconds passed to DeviceHelper for the write
                                // and for the later re-read.
                                int timeOut = 2000;

                                // Run on the thread pool so the blocking device exchange does not
                                // freeze the UI. The reply text comes back through output and is
                                // passed to DecodeInfo after the try block.
                                bool isOK = await Task.Run(() => DeviceHelper.WriteSingleSettingValue(this, btnItem.Command, out output, timeOut));
                                if (!isOK)
                                {
                                    if (ResourceHelper.CurrentLanguage == AppLanguage.Chinese)
                                    {
                                        AddNewMsgLine(btnItem.Name + "失败");
                                        MessageBox.Show(window, btnItem.Name + "超时或失败!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                    else
                                    {
                                        AddNewMsgLine(btnItem.EnglishText + " failed");
                                        MessageBox.Show(window, btnItem.EnglishText + " " + ResourceHelper.TimeoutFailure + "!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Error);
                                    }

                                }
                                else
                                {
                                    // These buttons change many settings at once, so after a 1.5 s
                                    // pause every setting is read back. If that read fails, it is
                                    // handled like a change of device type: the device is closed,
                                    // CommTypeChanged is raised, the dialog is closed and the
                                    // method returns.
                                    if (btnItem.ChineseText == "恢复出厂设置" || btnItem.ChineseText == "恢复为用户默认配置" || btnItem.ChineseText == "所有一维码关闭"
                                        || btnItem.ChineseText == "所有一维码开启" || btnItem.ChineseText == "所有二维码关闭" || btnItem.ChineseText == "所有二维码开启" || btnItem.ChineseText == "所有条码关闭"
                                        || btnItem.ChineseText == "所有条码开启")
                                    {
                                        isOK = await Task.Run(() =>
                                        {
                                            // The wait blocks a pool thread, not the UI thread,
                                            // because it runs inside Task.Run.
                                            Task.Delay(1500).Wait();
                                            return DeviceHelper.GetDeviceAllSettingValue(this, ConstInfo.ReadCurrent, timeOut);
                                        });
                                        if (!isOK)
                                        {
                                            MessageBox.Show(window, ResourceHelper.DeviceTypeChange, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Information);
                                            CloseDevice(null);
                                            CommTypeChanged?.Invoke(this);
                                            if (window.DialogHost.IsOpen) { window.DialogHost.CurrentSession?.Close(false); }

                                            IsTestBusy = false;
                                            return;
                                        }
                                    }
                                    // These buttons switch the device's communication mode. The
                                    // device is therefore always closed and CommTypeChanged
                                    // raised, with no read-back.
                                    if (btnItem.ChineseText == "Boot切换至APP模式" || btnItem.ChineseText == "UVC切换至APP模式" || btnItem.ChineseText == "切换至Boot模式" || btnItem.ChineseText == "切换至UVC模式")
                                    {
                                        MessageBox.Show(window, ResourceHelper.DeviceTypeChange, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Information);
                                        CloseDevice(null);
                                        CommTypeChanged?.Invoke(this);
                                        if (window.DialogHost.IsOpen) { window.DialogHost.CurrentSession?.Close(false); }
                                        IsTestBusy = false;
                                        return;
                                    }
                                    AddNewMsgLine(btnItem.Name + " Success!");
                                }



                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed write or read, or a command that is not hex, ends up here;
                            // the handler is then hooked back up, the wait dialog closed and
                            // IsTestBusy cleared below.
                            AddNewMsgLine((ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? btnItem.Name + "失败: " : btnItem.EnglishText + " failed: ") + ex.Message);
                        }
                        // Restores normal receiving once the command exchange has ended, whether
                        // it succeeded or threw.
                        Comm.ReceivedData += Comm_ReceivedData;

                        // output is set only on the DeviceHelper path. On the direct hex-write
                        // path it stays null and the info text is not updated.
                        if (output != null)
                            DecodeInfo.UpdateInfoText(output);
                        if (window.DialogHost.IsOpen) { window.DialogHost.CurrentSession?.Close(false); }

                        IsTestBusy = false;

                    }

                }


            }
        }
        /// <summary>
        /// Always enabled, because the busy case is handled inside EnterManualMode by deferring the
        /// request.
        /// </summary>
        private bool CanEnterManualMode(object obj) => true;

        /// <summary>
        /// Writes the exit-sensor-setting bytes, then reads up to 11 bytes into SensorBytes,
        /// waiting as long as 5000 ms.
        /// </summary>
        private void ExitManualMode(object obj)//退出手动模式
        {
            Comm.WriteBytes(ConstInfo.OutSensorSetting, ConstInfo.OutSensorSetting.Length, out string content);
            Comm.ReadBytes(ref SensorBytes, 11, 5000);
        }

        private bool CanExitManualMode(object obj) => true;
        #endregion


        #region 存储图片
        // 保存模式选项
        public enum SaveImageType
        {
            /// <summary>
            /// The order of these members is the order of SaveTypeOptions. The save switch in the
            /// frame handlers picks a target directory for each of them.
            /// </summary>
            [LocalizedDescription("保存NG图像")]
            NGOnly,
            [LocalizedDescription("保存成功图像")]
            SuccessOnly,
            [LocalizedDescription("保存全部图像")]
            All
        }
        public SaveImageType SelectedSaveType
        {
            get => _selectedSaveType;
            set => SetProperty(ref _selectedSaveType, value);
        }
        // 获取枚举所有值 
        public Array SaveTypeOptions => Enum.GetValues(typeof(SaveImageType));


        /// <summary>
        /// Gray8 uses one byte per pixel, so the stride equals the width. ImageData must hold at
        /// least width * height bytes (307,200 for 640x480), or BitmapSource.Create throws.
        /// Freezing allows the bitmap to be used from other threads.
        /// </summary>
        private BitmapSource CreateAndFreezeBitmap(FrameData frame)
        {
            var bitmap = BitmapSource.Create(
                frame.Width,
                frame.Height,
                96, 96,
                PixelFormats.Gray8,
                null,
                frame.ImageData,
                frame.Width);

            if (bitmap.CanFreeze)
                bitmap.Freeze();

            return bitmap;
        }


        public bool NeedParameterUpdate()
        {
            // Any nonzero PendingLightingMode counts as a pending update, alongside gain, exposure and luminance
            // changes.
            return IsGainChanged || IsExpoChanged || IsLumChanged || PendingLightingMode != 0;
        }



        // 外部帧处理入口
        public void ProcessFrame(FrameData frame)
        {

            // Set on the calling thread and reset to 0 in the finally block once the UI thread has
            // handled the frame; a frame with no image data sets 0 and is dropped there.
            this.ExpectedFrameSize = frame.ImageData?.Length ?? 0;
            // Logs the byte count that was just recorded.
            Console.WriteLine($"ExpectedFrameSize:{ExpectedFrameSize}");
            // 在UI线程执行所有操作
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {

                // Every exception inside is logged to the console and swallowed. The finally block
                // clears ExpectedFrameSize even on the early return for a frame with no image
                // data.
                try
                {



                    // 校验图像数据是否存在
                    if (frame.ImageData == null || frame.ImageData.Length == 0)
                    {
                        Console.WriteLine("帧缺少图像数据");
                        return;
                    }



                    // 生成图像
                    BitmapSource bitmap;
                    // A frame whose first two bytes are the JPEG start marker FF D8 is decoded as
                    // a JPEG. Anything else is treated as raw Gray8 pixels with the width as the
                    // stride.
                    if (frame.ImageData.Length > 2 && (frame.ImageData[0] == 0xFF && frame.ImageData[1] == 0xD8))
                    {//JPEG格式解码
                        // BitmapCacheOption.OnLoad decodes the whole image before the stream is
                        // disposed, so the bitmap stays usable after the using block.
                        using (var stream = new MemoryStream(frame.ImageData))
                        {
                            var decoder = new JpegBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                            bitmap = decoder.Frames[0];

                            // 转换为Gray8格式
                            if (bitmap.Format != PixelFormats.Gray8)
                            {
                                // Converted so that JPEG frames reach the display, the history and
                                // saving in the same Gray8 format as raw frames. A colour JPEG
                                // comes out gray.
                                bitmap = new FormatConvertedBitmap(bitmap, PixelFormats.Gray8, null, 0);
                            }
                        }

                    }
                    else
                    {
                        //raw裸数据
                        bitmap = BitmapSource.Create(frame.Width, frame.Height, 96, 96, PixelFormats.Gray8, null, frame.ImageData, frame.Width);
                    }








                    // A frozen bitmap can be shared with the history and the save task without
                    // cross-thread errors.
                    if (bitmap.CanFreeze) bitmap.Freeze();





                    // 解码处理

                    frame.IsFrameNG = string.IsNullOrEmpty(frame.DecodeResult);



                    // The frame was just marked NG because its DecodeResult is null or empty.
                    // SaveBitmapSource gets a separate copy, so the bitmap shown and the one kept
                    // as the save source are different objects.
                    SaveBitmapSource = bitmap.Clone();

                    // A separate list, so later changes to frame.Points do not affect what is
                    // passed on.
                    var points = new List<Point>(frame.Points); // 独立拷贝

                    // SaveBitmapSource has to be set before this call, because UpdateMainImage
                    // pairs it with the displayed bitmap in the history entry.
                    UpdateMainImage(bitmap, points, $"[PLAY-decode cost {frame.DecodeTimeMs}ms]:{frame.DecodeResult}", frame.IsFrameNG);


                    // Results are counted only while the statistics run is started. Update moves
                    // the call onto the UI thread if needed.
                    if (CountModel.IsStart == true)
                    {
                        Update(new BarcodeInfo()
                        {
                            IsSuccess = !frame.IsFrameNG,
                            DecodeTime = frame.DecodeTimeMs
                        });
                    }
                    Console.WriteLine($"frame.ISFrameNG:{frame.IsFrameNG}");
                    Console.WriteLine($"frame.ISendFrame:{frame.IsEndFrame}");

                    // 实时保存逻辑
                    if (EnableRealTimeSave && !string.IsNullOrEmpty(SaveDirectory))
                    {
                        // A separate frozen copy, so the background save task has its own bitmap.
                        var bitmapToSave = bitmap.Clone();
                        if (bitmapToSave.CanFreeze) bitmapToSave.Freeze();

                        // 根据选择的类型保存到相应的目录
                        string targetPath = null;
                        bool shouldSave = false;

                        // For example, NGOnly with a decoded frame gives shouldSave false and
                        // nothing is queued. All with an NG frame picks SaveDirectoryNG.
                        switch (SelectedSaveType)
                        {
                            case SaveImageType.NGOnly:
                                shouldSave = frame.IsFrameNG;
                                targetPath = shouldSave ? SaveDirectoryNG : null;
                                break;
                            case SaveImageType.SuccessOnly:
                                shouldSave = !frame.IsFrameNG;
                                targetPath = shouldSave ? SaveDirectorySuccess : null;
                                break;
                            case SaveImageType.All:
                                shouldSave = true;

                                targetPath = frame.IsFrameNG ? SaveDirectoryNG : SaveDirectorySuccess;
                                break;
                        }
                        // A null or empty target directory skips the save with no message.
                        if (shouldSave && !string.IsNullOrEmpty(targetPath))
                        {
                            // Does nothing if the directory exists. It runs on the UI thread
                            // before the frame is queued.
                            Directory.CreateDirectory(targetPath); // 确保目录存在
                            // NG frames are queued with an empty result, so their file name is the
                            // timestamp only.
                            if (frame.IsFrameNG)
                                AddFrameToSaveQueue(bitmapToSave, targetPath, "");
                            else
                                AddFrameToSaveQueue(bitmapToSave, targetPath, frame.DecodeResult);
                            Console.WriteLine("Saving to: " + targetPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UI帧处理失败: " + ex.Message);
                }
                finally
                {
                    // Runs after the UI-side work, on every path, so ExpectedFrameSize goes back
                    // to 0 only once this frame has been handled.
                    this.ExpectedFrameSize = 0;
                }
            }));

        }
        /// <summary>
        /// Follows the same path as ProcessFrame except that the image data is always treated as
        /// raw Gray8 pixels. There is no JPEG check, so ImageData must hold width * height bytes.
        /// </summary>
        public void ProcessFrameDecode(FrameData frame)
        {

            this.ExpectedFrameSize = frame.ImageData?.Length ?? 0;
            Console.WriteLine($"ExpectedFrameSize:{ExpectedFrameSize}");
            // 在UI线程执行所有操作
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {

                try
                {
                    // 校验图像数据是否存在
                    if (frame.ImageData == null || frame.ImageData.Length == 0)
                    {
                        Console.WriteLine("帧缺少图像数据");
                        return;
                    }




                    // 生成图像
                    var bitmap = BitmapSource.Create(frame.Width, frame.Height, 96, 96, PixelFormats.Gray8, null, frame.ImageData, frame.Width);
                    // Frozen for the same cross-thread sharing as in ProcessFrame.
                    if (bitmap.CanFreeze) bitmap.Freeze();

                    // 解码处理

                    frame.IsFrameNG = string.IsNullOrEmpty(frame.DecodeResult);



                    SaveBitmapSource = bitmap.Clone();

                    var points = new List<Point>(frame.Points); // 独立拷贝

                    UpdateMainImage(bitmap, points, $"[PLAY-decode cost {frame.DecodeTimeMs}ms]:{frame.DecodeResult}", frame.IsFrameNG);


                    if (CountModel.IsStart == true)
                    {
                        Update(new BarcodeInfo()
                        {
                            IsSuccess = !frame.IsFrameNG,
                            DecodeTime = frame.DecodeTimeMs
                        });
                    }
                    Console.WriteLine($"frame.ISFrameNG:{frame.IsFrameNG}");
                    Console.WriteLine($"frame.ISendFrame:{frame.IsEndFrame}");

                    // 实时保存逻辑
                    if (EnableRealTimeSave && !string.IsNullOrEmpty(SaveDirectory))
                    {
                        var bitmapToSave = bitmap.Clone();
                        if (bitmapToSave.CanFreeze) bitmapToSave.Freeze();

                        // 根据选择的类型保存到相应的目录
                        string targetPath = null;
                        bool shouldSave = false;

                        switch (SelectedSaveType)
                        {
                            case SaveImageType.NGOnly:
                                shouldSave = frame.IsFrameNG;
                                targetPath = shouldSave ? SaveDirectoryNG : null;
                                break;
                            case SaveImageType.SuccessOnly:
                                shouldSave = !frame.IsFrameNG;
                                targetPath = shouldSave ? SaveDirectorySuccess : null;
                                break;
                            case SaveImageType.All:
                                shouldSave = true;

                                targetPath = frame.IsFrameNG ? SaveDirectoryNG : SaveDirectorySuccess;
                                break;
                        }
                        if (shouldSave && !string.IsNullOrEmpty(targetPath))
                        {
                            Directory.CreateDirectory(targetPath); // 确保目录存在
                            if (frame.IsFrameNG)
                                AddFrameToSaveQueue(bitmapToSave, targetPath, "");
                            else
                                AddFrameToSaveQueue(bitmapToSave, targetPath, frame.DecodeResult);
                            Console.WriteLine("Saving to: " + targetPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UI帧处理失败: " + ex.Message);
                }
                finally
                {
                    this.ExpectedFrameSize = 0;
                }
            }));

        }
        /// <summary>
        /// Called from the save task. It creates the file's directory first and lets ImageHelper
        /// encode the bitmap in ImageFormat.
        /// </summary>
        private void SaveBitmapToFile(BitmapSource bitmap, string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            ImageFormat.ToLower();
            ImageHelper.SaveBitmapSourceToFile(bitmap, filePath, ImageFormat);
        }

        /// <summary>
        /// When called off the UI thread, it posts itself to the dispatcher at Render priority and
        /// returns. On the UI thread it shows the bitmap and records it in the history together
        /// with the current SaveBitmapSource.
        /// </summary>
        private void UpdateMainImage(BitmapSource bitmap, List<Point> points, string data, bool isFrameNG)
        {
            // 确保所有操作都在UI线程执行
            if (!Application.Current.Dispatcher.CheckAccess())

            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateMainImage(bitmap, points, data, isFrameNG);
                }), DispatcherPriority.Render);
                return;
            }




            BitmapSource = bitmap; // 直接显示
            AddFrameToHistory(bitmap, SaveBitmapSource, isFrameNG);


        }





        /// <summary>
        /// Hands each result to the statistics, which count it while they are started.
        /// </summary>
        private void Update(BarcodeInfo barcodeInfo)
        {
            // 确保所有操作都在UI线程执行
            if (!Application.Current.Dispatcher.CheckAccess())

            {
                // Posted again at Render priority, so CountModel is only changed on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Update(barcodeInfo);
                }), DispatcherPriority.Render);
                return;
            }


            // 状态更新
            CountModel.AddDecodeData(barcodeInfo);


        }



        /// <summary>
        /// Each entry is a 1-byte tag, a 2-byte little-endian length and that many value bytes. For
        /// example, 01 05 00 followed by five bytes is tag 1 with length 5. Parsing stops when
        /// fewer than 3 bytes remain or the length is longer than what is left. The last tag-1
        /// result is returned, or "" if there is none. Points are appended to the caller's list.
        /// </summary>
        string ParseAdditionalData(Span<byte> dataSpan, List<Point> points, short decodeTimeMs)
        {
            string decodeResult = "";
            while (!dataSpan.IsEmpty)
            {

                if (dataSpan.Length < 3)
                {

                    break;
                }
                // 提取标签
                byte tag = dataSpan[0];

                // 读取长度（小端格式）
                short length = BinaryPrimitives.ReadInt16LittleEndian(dataSpan.Slice(1));


                // 移动到值部分
                dataSpan = dataSpan.Slice(3);

                if (dataSpan.Length < length)
                {
                    break;
                }

                // 提取当前TLV的数据部分
                Span<byte> valueSpan = dataSpan.Slice(0, length);

                // 移动到下一个TLV
                dataSpan = dataSpan.Slice(length);

                // 按标签类型处理
                switch (tag)
                {

                    case 0x01: // ResultCode 解码结果
                        decodeResult = ProcessTag01(valueSpan, decodeTimeMs);

                        break;
                    case 0x02:
                        // Tag 2 only checks for at least one byte. The InvalidDataException it
                        // throws is not caught here and goes to the caller.
                        ProcessTag02(valueSpan);
                        break;
                    case 0x03:
                        ProcessTag03(valueSpan);
                        break;

                    case 0x04:  // 码区坐标点数组
                        points.AddRange(ProcessTag04(valueSpan));
                        break;

                    default: // 未知标签
                        break;
                }
            }
            return decodeResult;
        }

        /// <summary>
        /// The value bytes are read as UTF-8 and combined with the time. A time of 12 with the text
        /// ABC gives "PLAY-decodeTime:12,decode data:ABC".
        /// </summary>
        string ProcessTag01(Span<byte> dataSpan, int time)
        {
            string text = System.Text.Encoding.UTF8.GetString(dataSpan.ToArray());

            return $"PLAY-decodeTime:{time},decode data:{text}";
        }

        // 标签0x02处理方法
        void ProcessTag02(Span<byte> dataSpan)
        {
            // 添加数据长度校验
            if (dataSpan.Length < 1) throw new InvalidDataException("Tag 0x02数据不完整");

        }
        // 标签0x03处理方法
        void ProcessTag03(Span<byte> dataSpan)
        {
            // The value is a sequence of entries, each a 2-byte little-endian length followed by
            // UTF-8 text. Entries are only printed, and a cut-off length or value throws
            // InvalidDataException.
            while (!dataSpan.IsEmpty)
            {
                // 读取Length (2字节，小端模式)
                if (dataSpan.Length < 2)
                    throw new InvalidDataException("Tag 0x03长度字段不完整");

                short length = BinaryPrimitives.ReadInt16LittleEndian(dataSpan);

                dataSpan = dataSpan.Slice(2); // 跳过长度字段

                // 读取Value (Length字节)
                if (dataSpan.Length < length)
                    throw new InvalidDataException("Tag 0x03数据不完整");

                Span<byte> valueSpan = dataSpan.Slice(0, length);
                string value = System.Text.Encoding.UTF8.GetString(valueSpan.ToArray());

                dataSpan = dataSpan.Slice(length); // 移动到下一个LV

                // 处理LV数据（这里简单打印，实际业务需自定义）
                Console.WriteLine($"LV结果: L={length}, V={value}");


            }
        }

        // 标签0x04处理方法
        List<Point> ProcessTag04(Span<byte> dataSpan)
        {
            var points = new List<Point>();

            // Each 16-byte group is four (x, y) pairs of 16-bit values, which is one code region.
            // 32 bytes give 8 points and 2 regions. Fewer than 16 leftover bytes are ignored.
            // MemoryMarshal.Cast reads in native byte order, which is little-endian on the
            // platforms WPF runs on.
            while (dataSpan.Length >= 16) // 每组需要16字节
            {

                // 转换为short数组（小端格式）
                ReadOnlySpan<short> shortSpan = MemoryMarshal.Cast<byte, short>(dataSpan);

                // 解析4组坐标
                for (int i = 0; i < 4; i++)
                {
                    short x = shortSpan[i * 2];
                    short y = shortSpan[i * 2 + 1];
                    points.Add(new Point(x, y));
                }

                // 跳过已读数据
                dataSpan = dataSpan.Slice(16);
            }

            // Four points make one region, so the count printed is points.Count / 4.
            Console.WriteLine($"解析到 {points.Count / 4} 个码区坐标");
            return points;
        }

        /// <summary>
        /// Copies the bytes in one block into the back buffer while the bitmap is locked. Then the
        /// whole area is marked dirty so WPF redraws it, and the bitmap is unlocked in finally even
        /// if the copy throws.
        /// </summary>
        private unsafe BitmapSource CreateBitmapSource(Span<byte> imageData, int width, int height)
        {
            WriteableBitmap bitmap = new WriteableBitmap(
                width, height, 96, 96, PixelFormats.Gray8, null);

            bitmap.Lock();
            try
            {
                // ToArray makes a managed copy that the fixed statement can pin for the raw memory
                // copy.
                byte[] arr = MemoryMarshal.AsBytes(imageData).ToArray();

                fixed (byte* ptr = arr)
                {
                    Buffer.MemoryCopy(ptr, (void*)bitmap.BackBuffer, arr.Length, arr.Length);
                }
                bitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
            }
            finally
            {
                bitmap.Unlock();
            }
            return bitmap;
        }


        /// <summary>
        /// Built on the calling thread, including a thumbnail of at most 80x60 that keeps the
        /// aspect ratio. The insert is posted to the dispatcher. The newest entry goes to index 0,
        /// and when a 21st entry arrives the oldest one at the end is removed, so at most 20 are
        /// kept.
        /// </summary>
        void AddFrameToHistory(BitmapSource frame, BitmapSource sourceFrame, bool isFrameNG)
        {

            // 使用 Dispatcher 确保线程安全
            var historyItem = new FrameHistoryItem
            {
                SourceImage = sourceFrame,
                FullImage = frame,
                Timestamp = DateTime.Now,
                Thumbnail = GenerateThumbnail(frame, 80, 60),
                IsNG = isFrameNG
            };
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ImageHistory.Insert(0, historyItem);


                if (ImageHistory.Count > 20)
                {
                    ImageHistory.RemoveAt(ImageHistory.Count - 1);
                }
            }));


        }


        /// <summary>
        /// An unbounded queue filled on the UI thread and emptied by the single task in _saveTask,
        /// so files are written one at a time in arrival order.
        /// </summary>
        private readonly BlockingCollection<FrameSaveData> _saveQueue = new BlockingCollection<FrameSaveData>();
        private Task _saveTask;

        /// <summary>
        /// 实时保存: frames are written one by one on a background task, named by time and
        /// decode result.
        /// </summary>
        private void AddFrameToSaveQueue(BitmapSource bitmap, string directory, string decodeResult)
        {
            _saveQueue.Add(new FrameSaveData { Bitmap = bitmap, SaveDirectory = directory, Timestamp = DateTime.Now, DecodeResult = decodeResult });
            // Started on the first queued frame. The callers shown run on the UI thread, so only
            // one consumer is created. Its loop blocks waiting for more items instead of ending.
            _saveTask ??= Task.Run(() =>
            {
                foreach (var data in _saveQueue.GetConsumingEnumerable())
                {
                    try
                    {
                        // Characters that are not allowed in file names are removed, so "A/B:C"
                        // becomes "ABC". A null result is treated as empty.
                        string result = string.Concat((data.DecodeResult ?? "").Split(Path.GetInvalidFileNameChars()));
                        // The name is the timestamp in the yyyyMMdd_HHmmss_fff pattern, plus an
                        // underscore and the cleaned result when there is one. Two frames queued
                        // in the same millisecond with the same result get the same name.
                        string name = data.Timestamp.ToString("yyyyMMdd_HHmmss_fff") + (result == "" ? "" : "_" + result);
                        // The extension is .jpg only when ImageFormat is exactly "JPG". Any other
                        // value gives .bmp. A failed save is logged and the loop goes on to the
                        // next frame.
                        SaveBitmapToFile(data.Bitmap, Path.Combine(data.SaveDirectory, name + (ImageFormat == "JPG" ? ".jpg" : ".bmp")));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("保存图像失败: " + ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// A change also announces IsManualMode so bindings read it again, although IsManualMode is
        /// stored in its own field.
        /// </summary>
        public bool IsAutoLighting
        {
            get => _isAutoLighting;
            set
            {
                if (_isAutoLighting != value)
                {
                    _isAutoLighting = value;
                    OnPropertyChanged(nameof(IsAutoLighting));
                    OnPropertyChanged(nameof(IsManualMode));
                }
            }
        }

        public bool IsManualMode
        {
            get => _isManualMode;
            set
            {
                if (_isManualMode != value)
                {
                    _isManualMode = value;
                    OnPropertyChanged(nameof(IsManualMode));
                }
            }
        }

        // 图片选择命令
        public ICommand SelectImageCommand => new RelayCommand(item =>
        {
            // Shows the chosen history entry's full image and makes its stored source the save
            // source.
            var historyItem = item as FrameHistoryItem;

            SaveBitmapSource = historyItem.SourceImage;
            BitmapSource = historyItem.FullImage;


        });

        /// <summary>
        /// A null selection leaves the display unchanged. Otherwise a copy of the full image is
        /// shown, and the entry's source image becomes the save source.
        /// </summary>
        public FrameHistoryItem SelectedHistoryItem
        {
            get => _selectedHistoryItem;
            set
            {
                _selectedHistoryItem = value;
                OnPropertyChanged(nameof(SelectedHistoryItem));

                if (value != null)
                {
                    // 显示选中的大图
                    BitmapSource = value.FullImage.Clone();
                    SaveBitmapSource = value.SourceImage;
                }
            }
        }
        /// <summary>
        /// The scale is the smaller of the two ratios, so the thumbnail fits inside width x height.
        /// 640x480 scales by 0.125 to 80x60, and 1280x720 scales by 0.0625 to 80x45. Any exception
        /// returns a gray placeholder instead.
        /// </summary>
        private BitmapSource GenerateThumbnail(BitmapSource source, int width, int height)
        {
            try
            {
                // 创建一个 TransformedBitmap 实例来进行缩放
                var scale = Math.Min((double)width / source.PixelWidth,
                                    (double)height / source.PixelHeight);

                var thumbnail = new TransformedBitmap(
                    source,
                    new ScaleTransform(scale, scale));

                thumbnail.Freeze();
                return thumbnail;
            }
            catch
            {
                return CreateErrorThumbnail(width, height);
            }
        }

        /// <summary>
        /// A dark-gray rectangle of the requested size is rendered into a bitmap, and the bitmap is
        /// frozen so it can be used like the normal thumbnails.
        /// </summary>
        private BitmapSource CreateErrorThumbnail(int width, int height)
        {
            // 创建一个带灰色背景的占位图
            var drawingVisual = new DrawingVisual();
            using (var context = drawingVisual.RenderOpen())
            {
                context.DrawRectangle(Brushes.DarkGray, null,
                    new Rect(0, 0, width, height));
            }

            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(drawingVisual);
            bitmap.Freeze();

            return bitmap;
        }


        /// <summary>
        /// Writes the bytes exactly as given, with no encoding, to a fixed path named after
        /// frameNumber. File.WriteAllBytes replaces an existing file.
        /// </summary>
        private static void SaveImage(int frameNumber, byte[] imageData)
        {
            // 定义保存路径和文件名
            string filePath = $@"C:\Users\Administrator\Desktop\Frame_{frameNumber}.bmp";

            // 将图像数据写入文件
            File.WriteAllBytes(filePath, imageData);
            Console.WriteLine($"Image saved as {filePath}");
        }


        /// <summary>
        /// True only when no test is running, the communication type is "APP" and the device is
        /// open.
        /// </summary>
        bool CanGrabImage(object obj) => !IsTestBusy && CommunicateType == "APP" && IsOpened;


        /// <summary>
        /// The event's frame is cloned and the clone disposed after conversion, so only the copy is
        /// used. Dispatcher.Invoke blocks the capture thread until the UI has taken the frozen
        /// image as both the display and the save source.
        /// </summary>
        void VideoSource_NewFrame(Object sender, AForge.Video.NewFrameEventArgs eventArgs)
        {
            // 将帧转换为BitmapImage
            BitmapSource bitmapSource;
            using (var bitmap = (System.Drawing.Bitmap)eventArgs.Frame.Clone())
            {
                bitmapSource = ConvertToBitmapSource(bitmap);
            }

            // 更新UI（确保在UI线程）
            if (bitmapSource is not null)
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    this.BitmapSource = bitmapSource;
                    this.SaveBitmapSource = bitmapSource;
                });
        }

        /// <summary>
        /// GetHbitmap creates a GDI bitmap that has to be freed with DeleteObject. The finally
        /// block frees it even if the conversion throws. The result is frozen so it can be handed
        /// across threads.
        /// </summary>
        private BitmapSource ConvertToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                BitmapSource ret = Imaging.CreateBitmapSourceFromHBitmap(
                   hBitmap,
                   IntPtr.Zero,              // 第二个参数：颜色调色板句柄（通常设为 IntPtr.Zero）
                   Int32Rect.Empty           // 第三个参数：指定裁剪区域（空表示整个 Bitmap）
                   , BitmapSizeOptions.FromEmptyOptions()           // 第四个参数：BitmapSizeOptions，可以控制自动缩放与裁剪
               );
                ret.Freeze();
                return ret;
            }
            finally
            {
                if (hBitmap != IntPtr.Zero) DeleteObject(hBitmap);
            }
        }



        #endregion

    }
}
