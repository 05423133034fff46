using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.ViewModels;
using DraraDor.Views.Dialogs;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// LightSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class LightSettingView : UserControl
    {
        public LightSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless DataContext is a Device. Otherwise the click waits here until the
        /// dialog shown on "MainDialogHost" is closed.
        /// </summary>
        private async void OpenDialogButton_Click(object sender, RoutedEventArgs e)
        {
            // Access the ViewModel to get the current model
            if (DataContext is Device deviceModel)
            {
                // Prepare your dialog content and view model
                var dialogContent = new List<SettingItemBase>();
                // The dialog lists the focus light, back light and auto-brightness items in this
                // order.
                dialogContent.Add(deviceModel.DeviceSetting.FocLight);
                dialogContent.Add(deviceModel.DeviceSetting.BackLight);
                dialogContent.Add(deviceModel.DeviceSetting.AutoBrightPloyCfg);

                Console.WriteLine(
                    "===============" + deviceModel.DeviceSetting.FocLight?.ToString()
                );

                // The whole DeviceSetting goes to the dialog along with the chosen items.
                var viewModel = new SettingDialogViewModel(
                    dialogContent,
                    deviceModel.DeviceSetting
                );
                var dialog = new SettingDialog { DataContext = viewModel };

                await DialogHost.Show(dialog, "MainDialogHost");
            }
        }

        /// <summary>
        /// Blocks input that is not all digits. If the text with the new input in place of the
        /// selection (or at the caret) would exceed 255, the text is set to "255". For example,
        /// typing "6" after "25" gives 256, so the key is dropped and the box shows "255".
        /// </summary>
        private void NumberValidationTextBox(
            object sender,
            System.Windows.Input.TextCompositionEventArgs e
        )
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                "^[0-9]+$"
            );
            e.Handled = !regex.IsMatch(e.Text);
            if (sender is System.Windows.Controls.TextBox textBox)
            {
                if (
                    int.TryParse(textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text), out int value)
                    && value > 255
                )
                {
                    e.Handled = true;
                    textBox.Text = "255";
                    textBox.CaretIndex = textBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// Clamps the text to 1–255 when focus leaves. Empty or non-numeric text becomes "1", "0"
        /// becomes "1", and "300" becomes "255".
        /// </summary>
        private void TextBox_LostFocus(
            object sender,
            System.Windows.Input.KeyboardFocusChangedEventArgs e
        )
        {
            if (sender is System.Windows.Controls.TextBox textBox)
            {
                if (!int.TryParse(textBox.Text, out int value) || value < 1)
                {
                    textBox.Text = "1"; // 设置为最小允许值
                    return;
                }
                else if (value > 255)
                {
                    textBox.Text = "255"; // 设置为最大允许值
                }
            }
        }

        /// <summary>
        /// Blocks any input that int.TryParse cannot read as a whole number, such as a letter.
        /// </summary>
        private void TextBox_PreviewTextInput(
            object sender,
            System.Windows.Input.TextCompositionEventArgs e
        )
        {
            // 尝试将输入文本转换为整数
            e.Handled = !int.TryParse(e.Text, out int _);
        }
    }
}
