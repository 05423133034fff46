/*
 * Code-behind without logic; its constructor just loads the control's XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1DataBarLimitedSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class GS1DataBarLimitedSettingView : UserControl
    {
        public GS1DataBarLimitedSettingView()
        {
            InitializeComponent();
        }
    }
}
