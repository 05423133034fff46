using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// AustraliaPostSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AustraliaPostSettingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel has no code-behind logic.
        /// </summary>
        public AustraliaPostSettingView()
        {
            InitializeComponent();
        }
    }
}
