using DraraDor.Models.Setting;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.TextValidations.RangeValidation;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    public partial class SliderViewDouble : StackPanel
    {
        public SliderViewDouble()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only digit, decimal point and minus keys pass here. FilterNumericInput keeps one '.'
        /// and a leading '-'.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                || e.Key == Key.OemPeriod || e.Key == Key.Decimal || e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = (TextBox)sender;
            if (textBox.Text == "" || textBox.Text == null)
            {
                return;
            }

            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression?.ParentBinding == null)
            {
                return;
            }

            // Uses the first ValueRangeRule among the binding's rules. Without one, the text is
            // left as typed.
            var validationRule = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ValueRangeRule>(bindingExpression.ParentBinding.ValidationRules));
            if (validationRule?.ValidationParams == null)
            {
                return;
            }

            double minValue = validationRule.ValidationParams.Min;
            double maxValue = validationRule.ValidationParams.Max;

            var filteredInput = FilterNumericInput(textBox.Text);

            if (double.TryParse(filteredInput, out double result))
            {
                // Caps at Max and keeps at most four decimals. For example, "3.14159" with Max 10
                // becomes "3.1416". A value below Min is left as typed, since it may be the first
                // digits of a valid one; the range rule marks it until then.
                var formattedText = Math.Min(result, maxValue).ToString("0.####");

                Console.WriteLine($"Input: {textBox.Text} -> Filtered: {filteredInput} -> Parsed: {result} -> Formatted: {formattedText}");

                // Writing only on a real change stops TextChanged from recursing. Text that reads
                // as the same value, such as "3." or "1.0" on the way to "1.05", stays as typed.
                // The caret position is kept but capped to the new length.
                if (textBox.Text != formattedText && (textBox.Text != filteredInput || double.Parse(formattedText) != result))
                {
                    int caretIndex = textBox.CaretIndex;
                    textBox.Text = formattedText;
                    textBox.CaretIndex = Math.Min(caretIndex, textBox.Text.Length);
                }
            }
            else
            {
                // A lone "." or "-" fails to parse and is reset to "0", and "-." becomes "-0".
                if (filteredInput == "." || filteredInput == "-")
                {
                    textBox.Text = "0";
                    textBox.CaretIndex = 1;
                }
                else if (filteredInput == "-.")
                {
                    textBox.Text = "-0";
                    textBox.CaretIndex = 2;
                }
            }
        }

        /// <summary>
        /// Keeps digits, '.' and '-'. A '-' that is not first removes every sign, repeated leading
        /// signs collapse to one, and only the first '.' stays. "1-2" becomes "12", "--5" becomes
        /// "-5", "1.2.3" becomes "1.23".
        /// </summary>
        private string FilterNumericInput(string input)
        {
            string result = new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(input, c => char.IsDigit(c) || c == '.' || c == '-')));
            
            if (System.Linq.Enumerable.Contains(result, '-'))
            {
                if (result.IndexOf('-') > 0)
                {
                    result = result.Replace("-", "");
                }
                else if (System.Linq.Enumerable.Count(result, c => c == '-') > 1)
                {
                    result = "-" + result.Replace("-", "");
                }
            }
            
            if (System.Linq.Enumerable.Count(result, c => c == '.') > 1)
            {
                int firstDotIndex = result.IndexOf('.');
                result = result.Substring(0, firstDotIndex + 1) + result.Substring(firstDotIndex + 1).Replace(".", "");
            }
            
            return result;
        }

        private void InternalSlider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            var item = this.DataContext as NumberSettingItemDouble;
            // Without a NumberSettingItemDouble context, the slider value is not snapped.
            if (item == null) return;

            var slider = (Slider)sender;
            
            double step = item.StepSize;
            // Snaps to the nearest StepSize multiple. For example, 0.37 with step 0.25 becomes
            // 0.25, and exact ties round to the even multiple.
            double newValue = Math.Round(e.NewValue / step) * step;
            newValue = Math.Max(item.Min, Math.Min(item.Max, newValue));
            
            // Writes back only when snapping moved the value. The write raises ValueChanged again
            // with an aligned value.
            if (Math.Abs(newValue - e.NewValue) > double.Epsilon)
            {
                slider.Value = newValue;
            }
        }
    }
}
