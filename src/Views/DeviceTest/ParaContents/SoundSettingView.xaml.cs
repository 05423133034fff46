/*
 * Code-behind for the sound settings view; the constructor only builds it from its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// SoundSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class SoundSettingView : UserControl
    {
        public SoundSettingView()
        {
            InitializeComponent();
        }
    }
}
