/*
 * Code-behind without logic; its constructor just loads the control's XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CodablockFSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CodablockFSettingView : UserControl
    {
        public CodablockFSettingView()
        {
            InitializeComponent();
        }
    }
}
