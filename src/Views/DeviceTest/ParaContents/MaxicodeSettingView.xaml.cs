/*
 * Code-behind for a WPF UserControl whose constructor only builds the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for MaxicodeSettingView.xaml
    /// </summary>
    public partial class MaxicodeSettingView : UserControl
    {
        public MaxicodeSettingView()
        {
            InitializeComponent();
        }
    }
}
