/*
 * Code-behind only: the constructor calls InitializeComponent and does nothing more.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code39SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class Code39SettingView : UserControl
    {
        public Code39SettingView()
        {
            InitializeComponent();
        }
    }
}
