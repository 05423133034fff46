/*
 * Code-behind with no logic of its own; the constructor only loads the control's XAML content.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CodablockASettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CodablockASettingView : UserControl
    {
        public CodablockASettingView()
        {
            InitializeComponent();
        }
    }
}
