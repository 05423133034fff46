using DraraDor.Models.Comm;
using DraraDor.Models.Setting;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using DraraDor.ViewModels;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject
    {
        #region SendStrategy
        private async Task SendStrategyAsync(Object obj)
        {
            string btnItem = obj as string;
            if (btnItem == null || !(Application.Current.MainWindow is MainWindow window))
            {
                return;
            }

            // During a test, no command is sent; only IsMun is set to 1 for Manual or 2 for Auto,
            // and any other argument does nothing.
            if (IsTestBusy)
            {
                if (btnItem == "Manual")
                {
                    IsMun = 1;
                }
                else if (btnItem == "Auto")
                {
                    IsMun = 2;
                }
                return;
            }

            if (!IsOpened || Comm == null)
            {
                return;
            }

            IsTestBusy = true;
            WaitDialog waitDialog = new WaitDialog();
            MaterialDesignThemes.Wpf.DialogHostEx.ShowDialog(window.DialogHost, waitDialog);
            // Detaches the normal receive handler while the mode command and its reply are
            // exchanged. The handler is reattached further down on every path after this point, so
            // any early return added between here and there would leave it detached.
            Comm.ReceivedData -= Comm_ReceivedData;
            string result = null;

            string command = "";
            if (btnItem == "Manual")
            {
                command = "02-01-01-04-00-00-94-00-00-90-03";
                // Manual mode reads the sensor state first. This runs on a worker thread so the
                // wait dialog stays responsive.
                await Task.Run(() => DeviceHelper.GetSensor(this, false, 2000));
                // Makes WPF re-evaluate CanExecute on its commands, since IsTestBusy and device
                // state have just changed.
                CommandManager.InvalidateRequerySuggested();
            }
            else if (btnItem == "Auto")
            {
                command = "02-01-01-04-00-00-94-00-01-91-03";
            }

            int waitTime = 2000;
            bool written = await Task.Run(() => DeviceHelper.WriteSingleSettingValue1(this, command, out result, waitTime));
            // A failed write is reported but does not stop execution, so automatic mode still
            // sends the brightness frame and the dialog is still closed.
            if (!written)
            {
                AddNewMsgLine("切换失败");
                MessageBox.Show(window, "超时或失败!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            if (btnItem == "Auto")
            {
                // Fixed header for the automatic-mode brightness-policy frame; the configured
                // policy byte is appended after it, followed by checksum and 0x03.
                var frame = new List<byte>(new byte[] { 0x02, 0x00, 0x01, 0x05, 0x00, 0x04, 0x28, 0x00, 0x00 });
                frame.Add(DeviceSetting.AutoBrightPloyCfg.Value);
                // The checksum XORs every byte from index 1 to the end, which leaves out the
                // leading 0x02. For example, with policy byte 0x01 it is
                // 0x00^0x01^0x05^0x00^0x04^0x28^0x00^0x00^0x01 = 0x29.
                byte checksum = frame[1];
                for (int index = 2; index < frame.Count; index++)
                {
                    checksum ^= frame[index];
                }
                frame.Add(checksum);
                frame.Add(0x03);
                await Task.Run(() => DeviceHelper.SetCmd(this, frame.ToArray(), 200));
            }

            Comm.ReceivedData += Comm_ReceivedData;
            // result stays null unless the write produced a reply, in which case that reply is
            // shown in the decode info.
            if (result != null)
            {
                DecodeInfo.UpdateInfoText(result);
            }

            // Closes the wait dialog only if it is still open, because it may already have been
            // closed elsewhere.
            if (window.DialogHost.IsOpen)
            {
                window.DialogHost.CurrentSession?.Close(false);
            }
            // Cleared last, so CanSendStrategy keeps the command disabled until the whole sequence
            // has finished.
            IsTestBusy = false;
        }
        /// <summary>
        /// Same flow as SendStrategyAsync. As async void, any exception it throws goes to the
        /// dispatcher and not to the caller.
        /// </summary>
        private async void SendStrategy(Object obj)
        {
            if (obj is string && Application.Current.MainWindow is MainWindow window)
            {
                if (IsTestBusy)
                {
                    if (obj as string == "Manual")
                    {
                        IsMun= 1;
                    }
                    else if (obj as string == "Auto")
                    {
                        IsMun=2;
                    }
                }
                else
                {

                     if (IsOpened && Comm != null)
                {
                    IsTestBusy = true;
                    WaitDialog content = new WaitDialog();
                    MaterialDesignThemes.Wpf.DialogHostEx.ShowDialog(window.DialogHost, content);
                    Comm.ReceivedData -= Comm_ReceivedData;
                    string ouput = null;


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
                        if (await Task.Run(() => DeviceHelper.WriteSingleSettingValue1(this, cmd, out ouput, timeOut)) == false)
                        {
                            AddNewMsgLine("切换失败");
                            MessageBox.Show(window, $"超时或失败!!!", ResourceHelper.PromptInfo, MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        

                        if (obj as string == "Auto")
                        {                            
                            var list = new List<byte>(new byte[] { 0x02, 0x00, 0x01, 0x05, 0x00, 0x04, 0x28, 0x00, 0x00 });
                            list.Add(DeviceSetting.AutoBrightPloyCfg.Value);
                            byte cs = list[1];
                            for (int i = 2; i < list.ToArray().Length; i++)
                            {
                                cs ^= list.ToArray()[i];
                            }
                            list.Add(cs); list.Add(0x03);
                            await Task.Run(() => DeviceHelper.SetCmd(this, list.ToArray(), 200));
                        }
                        Comm.ReceivedData += Comm_ReceivedData;
                    if (ouput != null)
                    {
                        DecodeInfo.UpdateInfoText(ouput);
                    }
                    
                    if (window.DialogHost.IsOpen)
                    {
                        window.DialogHost.CurrentSession?.Close(false);
                    }
                    IsTestBusy = false;                                 
                }
                            
                            


                        }
                    }
        }
        /// <summary>
        /// Enabled only while the device is open and no test is running.
        /// </summary>
        private bool CanSendStrategy(Object obj)
        {
            if (!(IsOpened == false || IsTestBusy == true))
            { 
                return true;
            }
            return false;        
        }        
        #endregion 


    }
}
