/*
 * Code-behind for a view that shows received data in a RichTextBox. A bindable RecDataDoc property
 * carries a FlowDocument into the box, and the box scrolls to its end whenever its text changes.
 * Setting the property fires OnDocumentChanged, which swaps the box's document. A null value is
 * replaced by a new empty FlowDocument, so the box is never left without a document.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DraraDor.Views.CmdInteraction
{
    /// <summary>
    /// DataView.xaml 的交互逻辑
    /// </summary>
    public partial class DataView : UserControl
    {
        public DataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered with OnDocumentChanged as its change callback, so each new value is pushed
        /// straight into RecDataRichBox.
        /// </summary>
        public static readonly DependencyProperty RecDataDocProperty =
            DependencyProperty.Register(
                nameof(RecDataDoc),
                typeof(FlowDocument),
                typeof(DataView),
                new PropertyMetadata(OnDocumentChanged)
            );

        public FlowDocument RecDataDoc
        {
            get { return (FlowDocument)GetValue(RecDataDocProperty); }
            set { SetValue(RecDataDocProperty, value); }
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DataView;
            if (view != null)
            {
                var newDocument = e.NewValue as FlowDocument;
                if (newDocument != null)
                {
                    view.RecDataRichBox.Document = newDocument;
                }
                else
                {
                    // 处理空文档的情况
                    view.RecDataRichBox.Document = new FlowDocument();
                }
            }
        }

        private void RecDataRichBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Scrolling on every text change keeps the most recently appended data in view.
            RecDataRichBox.ScrollToEnd();
        }
    }
}
