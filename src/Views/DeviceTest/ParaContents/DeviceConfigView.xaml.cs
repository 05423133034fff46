/*
 * Code-behind only: its constructor loads the control's XAML content and nothing else.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// DeviceConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceConfigView : UserControl
    {
        public DeviceConfigView()
        {
            InitializeComponent();
        }
    }
}
