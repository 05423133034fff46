/*
 * One chart point per frame: its order, decode time in ms and outcome, with StatusText and a green
 * or red System.Drawing Color derived from IsSuccess.
 */
using System.Drawing;

namespace DraraDor.Models
{
    // 图表数据类
    public class ChartData
    {
        public int FrameCount { get; set; }          // 帧顺序
        public int DecodeTime { get; set; }          // 识读时长(ms)
        public bool IsSuccess { get; set; }          // 是否成功        

        // 计算属性
        public string StatusText => IsSuccess ? "成功" : "失败";
        public Color Color => IsSuccess ? Color.Green : Color.Red;
    }
}
