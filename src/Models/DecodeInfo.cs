/*
 * Holds summary decode counters for binding and writes log text into a TextBox set from outside;
 * InfoTextBox must be assigned before UpdateInfoText or ClearData runs.
 */
using DraraDor.Utils.Mvvm;

using System;
using System.Windows.Controls;

namespace DraraDor.Models
{
    public class DecodeInfo : ObservableObject
    {
        private int _total;
        private int _successNum;
        private int _ngNum;
        private float _successRate;      // 成功率
        private int _averageTime;      // 平均耗时

        public int Total
        {
            get => _total;
            set => SetProperty(ref _total, value);
        }
        public int SuccessNum
        {
            get => _successNum;
            set => SetProperty(ref _successNum, value);
        }
        public int NgNum
        {
            get => _ngNum;
            set => SetProperty(ref _ngNum, value);
        }
        public float SuccessRate
        {
            get => _successRate;
            set => SetProperty(ref _successRate, value);
        }
        public int AverageTime
        {
            get => _averageTime;
            set => SetProperty(ref _averageTime, value);
        }

        public TextBox InfoTextBox { get; set; }

        /// <summary>
        /// Writes the text to the console, appends it to the box with a trailing newline added when
        /// one is absent, and scrolls to the end.
        /// </summary>
        public void UpdateInfoText(string info)
        {
            Console.WriteLine("58updateinfoText" + info);

            if (!info.EndsWith("\n"))
                InfoTextBox.AppendText(info + "\n");
            else
                InfoTextBox.AppendText(info);

            // Text containing "Firmware" is appended a second time with trailing CR and LF
            // removed.
            if (info.Contains("Firmware"))
                InfoTextBox.AppendText(info.TrimEnd(new char[] { '\r', '\n' }));

            // Past 50000 characters the oldest 10000 are dropped, so 50001 characters become
            // 40001.
            if (InfoTextBox.Text.Length > 50000)
                InfoTextBox.Text = InfoTextBox.Text.Substring(10000);

            InfoTextBox.ScrollToEnd();
        }

        /// <summary>
        /// Zeroes every counter and empties the text box.
        /// </summary>
        public void ClearData()
        {
            Total = 0;
            SuccessNum = 0;
            NgNum = 0;
            SuccessRate = 0;
            AverageTime = 0;
            InfoTextBox.Clear();
        }
    }
}
