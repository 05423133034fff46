/*
 * Code-behind for the communication settings view; the constructor only builds it from its XAML.
 */
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CommunicationSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CommunicationSettingView : UserControl
    {
        public CommunicationSettingView()
        {
            InitializeComponent();
        }
    }
}
