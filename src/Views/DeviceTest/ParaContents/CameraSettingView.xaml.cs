/*
 * Code-behind for the camera settings view; its key handler lets only digit keys reach a TextBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CameraSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CameraSettingView : UserControl
    {
        public CameraSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Top-row and keypad digits leave Handled false, and any other key is marked handled. For
        /// example, Key.D5 or Key.NumPad5 passes, while Key.A or Key.Back is blocked.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                e.Handled = false;
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
