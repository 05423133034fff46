/*
 * Code-behind with no logic of its own beyond loading its XAML content.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code93SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class Code93SettingView : UserControl
    {
        public Code93SettingView()
        {
            InitializeComponent();
        }
    }
}
