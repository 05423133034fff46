using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// VisualKeyboardSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VisualKeyboardSettingView : UserControl
    {
        public VisualKeyboardSettingView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
