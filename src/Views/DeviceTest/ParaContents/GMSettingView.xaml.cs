using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for GMSettingView.xaml
    /// </summary>
    public partial class GMSettingView : UserControl
    {
        public GMSettingView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
