/*
 * Code-behind with no behavior of its own; the constructor only loads the control's XAML content
 * via InitializeComponent.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1DataBarOmnidirectionalSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class GS1DataBarOmnidirectionalSettingView : UserControl
    {
        public GS1DataBarOmnidirectionalSettingView()
        {
            InitializeComponent();
        }
    }
}
