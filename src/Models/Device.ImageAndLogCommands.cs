/*
 * Provides the UI commands of a device view model for pausing the live image stream, saving the
 * current frame, copying or clearing the test log and the decode info, and pushing bar-code enable
 * or disable choices into the main window before writing settings. Each command property has a
 * matching Can predicate and an action method, and the predicates read shared state such as
 * IsPlayingImage, IsTestBusy and BitmapSource. PausePlay clears the busy flags before stopping the
 * camera. The decode-info copy goes through a retrying Win32 clipboard path instead of the WPF
 * Clipboard class. Small data holders for saved frames and OEM info sit alongside.
 */
using AForge.Video.DirectShow;
using DraraDor.Models.Comm;
using DraraDor.Utils;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using DraraDor.ViewModels;
using DraraDor.Views;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DraraDor.Models
{
    public partial class Device: ObservableObject
    {
        /// <summary>
        /// One shared generator for GenerateRandomString, so calls in quick succession draw from
        /// one sequence instead of creating a new Random each time.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// The delegate takes only the sender and no argument carrying the new type.
        /// </summary>
        public delegate void CommTypeChangedDelegate(object sender);
        
        /// <summary>
        /// Builds the string by picking each of length characters independently from the 36
        /// upper-case letters and digits. Length 3 can give "Q0Z", length 0 gives an empty string,
        /// and a negative length throws when the array is created.
        /// </summary>
        public static string GenerateRandomString(int length)
        {
    
            char[] stringChars = new char[length];
            for (int i = 0; i < length; i++)
            {
                stringChars[i] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"[random.Next("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Length)];
            }
            return new string(stringChars);
        }

        public RelayCommand PausePlayCmd
        {
            get; set;
        }

        private bool CanPausePlay(object obj)
        {
            // Pause is enabled only while frames are streaming. PausePlay clears IsPlayingImage at
            // once, which disables this command before the camera has actually stopped.
            return IsPlayingImage;
        }

        private async void PausePlay(object obj)
        {
            AddNewMsgLine(ResourceHelper.PauseGrabimage);
            // With no source or a stopped one, the message is logged and nothing else happens.
            if (videoSource != null && videoSource.IsRunning)
            {
                // The flags are cleared before the stop, so other commands' predicates see the
                // device as idle while the wait runs.
                IsPlayingImage = false;
                IsTestBusy = false;
                // WaitForStop blocks until the capture thread ends, so both calls run on a worker
                // thread to keep the UI responsive.
                await Task.Run(() =>
                {
                    videoSource.SignalToStop();
                    videoSource.WaitForStop();
                });
                // The field is cleared on the UI thread only after the wait, so code that checks
                // videoSource for null sees it set until capture has ended.
                await Application.Current.Dispatcher.BeginInvoke(new Action(() => { videoSource = null; }));
            }
        }

        public RelayCommand SaveImageCmd
        {
            get; set;
        }

        private bool CanSaveImage(object obj)
        {
            // Enabled while BitmapSource differs from EmptyImage under object.Equals. The image
            // actually written is SaveBitmapSource, not BitmapSource.
            return !Equals(BitmapSource, EmptyImage);
        }

        private void SaveImage(object obj)
        {
            // FilterIndex is one-based, so JPG preselects the second filter entry and any other
            // ImageFormat preselects the BMP entry.
            SaveFileDialog saveDlg =
                new SaveFileDialog
                {
                    Filter = "BMP 图像|*.bmp|JPG 图像|*.jpg",
                    DefaultExt = ImageFormat == "JPG" ? ".jpg" : ".bmp",
                    FilterIndex = ImageFormat == "JPG" ? 2 : 1,

                };
            if (saveDlg.ShowDialog() ?? false)
            {
                var ext = System.IO.Path.GetExtension(saveDlg.FileName).ToLower();
                // The format follows the extension the user ended with, not ImageFormat.
                // "shot.JPG" lowercases to .jpg and saves as JPG, while any other extension, such
                // as .png, saves as BMP.
                var type = ext == ".jpg" ? "JPG" : "BMP";
                ImageHelper.SaveBitmapSourceToFile(SaveBitmapSource, saveDlg.FileName, type);
                
                MessageBox.Show(Application.Current.MainWindow, ResourceHelper.SaveSuccess, ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public RelayCommand CopyTestMessageCmd
        {
            get; set;
        }

        private bool CanCopyTestMessage(object obj)
        {
            return true;
        }

        private void CopyTestMessage(object obj)
        {
            Clipboard.SetText(TestMessage);
        }

        public RelayCommand ClearTestMessageCmd
        {
            get; set;
        }

        private bool CanClearTestMessage(object obj)
        {
            return true;
        }

        private void ClearTestMessage(object obj)
        {
            TestMessage = string.Empty;
        }

        public RelayCommand CopyDecodeInfoCmd
        {
            get; set;
        }

        private bool CanCopyDecodeInfo(object obj)
        {
            return true;
        }

        /// <summary>
        /// Writes the text as Unicode through the Win32 clipboard calls, trying up to three times.
        /// It returns true once SetClipboardData accepts the handle. Any exception is swallowed,
        /// and the success value reached so far is returned.
        /// </summary>
        private bool ForceSetClipboardText(string text)
        {
            bool success = false;

            try
            {
                // 尝试多次获取剪贴板访问权限
                for (int i = 0; i < 3; i++)
                {
                    // Each attempt opens the clipboard with the main window as owner: opened with
                    // no owner, EmptyClipboard leaves it ownerless and SetClipboardData then fails.
                    // A failed open falls through to the 100 ms sleep, so three failed attempts add
                    // about 300 ms of waiting.
                    if (OpenClipboard(new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle))
                    {
                        try
                        {
                            EmptyClipboard(); // 清空剪贴板

                            // 准备数据并设置到剪贴板
                            IntPtr hGlobal = Marshal.StringToHGlobalUni(text);
                            // On success the clipboard takes ownership of hGlobal, so the memory
                            // is freed here only when SetClipboardData returns zero.
                            if (SetClipboardData(13, hGlobal) != IntPtr.Zero) // 13 = CF_UNICODETEXT
                            {
                                success = true;
                                // Breaking out still runs the finally block, so the clipboard is
                                // closed before the method returns.
                                break;
                            }
                            else
                            {
                                Marshal.FreeHGlobal(hGlobal);
                            }
                        }
                        finally
                        {
                            CloseClipboard();
                        }
                    }
                    // 短暂延迟后重试
                    Thread.Sleep(100);
                }
            }
            catch
            {
            }
            return success;
        }

        private void CopyDecodeInfo(object obj)
        {
            // Reads the text straight from the decode view's text box, so the copy matches exactly
            // what is displayed.
            var text = DecodeInfo.InfoTextBox.Text;
            bool success = ForceSetClipboardText(text);
            // Calls ForceSetClipboardText again, at most three times, until the clipboard accepts
            // the text, so a clipboard held by another process does not freeze the window. Each
            // call itself makes up to three attempts.
            for (int i = 0; !success && i < 3; i++)
            {
                success = ForceSetClipboardText(text);
            }
        }

        public RelayCommand ClearDecodeInfoCmd
        {
            get; set;
        }

        private bool CanClearDecodeInfo(object obj)
        {
            return true;
        }

        private void ClearDecodeInfo(object obj)
        {
            DecodeInfo.ClearData();
        }

        /// <summary>
        /// Takes over the communication type, channel and identity fields from other and returns
        /// this, so the call can be chained or used in an assignment. Every other property of this
        /// device keeps its value.
        /// </summary>
        public Device CopyFromOther(Device other)
        {
            CommType = other.CommType;
            CommunicateType = other.CommunicateType;
            Comm = other.Comm;
            SerialNumber = other.SerialNumber;
            Firmware = other.Firmware;
            CompiledTime = other.CompiledTime;
            DecryptedTime = other.DecryptedTime;
            return this;
        }

        /// <summary>
        /// A plain holder that groups one frame with its target directory, timestamp and decode
        /// result.
        /// </summary>
        public class FrameSaveData
        {
            public BitmapSource Bitmap { get; set; }
            public string SaveDirectory { get; set; }
            public DateTime Timestamp { get; set; }
            public string DecodeResult { get; set; }

        }

        #region 写入一个设置的指令
        public RelayCommand WriteBarCodeSettingCmd
        {
            get; set;
        }

        private bool CanWriteBarCodeSetting(object obj)
        {
            // Disabled while a test is running, so the check boxes and WriteSetting are not
            // changed in the middle of a test.
            return !IsTestBusy;
        }

        private void WriteBarCodeSetting(object obj)
        {
            // The command parameter is the command text. A null or non-string parameter does
            // nothing.
            var data = obj as string;
            if (data != null)
            {
                var mainWindow = Application.Current.MainWindow as MainWindow;
                if (mainWindow != null)
                {
                    // The "all barcodes" cases set both the one- and two-dimensional master check
                    // boxes, and the other cases set only one. Text that matches no case changes
                    // no box but still reaches WriteSetting.
                    switch (data)
                    {
                        case "开启识读所有条码":
                            var oneDimensionalAllOnCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "OneDimensionalCodeCheckBox");
                            // Passing through null first makes the value really change even when
                            // the box already shows true, so its checked-change handling runs
                            // every time.
                            oneDimensionalAllOnCheckBox.IsChecked = null;
                            oneDimensionalAllOnCheckBox.IsChecked = true;
                            var twoDimensionalAllOnCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "TwoDimensionalCodeCheckBox");
                            twoDimensionalAllOnCheckBox.IsChecked = null;
                            twoDimensionalAllOnCheckBox.IsChecked = true;
                            break;
                        case "关闭识读所有条码":
                            var oneDimensionalAllOffCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "OneDimensionalCodeCheckBox");
                            oneDimensionalAllOffCheckBox.IsChecked = null;
                            oneDimensionalAllOffCheckBox.IsChecked = false;
                            var twoDimensionalAllOffCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "TwoDimensionalCodeCheckBox");
                            twoDimensionalAllOffCheckBox.IsChecked = null;
                            twoDimensionalAllOffCheckBox.IsChecked = false;
                            break;
                        case "开启识读所有一维码":
                            var oneDimensionalOnCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "OneDimensionalCodeCheckBox");
                            oneDimensionalOnCheckBox.IsChecked = null;
                            oneDimensionalOnCheckBox.IsChecked = true;
                            break;
                        case "关闭识读所有一维码":
                            var oneDimensionalOffCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "OneDimensionalCodeCheckBox");
                            oneDimensionalOffCheckBox.IsChecked = null;
                            oneDimensionalOffCheckBox.IsChecked = false;
                            break;
                        case "开启识读所有二维码":
                            var twoDimensionalOnCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "TwoDimensionalCodeCheckBox");
                            twoDimensionalOnCheckBox.IsChecked = null;
                            twoDimensionalOnCheckBox.IsChecked = true;
                            break;
                        case "关闭识读所有二维码":
                            var twoDimensionalOffCheckBox = TreeHelper.FindChild<CheckBox>(mainWindow, "TwoDimensionalCodeCheckBox");
                            twoDimensionalOffCheckBox.IsChecked = null;
                            twoDimensionalOffCheckBox.IsChecked = false;
                            break;
                    }
                    // Called only after the switch, once the targeted boxes hold their new states.
                    WriteSetting(false);
                }
            }
        }
        #endregion

        /// <summary>
        /// A plain holder of five strings with no validation or defaults, so any property that is
        /// not set stays null.
        /// </summary>
        public class OemInfo
        {
            public string DevType
            {
                get;set;
            }

            public string HWVer
            {
                get; set;
            }

            public string FWVer
            {
                get; set;
            }

            public string SerialNo
            {
                get; set;
            }

            public string FactoryDesc
            {
                get; set;
            }
        }
    }
}
