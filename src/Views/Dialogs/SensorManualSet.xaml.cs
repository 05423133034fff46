using System.Windows;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// SensorManualSet.xaml 的交互逻辑
    /// </summary>
    public partial class SensorManualSet : Window
    {
        public SensorManualSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close still raises Closing, so a handler there can cancel it.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
