using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// UPCE0SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class UPCE0SettingView : UserControl
    {
        public UPCE0SettingView()
        {
            InitializeComponent();
        }
    }
}
