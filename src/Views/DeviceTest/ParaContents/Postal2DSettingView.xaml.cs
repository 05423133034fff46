using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Postal2DSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Postal2DSettingView : UserControl
    {
        public Postal2DSettingView()
        {
            // Builds the markup tree; named fields are unset before this call.
            InitializeComponent();
        }
    }
}
