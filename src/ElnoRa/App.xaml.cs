/*
 * Logs each startup and lifecycle step through CrashReporter, so the last saved entry shows how
 * far the app got. The constructor applies stored settings before any window exists. CreateWindow
 * then builds the navigation window with the dashboard as its root page.
 */
using ElnoRa.Helpers;

namespace ElnoRa;

public partial class App : Application
{
    public App()
    {
        CrashReporter.Save("App", "Constructor started");
        try
        {
            InitializeComponent();
            CrashReporter.Save("App", "Applying DB settings");
            Views.SettingsPage.ApplyToAppSettings();
            CrashReporter.Save("App", "Constructor completed OK");
        }
        catch (Exception ex)
        {
            CrashReporter.Save("App.Constructor", ex);
            // Rethrows after saving, so a constructor failure still stops startup and the saved
            // entry records why.
            throw;
        }
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        CrashReporter.Save("App", "CreateWindow started");
        try
        {
            var nav = new NavigationPage(new Views.DashboardPage())
            {
                BarBackgroundColor = Color.FromArgb("#880E4F"),
                BarTextColor       = Colors.White
            };
            var win = new Window(nav);

            // Created fires later, once the platform window exists. This entry confirms the window
            // actually came up, while the CreateWindow entry only confirms it was built.
            win.Created += async (s, e) =>
            {
                CrashReporter.Save("App", "Window created OK — app running");
            };

            CrashReporter.Save("App", "CreateWindow completed");
            return win;
        }
        catch (Exception ex)
        {
            CrashReporter.Save("App.CreateWindow", ex);
            // Same pattern as the constructor: save the exception, then let it propagate.
            throw;
        }
    }

    protected override void OnStart()
    {
        CrashReporter.Save("App", "OnStart");
        base.OnStart();
    }

    protected override void OnSleep()
    {
        CrashReporter.Save("App", "OnSleep");
        base.OnSleep();
    }

    protected override void OnResume()
    {
        CrashReporter.Save("App", "OnResume");
        base.OnResume();
    }
}
