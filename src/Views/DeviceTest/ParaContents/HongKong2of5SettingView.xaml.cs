/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to load the
 * XAML layout.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// Interaction logic for HongKong2of5SettingView.xaml
    /// </summary>
    public partial class HongKong2of5SettingView : UserControl
    {
        public HongKong2of5SettingView()
        {
            InitializeComponent();
        }
    }
}
