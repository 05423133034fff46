using DraraDor.Models;
using LiveCharts;
using LiveCharts.Configurations;
using System.Windows.Controls;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// 解码统计: the figures and decode-time chart of a CountModel.
    /// </summary>
    public partial class CountDialog : UserControl
    {
        static CountDialog()
        {
            // 图表中每列的位置为帧号 (坐标轴自 1 起)，高度为解码时间
            Charting.For(Mappers.Xy<ChartData>().X((data, index) => data.FrameCount).Y(data => data.DecodeTime));
        }

        public CountDialog()
        {
            InitializeComponent();
        }
    }
}
