/*
 * Reads items from MySQL for display: a text search returns up to 100 matching items, and a
 * variant query returns one row per color and size of an item with its summed invoice quantity and
 * highest price. Each method opens its own connection from the configured connection string and
 * disposes it when the method returns, so calls share no state. Rows are mapped column by column
 * into FashionModel and ModelVariant objects.
 */
using ElnoRa.Models;
using MySqlConnector;

namespace ElnoRa.Services;

public class FashionDbService
{
    // ══════════════════════════════════════════════════
    //  جستجوی مدل — بر اساس نام یا INV
    // ══════════════════════════════════════════════════
    public static async Task<List<FashionModel>> SearchModelsAsync(string keyword)
    {
        var result = new List<FashionModel>();

        using var conn = new MySqlConnection(Config.AppSettings.MySqlConnectionString);
        await conn.OpenAsync();

        var sql = @"
            SELECT DISTINCT
                i.ItemId,
                i.ItemString,
                i.Barcode,
                i.ItemParent
            FROM items i
            WHERE (
                i.ItemString LIKE @kw OR
                i.Barcode    LIKE @kw OR
                i.ItemId     LIKE @kw
            )
            ORDER BY i.ItemString
            LIMIT 100";

        using var cmd = new MySqlCommand(sql, conn);
        // The keyword is wrapped in % for a contains-match on name, barcode or id; an empty
        // keyword matches every item, capped at 100 rows by LIMIT.
        cmd.Parameters.AddWithValue("@kw", "%" + keyword + "%");

        using var reader = await cmd.ExecuteReaderAsync();
        while (await reader.ReadAsync())
        {
            result.Add(new FashionModel
            {
                ItemId     = reader["ItemId"]?.ToString()     ?? "",
                ItemString = reader["ItemString"]?.ToString() ?? "",
                Barcode    = reader["Barcode"]?.ToString()    ?? "",
                ItemParent = reader["ItemParent"]?.ToString() ?? "",
            });
        }

        return result;
    }

    // ══════════════════════════════════════════════════
    //  گرفتن ویژگی‌های یک مدل
    // ══════════════════════════════════════════════════
    public static async Task<List<ModelVariant>> GetModelVariantsAsync(string parentId)
    {
        var result = new List<ModelVariant>();

        using var conn = new MySqlConnection(Config.AppSettings.MySqlConnectionString);
        await conn.OpenAsync();

        // همه رنگ‌های هر سایز — هر مدل
        var sql = @"
            SELECT
                i.ItemId,
                i.ItemString,
                i.Barcode,
                COALESCE(TRIM(SUBSTR(d.Color, LOCATE('█', d.Color) + 1)), '—') AS Color,
                COALESCE(d.size, '—') AS Size,
                COALESCE(MAX(d.price), 0) AS Price,
                COALESCE(ROUND(SUM(d.quantity)), 0) AS Quantity
            FROM items i
            LEFT JOIN invoicesdet d ON d.theitemid = i.ItemId
            WHERE i.itemid = @parent
            GROUP BY i.ItemId,d.color,d.size
            ORDER BY i.Prop3, i.Prop5";

        // In the SQL, Color keeps the trimmed text after the first '█'; when the mark is absent
        // LOCATE returns 0, so the whole value is kept.
        using var cmd = new MySqlCommand(sql, conn);
        // parentId is compared with items.itemid, so only that one item's rows come back, grouped
        // by the invoice lines' color and size; an item with no invoice lines still yields one row
        // of '—', '—', 0, 0 through the LEFT JOIN and COALESCE.
        cmd.Parameters.AddWithValue("@parent", parentId);

        using var reader = await cmd.ExecuteReaderAsync();
        // rowIdx counts rows so even-indexed rows (0, 2, …) get a tinted background and odd ones
        // white, giving alternating stripes.
        int rowIdx = 0;
        while (await reader.ReadAsync())
        result.Add(new ModelVariant
        {
            ItemId     = reader["ItemId"]?.ToString()     ?? "",
            ItemString = reader["ItemString"]?.ToString() ?? "",
            Barcode    = reader["Barcode"]?.ToString()    ?? "",
            Color      = reader["Color"]?.ToString()      ?? "—",
            Size       = reader["Size"]?.ToString()       ?? "—",
            Price      = reader.IsDBNull(reader.GetOrdinal("Price"))
                            ? 0 : Convert.ToDecimal(reader["Price"]),
            Quantity   = reader.IsDBNull(reader.GetOrdinal("Quantity"))
                            ? 0 : Convert.ToDecimal(reader["Quantity"]),
            RowColor   = rowIdx++ % 2 == 0
                            ? Color.FromArgb("#FFF0F6")
                            : Colors.White,
        });

        return result;
    }
}
