// Stand-in for the phone: starts ElnoRa as MAUI's Android host does, runs its UI thread, shows the current page's
// texts and takes taps, typing and back, for stubs/Device's console and for the tests.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace ElnoRa.Device;

public class Phone
{
    private readonly UiThread _ui = new();

    public NavigationPage Navigation { get; private set; } = null!;
    public Page           Current    => Navigation.CurrentPage;

    public Phone() => Run(() =>
    {
        var app    = MauiProgram.CreateMauiApp().Services.GetRequiredService<Application>();
        var window = (Window)Call(app, "CreateWindow", [null])!;
        Navigation = (NavigationPage)window.Page;
        Raise(window, "Created", window, EventArgs.Empty);
        Call(app, "OnStart", []);
    });

    // ── what the user does ───────────────────────────
    public void Tap(string target) => Run(() =>
    {
        var element = Elements.FirstOrDefault(e => e.StyleId == target || e is not Entry && Text(e) == target)
                      ?? throw new ArgumentException("nothing to tap: " + target);
        for (; element != null; element = element.Parent)
        {
            if (element is Button or ToolbarItem) { Raise(element, "Clicked", element, EventArgs.Empty); return; }
            if (element is View { GestureRecognizers.Count: > 0 } view)
            {
                foreach (var gesture in view.GestureRecognizers) Raise(gesture, "Tapped", view, new TappedEventArgs());
                return;
            }
            if (element.Parent is CollectionView { SelectionMode: not SelectionMode.None } list)
            {
                list.SelectedItem = element.BindingContext;
                return;
            }
        }
    });

    public void Type(string name, string text) => Run(() =>
        ((Entry)(Elements.FirstOrDefault(e => e.StyleId == name) ?? throw new ArgumentException("no entry " + name))).Text = text);

    public void Back() => Run(() => Navigation.PopAsync());

    // ── what the user sees ───────────────────────────
    public IEnumerable<Element> Elements => Current.ToolbarItems.Concat(Walk(Current));

    public string Screen() => string.Join("\n", Lines(Current).Prepend($"══ {Current.GetType().Name} ══"));

    private static IEnumerable<Element> Walk(Element e) => e.Children.SelectMany(Walk).Prepend(e);

    private static IEnumerable<string> Lines(Element e) => e switch
    {
        Page page           => page.ToolbarItems.Select(t => $"[{t.Text}]").Concat(page.Children.SelectMany(Lines)),
        Label label         => string.IsNullOrEmpty(label.Text) ? [] : [label.Text],
        Button button       => [$"[{button.Text}]"],
        Entry entry         => [$"{entry.StyleId} ({entry.Placeholder}): " +
                                (entry.IsPassword ? new string('•', entry.Text?.Length ?? 0) : entry.Text)],
        CollectionView list => list.Children.Select(item => "• " + string.Join(" | ", Lines(item))),
        _                   => e.Children.SelectMany(Lines),
    };

    private static string? Text(Element e) => e.GetType().GetProperty("Text")?.GetValue(e) as string;

    // ── the host's part: protected members and events, reached as MAUI's platform code reaches them ──
    private static object? Call(object target, string method, object?[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(target, args);

    private static void Raise(object target, string evt, object sender, EventArgs args) =>
        (target.GetType().GetField(evt, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(target) as Delegate)
            ?.DynamicInvoke(sender, args);

    private void Run(Action action)
    {
        var caller = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(_ui);
        try { action(); _ui.RunUntilIdle(); }
        finally { SynchronizationContext.SetSynchronizationContext(caller); }
    }

    /// <summary>The UI thread: async void handlers post their continuations here, and run until none is pending.</summary>
    private sealed class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object?)> _queue = new();
        private int _pending;

        public override void Post(SendOrPostCallback d, object? state) => _queue.Add((d, state));
        public override void OperationStarted() => Interlocked.Increment(ref _pending);
        public override void OperationCompleted() { Interlocked.Decrement(ref _pending); Post(_ => { }, null); }

        /// <summary>
        /// Callbacks run on whichever thread called Run, and only until nothing is pending or
        /// queued, unlike MAUI's Android main thread, whose looper keeps running posted work at any
        /// time.
        /// </summary>
        public void RunUntilIdle()
        {
            while (_pending > 0 || _queue.Count > 0)
            {
                var (callback, state) = _queue.Take();
                callback(state);
            }
        }
    }
}
