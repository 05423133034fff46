using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// JapanPostalSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class JapanPostalSettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel adds no handlers.
        /// </summary>
        public JapanPostalSettingView()
        {
            InitializeComponent();
        }
    }
}
