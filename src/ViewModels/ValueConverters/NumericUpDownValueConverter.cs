/*
 * Bridges numeric bindings. Convert turns any bound number into a decimal, and a null value shows
 * as 0. ConvertBack turns the decimal back into the int or float that the target property needs,
 * and a null value becomes that type's zero. Any other target type raises an exception.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace VELRAREN.ViewModels.ValueConverters
{
    public class NumericUpDownValueConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is null) return 0m;
            // ToDecimal uses the given culture when the value is a string. A value it cannot
            // convert raises an exception.
            return System.Convert.ToDecimal(value, culture);
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is null)
            {
                if (targetType == typeof(int))
                    return 0;
                if (targetType == typeof(float))
                    return 0f;

                throw new ArgumentNullException("Unsupported type: " + targetType.FullName);
            }

            // ToInt32 rounds a decimal to the nearest whole number, with ties going to the even
            // one, so 2.5 gives 2 and 3.5 gives 4.
            if (targetType == typeof(int)) return System.Convert.ToInt32(value, culture);
            if (targetType == typeof(float)) return System.Convert.ToSingle(value, culture);

            throw new ArgumentNullException("Unsupported type: " + targetType.FullName);
        }
    }
}
