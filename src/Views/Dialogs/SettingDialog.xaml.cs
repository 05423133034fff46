using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// 设置码对话框：配置项列表、选中项的编辑、设置码图片、描述和自定义指令输入
    /// </summary>
    public partial class SettingDialog : UserControl, IDisposable
    {
        public SettingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 编辑了选中项的值：把同一选中项再交给视图模型，它据此重新生成设置码和描述
        /// </summary>
        private void SettingItemEditor_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            // Null when SelectedItem has no binding, so nothing is pushed. UpdateSource writes
            // back even an item that has not changed, which is what triggers the regeneration.
            BindingOperations.GetBindingExpression(SettingItemListBox, Selector.SelectedItemProperty)?.UpdateSource();
        }

        /// <summary>
        /// 调用方在对话框关闭后释放，视图模型一并释放
        /// </summary>
        public void Dispose()
        {
            (DataContext as IDisposable)?.Dispose();
        }
    }
}
