/*
 * Code-behind for the barcode settings view; the constructor only builds it from its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// BarCodeSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class BarCodeSettingView : UserControl
    {
        public BarCodeSettingView()
        {
            InitializeComponent();
        }
    }
}
