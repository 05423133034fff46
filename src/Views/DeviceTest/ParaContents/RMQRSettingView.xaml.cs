using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for RMQRSettingView.xaml
    /// </summary>
    public partial class RMQRSettingView : UserControl
    {
        public RMQRSettingView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
