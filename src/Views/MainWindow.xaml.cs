using DraraDor.Utils.Interfaces;
using System.ComponentModel;
using System.Windows;

namespace DraraDor.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a view model implementing IWindowClosing can stop the close. Any other DataContext,
        /// or none, lets the window close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // 视图模型不允许关闭时取消关闭
            if (DataContext is IWindowClosing closing && !closing.CanWindowClose())
            {
                e.Cancel = true;
            }
        }
    }
}
