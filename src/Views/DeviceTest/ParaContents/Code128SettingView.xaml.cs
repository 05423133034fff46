/*
 * Code-behind with no logic; the constructor just calls InitializeComponent to load the XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code128SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class Code128SettingView : UserControl
    {
        public Code128SettingView()
        {
            InitializeComponent();
        }
    }
}
