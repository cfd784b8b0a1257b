using Microsoft.Extensions.DependencyInjection;

namespace ElnoRa.Helpers;

/// <summary>ServiceHelper — دسترسی به سرویس‌های DI</summary>
public static class ServiceHelper
{
    /// <summary>
    /// Initialize must run before Get, or Get throws NullReferenceException; an unregistered type
    /// throws InvalidOperationException.
    /// </summary>
    private static IServiceProvider? _services;

    /// <summary>مقداردهی بعد از ساخت app</summary>
    public static void Initialize(IServiceProvider s)
        => _services = s;

    /// <summary>گرفتن سرویس از DI</summary>
    public static T Get<T>()
        => _services!.GetRequiredService<T>();
}
