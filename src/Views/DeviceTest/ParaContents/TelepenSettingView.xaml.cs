using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// TelepenSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class TelepenSettingView : UserControl
    {
        public TelepenSettingView()
        {
            InitializeComponent();
        }
    }
}
