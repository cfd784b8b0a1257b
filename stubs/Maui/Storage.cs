// Stand-in for MAUI Essentials' storage (its net10.0 build only throws): the app's data folder lies beside the
// program, and Preferences persist there in a JSON file.
using System.Text.Json;

namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    public static string AppDataDirectory =>
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "AppData")).FullName;
}

public static class Preferences
{
    private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

    private static Dictionary<string, string> Read() => File.Exists(FilePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))!
        : new();

    public static string Get(string key, string defaultValue) => Read().GetValueOrDefault(key, defaultValue);
    public static int    Get(string key, int defaultValue)    => int.TryParse(Get(key, ""), out var v) ? v : defaultValue;
    public static void   Set(string key, int value)           => Set(key, value.ToString());

    public static void Set(string key, string value)
    {
        var all = Read();
        all[key] = value;
        File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
    }
}
