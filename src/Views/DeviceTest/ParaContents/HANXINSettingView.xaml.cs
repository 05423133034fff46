/*
 * Code-behind for a WPF UserControl whose constructor only builds the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for HANXINSettingView.xaml
    /// </summary>
    public partial class HANXINSettingView : UserControl
    {
        public HANXINSettingView()
        {
            InitializeComponent();
        }
    }
}
