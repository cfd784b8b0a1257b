// Stand-in for CommunityToolkit.Maui (not served here): ElnoRa registers the toolkit and uses nothing of it.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    /// <summary>
    /// Registers nothing here, unlike the real toolkit.
    /// </summary>
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
