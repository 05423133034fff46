/*
 * Restricts a bound text box to whole numbers. The key handler lets only digits through, and the
 * text handler reads the upper bound from the binding's range rule, rewrites the number and caps
 * it there.
 */
using DraraDor.Utils.TextValidations.RangeValidation;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    public partial class SliderView : StackPanel
    {
        public SliderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Top-row and numpad digits pass; every other key is marked handled so the text box never
        /// receives it.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // 숫자(Numpad 포함)만 허용
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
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
            // Stays 0 unless the binding's first rule is a ValueRangeRule with parameters, so then
            // any number is capped to 0.
            float maxValue = 0f;
            try
            {
                var expression = TextBoxForText.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                {
                    var binding = expression.ParentBinding;
                    if (binding != null && binding.ValidationRules.Count > 0)
                    {
                        var rule = binding.ValidationRules[0] as ValueRangeRule;
                        if (rule != null)
                        {
                            var validationParam = rule.ValidationParams;
                            if (validationParam != null)
                            {
                                maxValue = validationParam.Max;
                            }
                        }
                    }
                }

                var target = TextBoxForText.Text;
                if ("" == target || null == target)
                {
                    return;
                }

                // Writing back the parsed value drops leading zeros, so "007" becomes "7"; text
                // that fails to parse or overflows int throws into the catch.
                var value = int.Parse(TextBoxForText.Text);
                TextBoxForText.Text = value.ToString();
                // With Max 100, typing "150" gives 150 >= 100, so the text becomes "100" and the
                // caret moves to the end.
                if (value >= maxValue)
                {
                    TextBoxForText.Text = maxValue.ToString();
                    TextBoxForText.SelectionStart = TextBoxForText.Text.Length;
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
    }
}
