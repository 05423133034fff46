using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// KixCodeSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class KixCodeSettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel adds no handlers.
        /// </summary>
        public KixCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
