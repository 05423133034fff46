using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// OtherSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class OtherSettingView : UserControl
    {
        public OtherSettingView()
        {
            InitializeComponent();
        }
    }
}
