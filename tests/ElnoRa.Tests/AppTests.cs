/*
 * Drives the app end to end through Phone and checks pages, navigation, settings, model search and
 * the connection manager against a MySQL server on 127.0.0.1. Start writes the connection settings
 * into Preferences and SecureStorage before constructing Phone, and a new Phone brings the saved
 * values back into AppSettings. Several tests then change AppSettings directly to force a failed
 * connection. The converter test calls three converters without any page.
 */
using System.Globalization;
using ElnoRa.Config;
using ElnoRa.Converters;
using ElnoRa.Device;
using ElnoRa.Services;
using ElnoRa.Views;
using Microsoft.Maui.Controls;
using MySqlConnector;

namespace ElnoRa.Tests;

/// <summary>The jobs, through the app as MauiProgram joins it, against stubs/db.sh's database at 127.0.0.1.</summary>
public class AppTests
{
    // ── the stub database's settings are saved before the app starts, so no query leaves this machine ──
    private static Phone Start(string password = "elnora")
    {
        Preferences.Set(nameof(AppSettings.MySqlHost),     "127.0.0.1");
        Preferences.Set(nameof(AppSettings.MySqlPort),     3306);
        Preferences.Set(nameof(AppSettings.MySqlDatabase), "CalsaNex2015");
        Preferences.Set(nameof(AppSettings.MySqlUser),     "elnora");
        SecureStorage.SetAsync(nameof(AppSettings.MySqlPassword), password).Wait();
        return new Phone();
    }

    [Fact]
    public void Start_ShowsTheDashboard_WhoseTilesOpenModelsAndSettings()
    {
        var phone = Start();
        Assert.IsType<DashboardPage>(phone.Current);
        Assert.Contains("بحث عن موديل", phone.Screen());

        phone.Tap("بحث عن موديل");
        Assert.IsType<ModelsPage>(phone.Current);
        phone.Back();
        phone.Tap("⚙");
        Assert.IsType<SettingsPage>(phone.Current);
        // Back returned to the dashboard, so opening settings leaves exactly two pages on the
        // stack: the dashboard and settings.
        Assert.Equal(2, phone.Navigation.Children.Count);
    }

    [Fact]
    public void Settings_SavedAndTested_HoldAfterANewStart()
    {
        var phone = Start(password: "wrong");
        phone.Tap("⚙");
        phone.Type("EntPassword", "elnora");
        phone.Tap("حفظ");
        Assert.Contains("تم حفظ الإعدادات", phone.Screen());
        // The saved password went only to SecureStorage: Preferences has no entry for it, so the
        // default "" comes back.
        Assert.Equal("", Preferences.Get(nameof(AppSettings.MySqlPassword), ""));
        phone.Tap("اختبار الاتصال");
        Assert.Contains("تم الاتصال بنجاح", phone.Screen());

        // Spoiling the in-memory password shows that starting a new Phone reloads it from storage;
        // tapping the gear changes nothing in AppSettings, since the SettingsPage constructor only
        // reads it.
        AppSettings.MySqlPassword = "wrong";
        new Phone().Tap("⚙");
        Assert.Equal("elnora", AppSettings.MySqlPassword);
        Assert.Equal("127.0.0.1", AppSettings.MySqlHost);
    }

    [Fact]
    public void Settings_RefuseBadValues_AndReportAFailedConnection()
    {
        var phone = Start();
        phone.Tap("⚙");
        phone.Type("EntPort", "abc");
        phone.Tap("حفظ");
        Assert.Contains("المنفذ يجب أن يكون رقماً", phone.Screen());
        phone.Type("EntPort", "1");
        phone.Type("EntUser", " ");
        phone.Tap("حفظ");
        Assert.Contains("أدخل الخادم وقاعدة البيانات والمستخدم", phone.Screen());
        // Both refused saves stopped in ApplyEntries, so the in-memory and saved port still hold
        // Start's 3306.
        Assert.Equal(3306, AppSettings.MySqlPort);
        Assert.Equal(3306, Preferences.Get(nameof(AppSettings.MySqlPort), 0));

        phone.Type("EntUser", "elnora");
        // The port 1 typed earlier is now applied in memory by ApplyEntries, so the test
        // connection fails.
        phone.Tap("اختبار الاتصال");
        Assert.Contains("فشل الاتصال", phone.Screen());
    }

