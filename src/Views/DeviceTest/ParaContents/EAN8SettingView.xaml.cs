/*
 * Code-behind holding no logic; its constructor only loads the control's XAML content.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// EAN8SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class EAN8SettingView : UserControl
    {
        public EAN8SettingView()
        {
            InitializeComponent();
        }
    }
}
