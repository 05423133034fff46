/*
 * Code-behind for the data format settings view; the constructor only builds it from its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// DataFormatSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DataFormatSettingView : UserControl
    {
        public DataFormatSettingView()
        {
            InitializeComponent();
        }
    }
}
