/*
 * Dashboard page that records its construction steps with CrashReporter and pushes the settings or
 * models page onto the navigation stack on user input.
 */
using ElnoRa.Helpers;

namespace ElnoRa.Views;

public partial class DashboardPage : ContentPage
{
    public DashboardPage()
    {
        CrashReporter.Save("DashboardPage", "Constructor started");
        // A failure in InitializeComponent is saved and then rethrown, so construction still
        // fails.
        try { InitializeComponent(); CrashReporter.Save("DashboardPage", "Constructor completed OK"); }
        catch (Exception ex) { CrashReporter.Save("DashboardPage.Constructor", ex); throw; }
    }

    private async void Settings_Clicked(object sender, EventArgs e)
        => await Navigation.PushAsync(new SettingsPage());

    private async void BtnModels_Tapped(object sender, TappedEventArgs e)
    {
        // The 160 ms press animation finishes before the models page is pushed.
        await BtnModels.ScaleTo(0.96, 80); await BtnModels.ScaleTo(1.0, 80);
        await Navigation.PushAsync(new ModelsPage());
    }
}
