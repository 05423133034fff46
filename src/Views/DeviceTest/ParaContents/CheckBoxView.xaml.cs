using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CheckBoxView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CheckBoxView : StackPanel
    {
        /// <summary>
        /// Derives from StackPanel, not UserControl. It only loads its XAML.
        /// </summary>
        public CheckBoxView()
        {
            InitializeComponent();
        }
    }
}
