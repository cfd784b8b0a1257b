namespace ElnoRa.Models;

/// <summary>اطلاعات کامل یک مدل — برای نمایش</summary>
public class FashionModel
{
    /// <summary>
    /// Defaults are empty strings; database nulls are stored as empty too.
    /// </summary>
    public string ItemId     { get; init; } = "";
    public string ItemString { get; init; } = "";
    public string Barcode    { get; init; } = "";
    public string ItemParent { get; init; } = "";
}
