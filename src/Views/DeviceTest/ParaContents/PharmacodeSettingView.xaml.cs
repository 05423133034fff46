/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to load the
 * XAML layout.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for PharmacodeSettingView.xaml
    /// </summary>
    public partial class PharmacodeSettingView : UserControl
    {
        public PharmacodeSettingView()
        {
            InitializeComponent();
        }
    }
}
