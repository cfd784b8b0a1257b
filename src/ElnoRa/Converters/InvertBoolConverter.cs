/*
 * Negates a bool for bindings in both directions; any non-bool value, null included, becomes false
 * rather than true.
 */
using System.Globalization;

namespace ElnoRa.Converters;

/// <summary>false -> true, true -> false</summary>
public class InvertBoolConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is bool b ? !b : false;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is bool b ? !b : false;
}
