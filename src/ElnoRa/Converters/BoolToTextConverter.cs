/*
 * Picks one of two '|'-separated ConverterParameter texts from a bool; converting back throws.
 */
using System.Globalization;

namespace ElnoRa.Converters;

/// <summary>True -> "نام مدل" | False -> "شماره INV"</summary>
/// ConverterParameter="نام مدل|شماره INV"
public class BoolToTextConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var parts = parameter?.ToString()?.Split('|');
        // Fewer than two parts shows the value's own text, or empty for null.
        if (parts == null || parts.Length < 2)
            return value?.ToString() ?? "";

        // Only a boxed true picks the first part; anything else, null included, picks the second.
        return value is true ? parts[0] : parts[1];
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
