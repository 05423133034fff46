using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// AztecCodeSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AztecCodeSettingView : UserControl
    {
        public AztecCodeSettingView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
