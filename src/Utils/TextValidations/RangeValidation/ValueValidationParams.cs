/*
 * Holds the Min and Max bounds for ValueRangeRule as dependency properties, so they can be set or
 * bound in XAML even though a ValidationRule is not itself a DependencyObject.
 */
using System.Windows;

namespace DraraDor.Utils.TextValidations.RangeValidation
{
    public class ValueValidationParams : DependencyObject
    {
        /// <summary>
        /// The defaults of float.MaxValue here and float.MinValue for Min leave a bound open when
        /// it is not set.
        /// </summary>
        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
            "Max", typeof(float), typeof(ValueValidationParams), new PropertyMetadata(float.MaxValue));

        public float Max
        {
            get => (float)GetValue(MaxProperty);
            set => SetValue(MaxProperty, value);
        }

        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
            "Min", typeof(float), typeof(ValueValidationParams), new PropertyMetadata(float.MinValue));

        public float Min
        {
            get => (float)GetValue(MinProperty);
            set => SetValue(MinProperty, value);
        }
    }
}
