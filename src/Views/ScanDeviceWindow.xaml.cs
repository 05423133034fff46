using System.Windows;

namespace DraraDor.Views
{
    /// <summary>
    /// 扫描设备窗口：选择串口和本机地址，设置扫描参数，开始或停止扫描，列出找到的设备
    /// </summary>
    public partial class ScanDeviceWindow : Window
    {
        public ScanDeviceWindow()
        {
            InitializeComponent();
        }
    }
}
