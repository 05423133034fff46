using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// QRCodeSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodeSettingView : UserControl
    {
        public QRCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
