// Stand-in for MAUI's app host (Microsoft.Maui.Hosting): a builder over a real service collection.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Hosting;

public interface IFontCollection
{
    IFontCollection AddFont(string filename, string? alias = null);
}

public class MauiAppBuilder : IFontCollection
{
    public IServiceCollection           Services { get; } = new ServiceCollection();
    public Dictionary<string, string?>  Fonts    { get; } = new();

    public MauiAppBuilder UseMauiApp<TApp>() where TApp : Application
    {
        Services.AddSingleton<Application, TApp>();
        return this;
    }

    public MauiAppBuilder ConfigureFonts(Action<IFontCollection> configure) { configure(this); return this; }

    /// <summary>
    /// Only records the file and alias, a repeat overwriting; MAUI registers the font for use.
    /// </summary>
    public IFontCollection AddFont(string filename, string? alias = null) { Fonts[filename] = alias; return this; }

    public MauiApp Build() => new(Services.BuildServiceProvider());
}

public class MauiApp(IServiceProvider services)
{
    public IServiceProvider Services { get; } = services;

    public static MauiAppBuilder CreateBuilder() => new();
}
