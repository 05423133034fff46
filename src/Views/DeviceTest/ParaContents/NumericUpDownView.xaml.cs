/*
 * Code-behind for a StackPanel-based view that loads its XAML layout and moves keyboard focus to
 * numericUpDown when the mouse leaves a grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// NumericUpDownView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NumericUpDownView : StackPanel
    {
        public NumericUpDownView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            // This runs on every pointer exit, so focus moves to numericUpDown even if another
            // element held it.
            numericUpDown.Focus();
        }
    }
}
