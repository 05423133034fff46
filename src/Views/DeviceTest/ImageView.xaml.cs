using System.Windows.Controls;

namespace DraraDor.Views.DeviceTest
{
    /// <summary>
    /// 图像: the live image of the selected device with its grab, camera, save and history controls.
    /// </summary>
    public partial class ImageView : UserControl
    {
        public ImageView()
        {
            InitializeComponent();
        }
    }
}
