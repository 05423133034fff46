using System.Windows.Controls;

namespace DraraDor.Views.FirmwareUpdate
{
    /// <summary>
    /// 固件更新页：固件文件、下载速度、进度和更新信息
    /// </summary>
    public partial class FirmwareUpdateView : UserControl
    {
        public FirmwareUpdateView()
        {
            InitializeComponent();
        }
    }
}
