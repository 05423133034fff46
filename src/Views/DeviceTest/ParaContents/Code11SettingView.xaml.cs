/*
 * Code-behind only: the constructor loads the control's XAML content and nothing else.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Code11SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class Code11SettingView : UserControl
    {
        public Code11SettingView()
        {
            InitializeComponent();
        }
    }
}
