/*
 * Builds the MAUI app: registers the toolkit, the fonts and one shared MySqlService, then passes
 * the built service provider to ServiceHelper. It also installs process-wide handlers that send
 * otherwise unreported exceptions to CrashReporter.
 */
using CommunityToolkit.Maui;
using ElnoRa.Helpers;
using ElnoRa.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ElnoRa;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        CrashReporter.Save("MauiProgram", "CreateMauiApp started");

        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-SemiBold.ttf", "OpenSansSemiBold");
                // Registered under the alias AppFont; the Android activity also loads this file
                // from assets on its own.
                fonts.AddFont("m05.ttf", "AppFont");
            });
        builder.Services.AddSingleton<MySqlService>();

        CrashReporter.Save("MauiProgram", "Building app");
        var app = builder.Build();

        CrashReporter.Save("MauiProgram", "Initializing ServiceHelper");
        // This call must come after Build, because the service provider only exists then.
        ServiceHelper.Initialize(app.Services);

        // ExceptionObject is typed as object, so a non-Exception value is wrapped using its text,
        // or "unknown" when it is null.
        AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            CrashReporter.Save("UnhandledException", e.ExceptionObject as Exception ?? new Exception(e.ExceptionObject?.ToString() ?? "unknown"));

        TaskScheduler.UnobservedTaskException += (s, e) =>
        {
            CrashReporter.Save("UnobservedTask", e.Exception);
            // After logging, the exception is marked observed so the runtime treats it as handled.
            e.SetObserved();
        };

        CrashReporter.Save("MauiProgram", "CreateMauiApp completed OK");
        return app;
    }
}
