/*
 * Lets the user edit the MySQL connection settings held in AppSettings: the page shows the current
 * values, and Save or Test validate the entries and write them into AppSettings first. Save then
 * persists host, port, database and user in Preferences and the password in SecureStorage, and the
 * static ApplyToAppSettings reads those back, keeping the current value for each key that was
 * never saved. Test uses the MySqlService from ServiceHelper, so it tries the entered values
 * without persisting them, though they stay in AppSettings for the rest of the run.
 */
using ElnoRa.Config;
using ElnoRa.Helpers;
using ElnoRa.Services;

namespace ElnoRa.Views;

public partial class SettingsPage : ContentPage
{
    public SettingsPage()
    {
        InitializeComponent();
        EntHost.Text     = AppSettings.MySqlHost;
        EntPort.Text     = AppSettings.MySqlPort.ToString();
        EntDatabase.Text = AppSettings.MySqlDatabase;
        EntUser.Text     = AppSettings.MySqlUser;
        EntPassword.Text = AppSettings.MySqlPassword;
    }

    // ── الإعدادات المحفوظة → AppSettings (الافتراضي حيث لا شيء محفوظ) ──
    public static void ApplyToAppSettings()
    {
        AppSettings.MySqlHost     = Preferences.Get(nameof(AppSettings.MySqlHost),     AppSettings.MySqlHost);
        AppSettings.MySqlPort     = Preferences.Get(nameof(AppSettings.MySqlPort),     AppSettings.MySqlPort);
        AppSettings.MySqlDatabase = Preferences.Get(nameof(AppSettings.MySqlDatabase), AppSettings.MySqlDatabase);
        AppSettings.MySqlUser     = Preferences.Get(nameof(AppSettings.MySqlUser),     AppSettings.MySqlUser);
        // SecureStorage is async, so the call blocks until the password is read; a null result,
        // meaning nothing is stored, keeps the current password.
        AppSettings.MySqlPassword = SecureStorage.GetAsync(nameof(AppSettings.MySqlPassword)).GetAwaiter().GetResult()
                                    ?? AppSettings.MySqlPassword;
    }

    // ── القيم المدخلة → AppSettings، بعد التحقق منها ──
    private bool ApplyEntries()
    {
        if (string.IsNullOrWhiteSpace(EntHost.Text) || string.IsNullOrWhiteSpace(EntDatabase.Text) ||
            string.IsNullOrWhiteSpace(EntUser.Text))
        {
            LblStatus.Text = "❌ أدخل الخادم وقاعدة البيانات والمستخدم";
            return false;
        }
        // Both checks run before any assignment, so a refused entry leaves all of AppSettings
        // unchanged; any integer passes here, including 0 or a negative value, since no range is
        // checked.
        if (!int.TryParse(EntPort.Text, out var port))
        {
            LblStatus.Text = "❌ المنفذ يجب أن يكون رقماً";
            return false;
        }

        AppSettings.MySqlHost     = EntHost.Text.Trim();
        AppSettings.MySqlPort     = port;
        AppSettings.MySqlDatabase = EntDatabase.Text.Trim();
        AppSettings.MySqlUser     = EntUser.Text.Trim();
        // The password is kept untrimmed and may be empty, unlike the trimmed text fields.
        AppSettings.MySqlPassword = EntPassword.Text ?? "";
        return true;
    }

    private async void Save_Clicked(object sender, EventArgs e)
    {
        if (!ApplyEntries()) return;
        Preferences.Set(nameof(AppSettings.MySqlHost),     AppSettings.MySqlHost);
        Preferences.Set(nameof(AppSettings.MySqlPort),     AppSettings.MySqlPort);
        Preferences.Set(nameof(AppSettings.MySqlDatabase), AppSettings.MySqlDatabase);
        Preferences.Set(nameof(AppSettings.MySqlUser),     AppSettings.MySqlUser);
        await SecureStorage.SetAsync(nameof(AppSettings.MySqlPassword), AppSettings.MySqlPassword);
        LblStatus.Text = "✅ تم حفظ الإعدادات";
    }

    private async void Test_Clicked(object sender, EventArgs e)
    {
        if (!ApplyEntries()) return;
        LblStatus.Text = "⏳ جارٍ اختبار الاتصال...";
        var ok = await ServiceHelper.Get<MySqlService>().TestConnectionAsync();
        LblStatus.Text = ok ? "✅ تم الاتصال بنجاح" : "❌ فشل الاتصال";
    }
}
