using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// TwoDimensionalCodeSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class TwoDimensionalCodeSettingView : UserControl
    {
        public TwoDimensionalCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
