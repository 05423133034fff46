/*
 * Code-behind for a WPF UserControl whose constructor only builds the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for DotcodeSettingView.xaml
    /// </summary>
    public partial class DotcodeSettingView : UserControl
    {
        public DotcodeSettingView()
        {
            InitializeComponent();
        }
    }
}
