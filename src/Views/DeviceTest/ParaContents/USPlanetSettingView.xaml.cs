/*
 * Code-behind for the USPlanetSettingView user control; its constructor does nothing beyond
 * InitializeComponent loading the XAML layout.
 */
using DraraDor.Models.Setting;
using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// USPlanetSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class USPlanetSettingView : UserControl
    {
        public USPlanetSettingView()
        {
            InitializeComponent();
        }
    }
}
