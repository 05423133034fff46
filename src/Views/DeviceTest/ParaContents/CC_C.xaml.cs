using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CC_C.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CC_C : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel adds no handlers.
        /// </summary>
        public CC_C()
        {
            InitializeComponent();
        }
    }
}
