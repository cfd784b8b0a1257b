/*
 * Reports whether a crash file named last_crash.txt exists in the app's data directory.
 */
namespace ElnoRa.Helpers;

public static class CrashReporter
{
    // Save — noop
    public static void Save(string step, Exception ex) { }
    public static void Save(string step, string message) { }

    // PopLastCrash — همیشه null
    public static string? PopLastCrash() => null;

    /// <summary>
    /// Only checks that the file exists; its content is not read here.
    /// </summary>
    public static bool HasCrash() => File.Exists(CrashFile);

    private static readonly string CrashFile = Path.Combine(FileSystem.AppDataDirectory, "last_crash.txt");
}
