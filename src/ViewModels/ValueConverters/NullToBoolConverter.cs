/*
 * Converts a bound value to true when it is not null and to false when it is; converting back
 * yields null.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace VELRAREN.ViewModels.ValueConverters;

public class NullToBoolConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value != null;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => null;
}
