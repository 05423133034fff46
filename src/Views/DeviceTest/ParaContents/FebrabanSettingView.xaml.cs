using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// FebrabanSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FebrabanSettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel adds no handlers.
        /// </summary>
        public FebrabanSettingView()
        {
            InitializeComponent();
        }
    }
}
