/*
 * Validates bound text as a float between ValidationParams.Min and Max inclusive, returning an
 * error message for unparsable text or an out-of-range number.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace DraraDor.Utils.TextValidations.RangeValidation
{
    public class ValueRangeRule : ValidationRule
    {
        public ValueValidationParams ValidationParams { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Empty text keeps float.MinValue, which fails the range check unless Min is left at
            // its float.MinValue default; for example, empty input with Min 0 is rejected.
            float number = float.MinValue;
            try
            {
                // Non-string or null values throw inside the try and come back as invalid.
                // Single.Parse here uses the current culture, not the cultureInfo argument.
                if (((string)value).Length > 0)
                    number = Single.Parse((string)value);
            }
            catch (Exception e)
            {
                return new ValidationResult(false, "非法字符或" + e.Message);
            }

            if ((number < ValidationParams.Min) || (number > ValidationParams.Max))
            {
                Console.WriteLine(number);
                return new ValidationResult(false, $"请输入范围内的数值: {ValidationParams.Min}-{ValidationParams.Max}.");
            }

            return ValidationResult.ValidResult;
        }
    }
}
