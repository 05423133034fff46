/*
 * Code-behind for the scan settings view. A button click gathers seven scan-related setting items
 * from the bound Device's DeviceSetting and shows them in a modal SettingDialog. The handler acts
 * only when the view's DataContext is a Device, and otherwise does nothing. The dialog's view
 * model is built from the item list together with the whole DeviceSetting, and the dialog is shown
 * in the DialogHost identified as MainDialogHost.
 */
using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.ViewModels;
using DraraDor.Views.Dialogs;
using MaterialDesignThemes.Wpf;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// ScanSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanSettingView : UserControl
    {
        public ScanSettingView()
        {
            InitializeComponent();
        }

        private async void OpenDialogButton_Click(object sender, RoutedEventArgs e)
        {
            // Access the ViewModel to get the current model
            if (DataContext is Device deviceModel)
            {
                // Prepare your dialog content and view model
                var dialogContent = new List<SettingItemBase>()
                {
                    deviceModel.DeviceSetting.ModeSet,
                    deviceModel.DeviceSetting.TimeOutSet,
                    deviceModel.DeviceSetting.TimeOutSetData1,
                    deviceModel.DeviceSetting.ContinuousInterval,
                    deviceModel.DeviceSetting.Sensitive,
                    deviceModel.DeviceSetting.InfoOutputSet,
                    deviceModel.DeviceSetting.CodeSwitch,
                };

                // The list gives the items to display, and DeviceSetting is passed as the object
                // those items belong to.
                var viewModel = new SettingDialogViewModel(
                    dialogContent,
                    deviceModel.DeviceSetting
                );
                var dialog = new SettingDialog { DataContext = viewModel };

                // The identifier must match the Identifier of a loaded DialogHost for the dialog
                // to appear. The await suspends this handler until the dialog closes.
                await DialogHost.Show(dialog, "MainDialogHost");
            }
        }
    }
}
