using System.Windows.Controls;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// 关于对话框：程序名称和版本
    /// </summary>
    public partial class AboutDialog : UserControl
    {
        public AboutDialog()
        {
            InitializeComponent();
        }
    }
}
