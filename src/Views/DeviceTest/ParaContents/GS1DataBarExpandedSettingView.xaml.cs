/*
 * Code-behind with no logic of its own; the constructor only builds the control's content from its
 * XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1DataBarExpandedSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class GS1DataBarExpandedSettingView : UserControl
    {
        public GS1DataBarExpandedSettingView()
        {
            InitializeComponent();
        }
    }
}
