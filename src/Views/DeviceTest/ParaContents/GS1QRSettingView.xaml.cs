/*
 * Code-behind for the GS1QRSettingView user control; construction does nothing beyond
 * InitializeComponent loading the XAML-defined content.
 */
using DraraDor.Models.Setting;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1QRSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class GS1QRSettingView : UserControl
    {
        public GS1QRSettingView()
        {
            InitializeComponent();
        }
    }
}