    [Fact]
    public void Models_AreFoundByNameOrBarcode_AndShowTheirVariants()
    {
        var phone = Start();
        phone.Tap("بحث عن موديل");
        phone.Type("EntKeyword", "INV2001");
        phone.Tap("بحث");
        Assert.Contains("• عباية كلاسيك | INV2001", phone.Screen());
        Assert.DoesNotContain("فستان", phone.Screen());

        phone.Type("EntKeyword", "فستان");
        phone.Tap("بحث");
        Assert.Contains("• فستان صيفي | INV1002", phone.Screen());
        // Tapping a model's text finds its label, whose row sits in a selectable list, so the row
        // is selected and its variants load into the last list.
        phone.Tap("فستان سهرة مطرز");
        var screen = phone.Screen();
        Assert.Contains("• أحمر | M | 5 | 275.00", screen);
        Assert.Contains("• أحمر | L | 1 | 250.00", screen);
        Assert.Contains("• أسود | M | 4 | 260.00", screen);
        Assert.DoesNotContain("█", screen);
        var rows = phone.Elements.OfType<CollectionView>().Last().Children;
        Assert.Equal(Color.FromArgb("#FFF0F6"), ((VisualElement)rows[0]).BackgroundColor);
    }

    [Fact]
    public void Models_SayWhenThereIsNothingToSearchFindOrReach()
    {
        var phone = Start();
        phone.Tap("بحث عن موديل");
        phone.Tap("بحث");
        Assert.Contains("أدخل اسم الموديل أو رقم INV", phone.Screen());
        phone.Type("EntKeyword", "لا يوجد");
        phone.Tap("بحث");
        Assert.Contains("لا توجد نتائج", phone.Screen());

        // With port 1 set straight in AppSettings, the next search cannot connect, and its error
        // lands in the status label.
        AppSettings.MySqlPort = 1;
        phone.Tap("بحث");
        Assert.Contains("❌", phone.Screen());
    }

    [Fact]
    public async Task ConnectionManager_ReopensAndRetries_WhenTheServerEndsItsConnection()
    {
        Start();
        using var manager = new ConnectionManager();
        // first is the server's id for the connection the manager holds; killing it from a second
        // connection makes the next query fail, and a different id proves the manager reopened and
        // retried.
        var first = await manager.QueryAsync(ConnectionId);
        // A non-empty Ssl_cipher means the session uses TLS; a missing row gives null, which
        // Convert.ToString turns into "".
        Assert.NotEqual("", await manager.QueryAsync(async connection => Convert.ToString(await new MySqlCommand(
            "SELECT VARIABLE_VALUE FROM information_schema.SESSION_STATUS WHERE VARIABLE_NAME = 'Ssl_cipher'",
            connection).ExecuteScalarAsync())));
        await using (var admin = new MySqlConnection(AppSettings.MySqlConnectionString))
        {
            await admin.OpenAsync();
            await new MySqlCommand($"KILL {first}", admin).ExecuteNonQueryAsync();
        }
        Assert.NotEqual(first, await manager.QueryAsync(ConnectionId));
    }

    private static async Task<ulong> ConnectionId(MySqlConnection connection) =>
        Convert.ToUInt64(await new MySqlCommand("SELECT CONNECTION_ID()", connection).ExecuteScalarAsync());

    [Fact]
    public void Converters_ConvertAsTheirCommentsSay()
    {
        var culture = CultureInfo.InvariantCulture;
        var text    = new BoolToTextConverter();
        // The parameter holds both texts split at '|': true picks the first and false the second,
        // and with no parameter the value's own text comes back.
        Assert.Equal("نام مدل",   text.Convert(true,  typeof(string), "نام مدل|شماره INV", culture));
        Assert.Equal("شماره INV", text.Convert(false, typeof(string), "نام مدل|شماره INV", culture));
        Assert.Equal("True",      text.Convert(true,  typeof(string), null, culture));

        var invert = new InvertBoolConverter();
        Assert.Equal(false, invert.Convert(true, typeof(bool), null, culture));
        Assert.Equal(true,  invert.ConvertBack(false, typeof(bool), null, culture));

        var status = new StatusToColorConverter();
        Assert.Equal(Color.FromArgb("#22C55E"), status.Convert("Active", typeof(Color), null, culture));
        // An unrecognized status gets the fallback colour.
        Assert.Equal(Color.FromArgb("#9CA3AF"), status.Convert("Unknown", typeof(Color), null, culture));
    }
}
