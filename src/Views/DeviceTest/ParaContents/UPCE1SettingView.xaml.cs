using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// UPCE1SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class UPCE1SettingView : UserControl
    {
        public UPCE1SettingView()
        {
            InitializeComponent();
        }
    }
}
