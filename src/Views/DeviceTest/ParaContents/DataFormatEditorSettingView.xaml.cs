/*
 * Code-behind without any logic; the constructor only loads the control's XAML-defined content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// DataFormatEditorSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DataFormatEditorSettingView : UserControl
    {
        public DataFormatEditorSettingView()
        {
            InitializeComponent();
        }
    }
}
