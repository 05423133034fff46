using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// OCRSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class OCRSettingView : UserControl
    {
        public OCRSettingView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
