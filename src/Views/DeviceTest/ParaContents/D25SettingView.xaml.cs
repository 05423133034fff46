/*
 * Code-behind for the D25SettingView user control; the constructor just builds the XAML content
 * via InitializeComponent.
 */
using DraraDor.Models.Setting;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// D25SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class D25SettingView : UserControl
    {
        public D25SettingView()
        {
            InitializeComponent();
        }
    }
}
