/*
 * Code-behind holding no logic; its constructor only loads the control's XAML content.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code32SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class Code32SettingView : UserControl
    {
        public Code32SettingView()
        {
            InitializeComponent();
        }
    }
}
