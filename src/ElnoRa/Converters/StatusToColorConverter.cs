/*
 * Maps a status string to a badge color for one-way bindings; converting back throws.
 */
using System.Globalization;

namespace ElnoRa.Converters;

/// <summary>Status -> رنگ Badge</summary>
public class StatusToColorConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var status = value?.ToString();
        // Matching is exact and case-sensitive, so "active", null or any unlisted status all get
        // the fallback color.
        return status switch
        {
            "Active"    => Color.FromArgb("#22C55E"),
            "Pending"   => Color.FromArgb("#F59E0B"),
            "Completed" => Color.FromArgb("#6B7280"),
            "Cancelled" => Color.FromArgb("#EF4444"),
            _           => Color.FromArgb("#9CA3AF"),
        };
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
