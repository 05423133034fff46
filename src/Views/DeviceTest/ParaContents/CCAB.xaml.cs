using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// CCAB.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CCAB : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout. This panel has no code-behind logic.
        /// </summary>
        public CCAB()
        {
            InitializeComponent();
        }
    }
}
