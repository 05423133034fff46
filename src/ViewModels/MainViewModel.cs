/*
 * Root view model of the main window. It creates the device test, command and firmware view
 * models, handing each one this instance so they can reach one another through it. It also loads
 * Config and builds commands for the about dialog, the setting dialog and the language switch.
 * Dialogs are shown on the MaterialDesign DialogHost named "MainDialogHost". As IWindowClosing, it
 * decides in CanWindowClose whether the window may close, and it saves Config on every path that
 * returns true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using DraraDor.Models;
using DraraDor.Utils;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Interfaces;
using DraraDor.Utils.Mvvm;
using DraraDor.Views;
using DraraDor.Views.Dialogs;
using DraraDor.Models.Setting;
using System;
using System.Threading.Tasks;
using MaterialDesignThemes.Wpf;

namespace DraraDor.ViewModels
{
    public class MainViewModel : ObservableObject, IWindowClosing
    {
        public DeviceTestViewModel DeviceTestViewModel { get; }
        public CmdInteractionViewModel CmdInteractionViewModel { get; }
        public FirmwareUpdateViewModel FirmwareUpdateViewModel { get; }
        public Config Config { get; }
        #region 字符串
        private string _currentLanguageText;

        /// <summary>
        /// Raises ObservableObject's PropertyChanged, the event bindings listen on.
        /// </summary>
        public string CurrentLanguageText
        {
            get => _currentLanguageText;
            set
            {
                // Unlike SetProperty, this raises no PropertyChanging and notifies even when the
                // value is unchanged.
                _currentLanguageText = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentLanguageText)));
            }

        }
        private string _commandInteractionText;
        public string CommandInteractionText
        {
            get => _commandInteractionText;
            set => SetProperty(ref _commandInteractionText, value);
        }
        private string _firmText;
        /// <summary>
        /// 更新固件
        /// </summary>
        public string FirmText
        {
            get => _firmText;
            set => SetProperty(ref _firmText, value);
        }
        private string _cFGtext;
        /// <summary>
        /// 配置命令
        /// </summary>
        public string CFGtext
        {
            get => _cFGtext;
            set => SetProperty(ref _cFGtext, value);
        }
        private string _aboutText;
        /// <summary>
        /// 设置/关于
        /// </summary>
        public string AboutText
        {
            get => _aboutText;
            set => SetProperty(ref _aboutText, value);
        }
        private string _confirmText;
        /// <summary>
        /// 确认
        /// </summary>
        public string ConfirmText
        {
            get => _confirmText;
            set => SetProperty(ref _confirmText, value);
        }
        private string _homePageText;
        /// <summary>
        /// 首页
        /// </summary>
        public string HomePageText
        {
            get => _homePageText;
            set => SetProperty(ref _homePageText, value);
        }

        private string _switchText;
        /// <summary>
        /// 切换
        /// </summary>
        public string SwitchText
        {
            get => _switchText;
            set => SetProperty(ref _switchText, value);
        }

        #endregion

        /// <summary>
        /// Built once from the executing assembly's version; AppVer starts from the same text but
        /// can be reassigned.
        /// </summary>
        public string Title { get; } = $"DraraDor - V{Assembly.GetExecutingAssembly().GetName().Version}";

        private string _appVer = $"V{Assembly.GetExecutingAssembly().GetName().Version}";

        /// <summary>
        /// The child view models are built before LoadConfig runs, so they already exist when it
        /// receives this instance.
        /// </summary>
        public MainViewModel()
        {

            DeviceTestViewModel = new DeviceTestViewModel(this);
            CmdInteractionViewModel = new CmdInteractionViewModel(this);
            FirmwareUpdateViewModel = new FirmwareUpdateViewModel(this);
            Config = ConfigHelper.LoadConfig(this);
            OpenAboutDlgCmd = new RelayCommand(OpenAboutDlg, CanOpenAboutDlg);
            OpenSettingCodeCmd = new RelayCommand(OpenSettingCode, CanOpenSettingCode);
            SwitchLanguageCommand = new RelayCommand(SwitchLanguage, CanSwitchLanguage);
        }

        public void SwitchLanguage(object obj)
        {
            // The prompt is worded in the language that will be active after the switch: English
            // while Chinese is current, and the reverse.
            var res=MessageBox.Show(ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "Language setting changed. " : "语言设置已更改。", ResourceHelper.GetString("确认", "Confirmation"), MessageBoxButton.YesNo);
            // Only Yes flips CurrentLanguage between Chinese and English; No leaves it unchanged.
            if (res == MessageBoxResult.Yes)
            {
                // 切换语言
                ResourceHelper.CurrentLanguage = (ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? AppLanguage.English : AppLanguage.Chinese);

                // 手动触发属性变更通知
                OnPropertyChanged(nameof(SwitchLanguage));
                // Re-queries every RelayCommand's CanExecute after the language flip.
                CommandManager.InvalidateRequerySuggested();
                return;
            }
        }

        /// <summary>
        /// Starts a new process from the resource assembly's file, then shuts the current
        /// application down.
        /// </summary>
        private void RestartApplication()
        {
            // 重新启动应用程序
            Process.Start(Application.ResourceAssembly.Location);
            Application.Current.Shutdown();
        }
        /// <summary>
        /// Requires a selected device, because it rebuilds that device's setting items before
        /// notifying and re-querying commands.
        /// </summary>
        private void OnLanguageChanged()
        {            
            DeviceTestViewModel.SelectedDevice.DeviceSetting.InitSettingItems();

            OnPropertyChanged(nameof(OnLanguageChanged));
            CommandManager.InvalidateRequerySuggested();
        }

        public bool CanSwitchLanguage(object obj)
        {
            
                // Switching language is never disabled.
                return true;
            
           
        }


        public string AppVer
        {
            get => _appVer;
            set => SetProperty(ref _appVer, value);
        }

        /// <summary>
        /// IsDlgShow notifies bindings, while IsDialogOpen below is a plain flag read only by the
        /// about dialog's command methods.
        /// </summary>
        private bool _isDlgShow;

        /// <summary>
        /// 弹窗是否显示
        /// </summary>
        public bool IsDlgShow
        {
            get { return _isDlgShow; }
            set { SetProperty(ref _isDlgShow, value); }
        }



        public RelayCommand SwitchLanguageCommand { get; set; }

        public RelayCommand OpenAboutDlgCmd { get; set; }
        public RelayCommand OpenSettingCodeCmd { get; set; }

        public bool IsDialogOpen { get; set; }

        /// <summary>
        /// Disabled while the selected device is busy or either dialog flag is set; with no device
        /// selected, only the flags count.
        /// </summary>
        private bool CanOpenAboutDlg(object obj)
        {
            if (DeviceTestViewModel.SelectedDevice != null && DeviceTestViewModel.SelectedDevice.IsTestBusy)
            {
                return false;
            }
            if (IsDlgShow) return false;
            return !IsDialogOpen;
        }
        private async void OpenAboutDlg(object obj)
        {
            // Guards against a second invocation before CanExecute is re-queried.
            if (IsDialogOpen) return;
            try
            {
                IsDialogOpen = true;
                // DialogHost.Show completes when the dialog closes, so the flag stays set for the
                // dialog's lifetime. The finally block clears it even if Show throws, then
                // re-queries so the button re-enables.
                await DialogHost.Show(new AboutDialog(), "MainDialogHost");
            }
            finally
            {
                IsDialogOpen = false;
                CommandManager.InvalidateRequerySuggested();
            }

        }

        private async void OpenSettingCode(object obj)
        {
            //初始化设置项
            if (DialogHost.IsDialogOpen("MainDialogHost"))
            {
                // Closes whatever dialog is open on the shared host so the setting dialog can be
                // shown there.
                DialogHost.Close("MainDialogHost");
            }
            // Builds the three preset items on a worker task. Name is fixed from CurrentLanguage
            // at this point, while ChineseText and EnglishText keep both forms. Each item offers a
            // single choice, "无" mapped to 0.
            var PageSettings = await Task.Run(() =>
            {
                return new List<SettingItemBase>
    {
        new ComboBoxSettingItem
        {
            Name = ResourceHelper.CurrentLanguage ==AppLanguage.Chinese? "全部配置" : "Full configuration",
            Command = "888888",
            KeyValuePairs = new Dictionary<string, byte>() {{ "无", 0 } },
            DefaultValue = 0,
            ChineseText = "全部配置",
            EnglishText = "Full configuration",
        },
        new ComboBoxSettingItem
        {
            Name = ResourceHelper.CurrentLanguage ==AppLanguage.Chinese? "增量配置" : "Incremental configuration",
            Command = "999999",
            KeyValuePairs = new Dictionary<string, byte>() {{ "无", 0 } },
            DefaultValue = 0,
            ChineseText = "增量配置",
            EnglishText = "Incremental configuration",
        },
        new ComboBoxSettingItem
        {
            Name = ResourceHelper.CurrentLanguage ==AppLanguage.Chinese? "自定义配置" : "Custom configuration",
            Command = "101010",
            KeyValuePairs = new Dictionary<string, byte>() {{ "无", 0 } },
            DefaultValue = 0,
            ChineseText = "自定义配置",
            EnglishText = "Custom configuration",
        },
    };
            });
            // Invoke with an async lambda returns that lambda's Task, which is awaited, so the
            // method finishes only after the dialog closes; the using block then disposes the
            // dialog.
            await Application.Current.Dispatcher.Invoke(async () =>
            {
                using (SettingDialog dialog = new SettingDialog())
                {
                    if (DeviceTestViewModel.SelectedDevice != null)
                    {
                        // With a device selected, the dialog edits its live DeviceSetting together
                        // with its configuration and CodePsSettings.
                        SettingDialogViewModel viewModel = new SettingDialogViewModel(PageSettings, DeviceTestViewModel.SelectedDevice.DeviceSetting, DeviceTestViewModel.SelectedDevice.DeviceSetting.Device.DeviceConfiguration, DeviceTestViewModel.SelectedDevice.DeviceSetting.Device.CodePsSettings);
                        dialog.DataContext = viewModel;
                        await DialogHost.Show(dialog, "MainDialogHost");
                    }
                    else
                    {
                        // Without a device, a fresh DeviceSetting is initialised.
                        // CanOpenSettingCode returns false in that case, so this branch runs only
                        // when Execute is called without that check.
                        DeviceSetting deviceSetting = new DeviceSetting();
                        deviceSetting.InitSettingItems();
                        SettingDialogViewModel viewModel = new SettingDialogViewModel(PageSettings, deviceSetting);
                        dialog.DataContext = viewModel;
                        await DialogHost.Show(dialog, "MainDialogHost");
                    }
                }
            });
        }

        /// <summary>
        /// Enabled only for a selected, open, non-busy device whose Firmware is not "S系列", and only
        /// while IsDlgShow is false.
        /// </summary>
        private bool CanOpenSettingCode(object obj)
        {
            if (DeviceTestViewModel.SelectedDevice != null)
            {
                if (DeviceTestViewModel.SelectedDevice != null && DeviceTestViewModel.SelectedDevice.IsTestBusy)
                {
                    return false;
                }

                if (IsDlgShow) return false;
                return DeviceTestViewModel.SelectedDevice.Firmware != "S系列"&&DeviceTestViewModel.SelectedDevice.IsOpened;
            }
            return false;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Returns false to keep the window open. The checks apply only when the main window is
        /// MainWindow and the selected device is open. A busy device blocks closing. Changed
        /// settings prompt the user: Yes saves Config and closes, and No keeps the window open.
        /// </summary>
        public bool CanWindowClose()
        {
            // 检查当前窗口是否是 MainWindow
            if (Application.Current.MainWindow is MainWindow mainWindow)
            {
                if (DeviceTestViewModel.SelectedDevice != null)
                {
                    if (DeviceTestViewModel.SelectedDevice.IsOpened && DeviceTestViewModel.SelectedDevice.IsOpened)
                    {
                        if (DeviceTestViewModel.SelectedDevice.IsTestBusy)
                            return false;
                        // 如果设置都没有更改，则不进行弹窗
                        if (DeviceHelper.IsDeviceSettingChanged(DeviceTestViewModel.SelectedDevice.DeviceSetting))
                        {
                            if (MessageBox.Show(mainWindow, ResourceHelper.GetMessage("WantContinue") + "\r\n\r\n" +
                                                           ResourceHelper.GetMessage("WantContinue1") + "\r\n" +
                                                           ResourceHelper.GetMessage("WantContinue2"),
                                ResourceHelper.ConfirmTitle, MessageBoxButton.YesNo,
                                  MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                ConfigHelper.SaveConfig(Config, this);
                                return true;
                            }

                            return false;
                        }


                    }
                }
            }

            // Reached when nothing blocked closing or prompted the user; Config is saved before
            // returning true.
            ConfigHelper.SaveConfig(Config, this);
            return true;
        }
    }
}
