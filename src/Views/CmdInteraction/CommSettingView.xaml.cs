/*
 * Code-behind for the CommSettingView user control; the constructor shown here just builds the
 * control from its XAML.
 */
using DraraDor.ViewModels;
using System.Windows.Controls;

namespace DraraDor.Views.CmdInteraction
{
    /// <summary>
    /// CommSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CommSettingView : UserControl
    {
        public CommSettingView()
        {
            InitializeComponent();
        }
    }
}
