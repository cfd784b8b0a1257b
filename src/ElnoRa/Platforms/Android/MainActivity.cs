/*
 * Android launcher activity that keeps the screen on, forces right-to-left layout, and sets a font
 * loaded from app assets on every native TextView. The font pass is posted with a delay on create
 * and again on each resume, so views built or added in the meantime are covered. The listed
 * configuration changes are handled without recreating the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Graphics;

namespace ElnoRa;

[Activity(
    Theme = "@style/Maui.SplashTheme",
    MainLauncher = true,
    ConfigurationChanges = ConfigChanges.ScreenSize
                         | ConfigChanges.Orientation
                         | ConfigChanges.UiMode
                         | ConfigChanges.ScreenLayout
                         | ConfigChanges.SmallestScreenSize
                         | ConfigChanges.Density,
    LaunchMode = LaunchMode.SingleTop)]
public class MainActivity : MauiAppCompatActivity
{
    /// <summary>
    /// Stays null if the asset fails to load, and then ApplyFontToAll does nothing.
    /// </summary>
    private Typeface? _appFont;

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        Window?.AddFlags(WindowManagerFlags.KeepScreenOn);

        // ── RTL ───────────────────────────────────────────────────────
        if (Window != null)
            Window.DecorView.LayoutDirection = LayoutDirection.Rtl;

        // ── لود فونت سیستمی m05 ──────────────────────────────────────
        try
        {
            // The exception is swallowed, so a missing font leaves the default typeface instead of
            // stopping startup.
            _appFont = Typeface.CreateFromAsset(Assets, "Fonts/m05.ttf");
        }
        catch { }

        // اعمال بعد از ۲۰۰ms تا UI کامل لود بشه
        Window?.DecorView.PostDelayed(() => ApplyFontToAll(), 200);
    }

    protected override void OnResume()
    {
        base.OnResume();
        Window?.DecorView.PostDelayed(() => ApplyFontToAll(), 150);
    }

    private void ApplyFontToAll()
    {
        if (_appFont == null || Window?.DecorView == null) return;
        try { SetTypeface(Window.DecorView, _appFont); }
        catch { }
    }

    /// <summary>
    /// Walks the tree depth-first. A TextView gets the font and its subtree is not visited, while a
    /// ViewGroup is descended into child by child.
    /// </summary>
    private static void SetTypeface(Android.Views.View view, Typeface font)
    {
        if (view is Android.Widget.TextView tv)
        {
            tv.Typeface = font;
            return;
        }

        if (view is Android.Views.ViewGroup group)
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (child != null) SetTypeface(child, font);
            }
        }
    }
}
