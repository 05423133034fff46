/*
 * Code-behind for the TLC_39 user control; the constructor only runs InitializeComponent to build
 * its XAML layout.
 */
using DraraDor.Models.Setting;
using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// TLC_39.xaml 的交互逻辑
    /// </summary>
    public partial class TLC_39 : UserControl
    {
        public TLC_39()
        {
            InitializeComponent();
        }
    }
}
