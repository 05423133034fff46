/*
 * Code-behind for a WPF UserControl whose constructor only builds the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for PDF417SettingView.xaml
    /// </summary>
    public partial class PDF417SettingView : UserControl
    {
        public PDF417SettingView()
        {
            InitializeComponent();
        }
    }
}
