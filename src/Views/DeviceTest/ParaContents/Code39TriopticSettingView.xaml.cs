using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code39TriopticSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Code39TriopticSettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel has no code-behind logic.
        /// </summary>
        public Code39TriopticSettingView()
        {
            InitializeComponent();
        }
    }
}
