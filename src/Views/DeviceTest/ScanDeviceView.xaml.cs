/*
 * Opens a scan device when its list entry is double-clicked, and keeps the test message box
 * scrolled to its newest text.
 */
using DraraDor.Models;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest
{
    /// <summary>
    /// ScanDeviceView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ScanDeviceView : UserControl
    {
        public ScanDeviceView()
        {
            InitializeComponent();
        }

        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBoxItem item)
            {
                // Only items bound to a Device react; items with any other data context are
                // ignored.
                if (item.DataContext is Device data)
                {
                    // 이미 열려 있는 경우 동작하지 않도록 유지합니다.
                    if (data.IsOpened)
                    {
                        return;
                    }

                    data.OpenDeviceCmd.Execute(null);
                }
            }
        }

        private void TestMsgTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change, so newly appended messages stay in view.
            TestMsgTextBox.ScrollToEnd();
        }
    }
}
