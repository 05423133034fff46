using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// UPCASettingView.xaml 的交互逻辑
    /// </summary>
    public partial class UPCASettingView : UserControl
    {
        public UPCASettingView()
        {
            InitializeComponent();
        }
    }
}
