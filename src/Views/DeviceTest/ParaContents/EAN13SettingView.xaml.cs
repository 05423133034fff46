/*
 * Code-behind with no logic; the constructor just calls InitializeComponent to load the XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// EAN13SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class EAN13SettingView : UserControl
    {
        public EAN13SettingView()
        {
            InitializeComponent();
        }
    }
}
