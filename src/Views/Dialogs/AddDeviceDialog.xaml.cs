using System.Windows.Controls;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// 手动添加设备：串口或网络连接参数，连接时以 true、取消时以 false 关闭对话框
    /// </summary>
    public partial class AddDeviceDialog : UserControl
    {
        public AddDeviceDialog()
        {
            InitializeComponent();
        }
    }
}
