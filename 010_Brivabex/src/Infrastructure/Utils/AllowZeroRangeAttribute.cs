/*
 * Validation attribute that accepts zero or any number within an inclusive minimum-to-maximum
 * range. It rejects everything else with a default or a custom message. The value is checked
 * through its string form, so both numbers and numeric text are accepted.
 */
namespace Brivabex.Infrastructure.Utils
{
    using System;
    using System.ComponentModel.DataAnnotations;

    internal class AllowZeroRangeAttribute : ValidationAttribute
    {
        #region Fields

        private readonly double _Minumum;
        private readonly double _Maximum;
        /// <summary>
        /// An empty string selects the default range message.
        /// </summary>
        private readonly string _CustomErrorMessage;

        #endregion

        #region Constructors

        internal AllowZeroRangeAttribute(double minimum, double maximum, string errorMessage = "")
        {
            this._Minumum = minimum;
            this._Maximum = maximum;
            this._CustomErrorMessage = errorMessage;
        }

        /// <summary>
        /// Integer bounds are widened to double, so both overloads behave the same.
        /// </summary>
        internal AllowZeroRangeAttribute(int minimum, int maximum, string errorMessage = "")
        {
            this._Minumum = minimum;
            this._Maximum = maximum;
            this._CustomErrorMessage = errorMessage;
        }

        #endregion

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                // Parses the ToString output with double.TryParse under the current culture; a
                // null value throws in ToString and lands in the catch below.
                if (double.TryParse(value.ToString(), out var isNumber))
                {
                    // Zero passes before the range test, so with a range of 5 to 10, 0 and 7 pass
                    // while 3 and 11 fail.
                    if (isNumber == 0) { return ValidationResult.Success; }   //<-- Ignore zero

                    // Bounds are inclusive: exactly the minimum or the maximum passes.
                    if (isNumber < this._Minumum || isNumber > this._Maximum)
                    {
                        if (String.IsNullOrEmpty(this._CustomErrorMessage))
                        {
                            return new ValidationResult($"Value must be zero or between {this._Minumum} and {this._Maximum}.");
                        }
                        else
                        {
                            return new ValidationResult($"{this._CustomErrorMessage}");
                        }
                    }
                    return ValidationResult.Success;
                }

            }
            catch (Exception)
            {
                return new ValidationResult($"Value cannot be converted. Please enter a valid number.");
            }

            // Text that does not parse as a double is reported as a value that cannot be converted.
            return new ValidationResult($"Value cannot be converted. Please enter a valid number.");
        }

    }
}
