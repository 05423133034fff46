/*
 * Code-behind only: the constructor calls InitializeComponent and does nothing more.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// EANUPCSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class EANUPCSettingView : UserControl
    {
        public EANUPCSettingView()
        {
            InitializeComponent();
        }
    }
}
