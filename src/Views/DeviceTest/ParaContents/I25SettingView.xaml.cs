/*
 * Code-behind for the I25SettingView user control; the constructor only runs InitializeComponent
 * to build its XAML content.
 */
using DraraDor.Models.Setting;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// I25SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class I25SettingView : UserControl
    {
        public I25SettingView()
        {
            InitializeComponent();
        }
    }
}
