/*
 * Holds one color-and-size row of an item for a list, with preformatted labels and an alternating
 * row background.
 */
namespace ElnoRa.Models;

/// <summary>یک ویژگی مدل — هر رنگ+سایز جداگانه</summary>
public class ModelVariant
{
    public string  ItemId     { get; init; } = "";
    public string  ItemString { get; init; } = "";
    public string  Barcode    { get; init; } = "";
    public string  Color      { get; init; } = "—";
    public string  Size       { get; init; } = "—";
    public decimal Price      { get; init; }
    public decimal Quantity   { get; init; }
    public Color   RowColor   { get; init; } = Colors.White;

    /// <summary>
    /// Zero or negative quantity shows "0"; a positive one uses N0 grouping, so 1234 becomes
    /// "1,234" under an en-US culture.
    /// </summary>
    public string QuantityLabel => Quantity > 0 ? $"{Quantity:N0}" : "0";
    public string PriceLabel    => $"{Price:N2}";
}
