using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// SpecialFunctionSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpecialFunctionSettingView : UserControl
    {
        public SpecialFunctionSettingView()
        {
            // Builds the markup tree; named fields are unset before this call.
            InitializeComponent();
        }
    }
}
