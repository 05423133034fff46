/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to load the
 * XAML layout.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for MicroPDF417SettingView.xaml
    /// </summary>
    public partial class MicroPDF417SettingView : UserControl
    {
        public MicroPDF417SettingView()
        {
            InitializeComponent();
        }
    }
}
