/*
 * Code-behind with no logic beyond loading the control's XAML content in the constructor.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// MSISettingView.xaml 的交互逻辑
    /// </summary>
    public partial class MSISettingView : UserControl
    {
        public MSISettingView()
        {
            InitializeComponent();
        }
    }
}
