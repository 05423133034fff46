using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1128SettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GS1128SettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel has no code-behind logic.
        /// </summary>
        public GS1128SettingView()
        {
            InitializeComponent();
        }
    }
}
