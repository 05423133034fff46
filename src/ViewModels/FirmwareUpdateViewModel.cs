/*
 * Runs a firmware update on the device selected in MainViewModel.DeviceTestViewModel.
 * SelectFileCmd picks the image file. After confirmation, StartUpdateCmd switches the device to
 * boot mode if needed, stops its receiving, and runs CommHelper.UpdateFirmware on a worker task at
 * the baud rate chosen from Items. Progress and text reach the view through UpdateUI on the
 * dispatcher, and the numeric result becomes a message before the link is closed. Both commands
 * stay disabled while no device is selected or it is IsTestBusy, a flag this class sets for the
 * whole update.
 */
using DraraDor.Models;
using DraraDor.Models.Comm;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DraraDor.ViewModels
{
    public class FirmwareUpdateViewModel : ObservableObject
    {
        public MainViewModel MainViewModel { get; set; }

        private string _updateInfo = string.Empty;

        public FirmwareUpdateViewModel(MainViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            // Runs in the constructor so the commands and the rate list exist before the view
            // binds to them.
            Init();
        }

        private void Init()
        {
            // 初始化命令
            SelectFileCmd = new RelayCommand(SelectFile, CanSelectFile);
            StartUpdateCmd = new RelayCommand(StartUpdate, CanStartUpdate);
            // Name is the text shown; Value is the rate passed to UpdateFirmware.
            Items = new List<Item>
            {
                new Item
                {
                        Name = "2000000 bps",
                        Value = 2000000
                },
                new Item
                {
                    Name="9600 bps",
                    Value = 9600
                },
                new Item
                {
                    Name="19200 bps",
                    Value = 19200
                },
                new Item
                {
                    Name="38400 bps",
                    Value = 38400
                },
                new Item
                {
                    Name="57600 bps",
                    Value = 57600
                },
                new Item
                {
                    Name="115200 bps",
                    Value = 115200
                },
                new Item
                {
                    Name="512000 bps",
                    Value = 512000
                },
                new Item
                {
                    Name="921600 bps",
                    Value = 921600
                }
            };
            // Picks the 2000000 entry, the first in the list, so SelectedDownloadSpeed is set
            // before StartUpdate reads its Value.
            SelectedDownloadSpeed = Items.FirstOrDefault();
        }

        private Item _selectedDownloadSpeed;
        public Item SelectedDownloadSpeed
        {
            get { return _selectedDownloadSpeed; }
            set { SetProperty(ref _selectedDownloadSpeed, value); }
        }

        private List<Item> _items;
        public List<Item> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        public class Item
        {
            public string Name { get; set; }
            public int Value { get; set; }
        }

        private string _downloadSpeed;
        /// <summary>
        /// 下载速度
        /// </summary>
        public string DownloadSpeed
        {
            get { return _downloadSpeed; }
            set { SetProperty(ref _downloadSpeed, value); }
        }

        private string _firmwarePath;
        public string FirmwarePath
        {
            get { return _firmwarePath; }
            set { SetProperty(ref _firmwarePath, value); }
        }

        private int _progress;
        /// <summary>
        /// 进度
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }

        public string UpdateInfo
        {
            get { return _updateInfo; }
            set { SetProperty(ref _updateInfo, value); }
        }

        public RelayCommand SelectFileCmd { get; set; }

        private bool CanSelectFile(object obj)
        {
            return MainViewModel.DeviceTestViewModel.SelectedDevice != null && !MainViewModel.DeviceTestViewModel.SelectedDevice.IsTestBusy;
        }

        private void SelectFile(object obj)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            // ShowDialog returns a nullable bool, so cancelling or closing keeps the previous
            // path. A newly chosen file resets Progress and UpdateInfo from any earlier run.
            if (openFileDialog.ShowDialog() == true)
            {
                FirmwarePath = openFileDialog.FileName;
                Progress = 0;
                UpdateInfo = string.Empty;
            }
        }


        public RelayCommand StartUpdateCmd { get; set; }

        private bool CanStartUpdate(object obj)
        {
            // Also requires a chosen file, so StartUpdate can rely on FirmwarePath being
            // non-empty.
            return MainViewModel.DeviceTestViewModel.SelectedDevice != null && !MainViewModel.DeviceTestViewModel.SelectedDevice.IsTestBusy && !string.IsNullOrEmpty(FirmwarePath);
        }

        private async void StartUpdate(object obj)
        {
            var ret = MessageBox.Show(Application.Current.MainWindow, ResourceHelper.ConfirmFirmwareUpdate,
                ResourceHelper.OperationReminder,
                MessageBoxButton.OKCancel, MessageBoxImage.Question);

            // Any answer other than OK ends the command without touching the device.
            if (ret == MessageBoxResult.OK)
            {
                var device = MainViewModel.DeviceTestViewModel.SelectedDevice;
                // Devices reporting this firmware text are refused before IsTestBusy is set, so
                // there is nothing to undo.
                if (device.Firmware == ("S系列"))
                {
                    MessageBox.Show(Application.Current.MainWindow,
                        ResourceHelper.NoDeviceConnected, ResourceHelper.PromptInfo, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }
                // While this is true, CanSelectFile, CanStartUpdate and the MainViewModel checks
                // that read IsTestBusy all return false, until it is cleared at the end.
                device.IsTestBusy = true;
                Progress = 0;
                UpdateInfo = string.Empty;


                int updateResult = 0;
                var comm = device.Comm;
                // With the post-decrement test, the loop makes at most five writes (tryCount 5, 4,
                // 3, 2, 1 pass; 0 stops) and leaves at the first success.
                int tryCount = 5;
                device.DeviceStopRecv();
                // A device already in BOOT mode skips starting the link and sending the boot-mode
                // frame.
                if (device.CommunicateType != "BOOT")
                {
                    if (!comm.IsWorking)
                        comm.Start(out var err1);
                    var bootCommand = DeviceHelper.GetBootModeFrame(device, true);
                    while (tryCount-- > 0)
                    {
                        if (DeviceHelper.WriteSingleByteCommandNoStartByte(device, bootCommand, out var err2, 200)) break;
                    }
                }
                // Receiving is stopped before the transfer begins, and for serial links so are the
                // port-change subscription and port monitoring. StartRecData later turns receiving
                // back on.
                comm.StopRecData();
                if (comm is SerialPortComm serialPortComm)
                {
                    device.UnsubscribeFromPortChanged(serialPortComm);
                    serialPortComm.StopMonitoringSerialPorts();
                }
                // Task.Run keeps the transfer off the UI thread, so the progress callback goes
                // through UpdateUI, which marshals to the dispatcher.
                updateResult = await Task.Run(() => CommHelper.UpdateFirmware(comm, FirmwarePath, (progress, info) =>
                {
                    UpdateUI(progress, info);
                }, device.CommunicateType,device.CommType, SelectedDownloadSpeed.Value));

                string msg = string.Empty;

                // 0 is success and -1 to -6 map to specific failure texts. Any other code leaves
                // msg empty, so the result box shows no text.
                switch (updateResult)
                {
                    case 0:
                        msg = $"{ResourceHelper.FirmwareUpdateSuccess}\r\n";
                        break;
                    case -1:
                        msg = $"{ResourceHelper.FirmwareUpdateFailure}\r\n";
                        break;
                    case -2:
                        msg = $"{ResourceHelper.SwitchModeFailure}\r\n";
                        break;
                    case -3:
                        msg = $"{ResourceHelper.SwitchBackAppFailure}\r\n";
                        break;
                    case -4:
                        msg = $"{ResourceHelper.VersionMismatch}\r\n";
                        break;
                    case -5:
                        msg = $"{ResourceHelper.XmodemFailure}\r\n";
                        break;
                    case -6:
                        msg = $"{ResourceHelper.DeviceNoResponse}\r\n";
                        break;
                    default:
                        break;
                }

                UpdateInfo += msg;
                // Receiving is turned back on and the link closed in this order, before the busy
                // flag is cleared. The device restarts after the update, so it is left closed, as
                // CloseDevice leaves it.
                comm.StartRecData();
                comm.Stop();
                device.IsOpened = false;
                // Keeps the displayed name in step with IsOpened being false; for example, "COM3
                // Opened" becomes "COM3 Closed".
                device.CommName = device.CommName.Replace("开启", "关闭").Replace("Opened", "Closed");

                MessageBox.Show(Application.Current.MainWindow, msg, ResourceHelper.FirmwareUpdateResult, MessageBoxButton.OK, MessageBoxImage.Information);
                device.IsTestBusy = false;
                // Changing IsTestBusy raises no input event, so this forces every RelayCommand to
                // re-query CanExecute, which re-enables the buttons.
                CommandManager.InvalidateRequerySuggested();
            }


        }

        /// <summary>
        /// BeginInvoke queues the update on the UI thread without blocking the worker. A progress
        /// value is logged only when it is non-negative and differs from the current one, so
        /// reports of 10, 10, 11 add two lines. info is appended whenever it is non-null, even
        /// alongside a negative progress.
        /// </summary>
        private void UpdateUI(int progress, string info)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (progress >= 0 && Progress != progress)
                {
                    Progress = progress;
                    UpdateInfo += $"{ResourceHelper.UpdatingFirmware}{progress}%\r\n";
                }
                if (info != null)
                    UpdateInfo += info + "\r\n";
            }));
        }
    }
}
