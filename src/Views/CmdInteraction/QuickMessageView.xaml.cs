/*
 * Code-behind for the quick-message list: double-clicking a DataGrid row sends that row's
 * QuickMessageItem through the view model's SendQuickMessageCmd. The click is ignored unless the
 * row's DataContext is a QuickMessageItem and the view's DataContext is a CmdInteractionViewModel.
 */
using DraraDor.Models;
using DraraDor.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.CmdInteraction
{
    /// <summary>
    /// QuickMessageView.xaml 的交互逻辑
    /// </summary>
    public partial class QuickMessageView : UserControl
    {
        public QuickMessageView()
        {
            InitializeComponent();
        }

        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGridRow row)
            {
                // The row item itself becomes the command parameter.
                var rowData = row.DataContext as QuickMessageItem;
                if (rowData != null)
                {
                    var viewModel = this.DataContext as CmdInteractionViewModel;
                    if (viewModel != null)
                    {
                        // 在这里处理双击事件
                        viewModel.SendQuickMessageCmd.Execute(rowData);
                    }
                }
            }
        }
    }
}
