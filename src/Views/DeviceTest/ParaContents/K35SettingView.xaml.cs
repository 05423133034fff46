/*
 * Code-behind for the K35SettingView user control; its constructor just loads the XAML layout
 * through InitializeComponent.
 */
using DraraDor.Models.Setting;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// K35SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class K35SettingView : UserControl
    {
        public K35SettingView()
        {
            InitializeComponent();
        }
    }
}
