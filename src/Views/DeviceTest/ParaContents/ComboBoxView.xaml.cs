/*
 * Code-behind for a StackPanel-based view that loads its XAML layout and nests a converter that
 * narrows 64-bit integers to 32-bit for binding and widens them back.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// ComboBoxView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ComboBoxView : StackPanel
    {
        public ComboBoxView()
        {
            InitializeComponent();
        }
        public class Int64ToInt32Converter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The value must be a boxed Int64, since unboxing null or another type throws.
                return (int)(Int64)value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The value must be a boxed int, and widening it to Int64 loses nothing.
                return (Int64)(int)value;
            }
        }
    }
}
