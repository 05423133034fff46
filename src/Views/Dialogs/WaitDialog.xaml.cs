using System.Windows.Controls;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// 等待对话框：显示在 MainDialogHost 上，由调用方关闭
    /// </summary>
    public partial class WaitDialog : UserControl
    {
        public WaitDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提示文字；未设置时显示语言字典中的 WaitText
        /// </summary>
        public string Message
        {
            get => MessageTextBlock.Text;
            // Setting replaces the XAML value of Text for good, so the default text does not
            // return.
            set => MessageTextBlock.Text = value;
        }
    }
}
