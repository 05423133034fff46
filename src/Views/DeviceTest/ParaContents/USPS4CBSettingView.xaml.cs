/*
 * Code-behind for the USPS4CBSettingView user control; the constructor only builds its
 * XAML-defined content through InitializeComponent.
 */
using DraraDor.Models.Setting;
using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// USPS4CBSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class USPS4CBSettingView : UserControl
    {
        public USPS4CBSettingView()
        {
            InitializeComponent();
        }
    }
}
