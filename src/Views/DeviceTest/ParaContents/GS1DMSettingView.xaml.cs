/*
 * Code-behind for the GS1DMSettingView user control; its constructor only calls
 * InitializeComponent to load the XAML layout.
 */
using DraraDor.Models.Setting;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// GS1DMSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class GS1DMSettingView : UserControl
    {
        public GS1DMSettingView()
        {
            InitializeComponent();
        }
    }
}
