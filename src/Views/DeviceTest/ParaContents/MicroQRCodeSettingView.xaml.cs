/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to load the
 * XAML layout.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for MicroQRCodeSettingView.xaml
    /// </summary>
    public partial class MicroQRCodeSettingView : UserControl
    {
        public MicroQRCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
