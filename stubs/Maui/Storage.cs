// Stand-in for MAUI Essentials' storage (its net10.0 build only throws): the app's data folder lies beside the
// program; Preferences persist there in a JSON file, and SecureStorage, the phone's keystore, in another one.
using System.Text.Json;

namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    public static string AppDataDirectory =>
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "AppData")).FullName;
}

public static class Preferences
{
    internal static Dictionary<string, string> Read(string file = "preferences.json")
    {
        var path = Path.Combine(FileSystem.AppDataDirectory, file);
        return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))! : new();
    }

    public static string Get(string key, string defaultValue) => Read().GetValueOrDefault(key, defaultValue);
    public static int    Get(string key, int defaultValue)    => int.TryParse(Get(key, ""), out var v) ? v : defaultValue;
    public static void   Set(string key, int value)           => Set(key, value.ToString());

    public static void Set(string key, string value, string file = "preferences.json")
    {
        var all = Read(file);
        all[key] = value;
        File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, file), JsonSerializer.Serialize(all));
    }
}

public static class SecureStorage
{
    /// <summary>
    /// Values sit unencrypted in a JSON file, while the platform store encrypts them.
    /// </summary>
    public static Task<string?> GetAsync(string key) => Task.FromResult(Preferences.Read("securestorage.json").GetValueOrDefault(key));

    public static Task SetAsync(string key, string value)
    {
        Preferences.Set(key, value, "securestorage.json");
        return Task.CompletedTask;
    }
}
