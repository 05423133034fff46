using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// OneDimensionalCodeSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class OneDimensionalCodeSettingView : UserControl
    {
        public OneDimensionalCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
