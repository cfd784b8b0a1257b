// Stand-in for .NET MAUI's controls (Microsoft.Maui.Controls is not served here): the types and members that
// ElnoRa's code and XAML use. Nothing is drawn: XamlLoader builds the element tree, stubs/Device reads and taps it.
using System.Collections;
using System.Globalization;
using Microsoft.Maui.Graphics;

#pragma warning disable CS0067 // the events are raised by the phone stand-in (stubs/Device)

namespace Microsoft.Maui.Controls;

public interface IValueConverter
{
    object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);
    object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
}

// ── the element tree ─────────────────────────────────
public class Element
{
    public Element?      Parent         { get; private set; }
    public string?       StyleId        { get; set; }
    public object?       BindingContext { get; set; }
    public List<Element> Children       { get; } = new();

    internal void Add(Element child) { child.Parent = this; Children.Add(child); }
    internal void Remove(Element child) { Children.Remove(child); child.Parent = null; }
}

public class VisualElement : Element
{
    public double Scale           { get; set; } = 1;
    public Color? BackgroundColor { get; set; }

    /// <summary>
    /// Sets Scale at once and completes, ignoring length; MAUI animates the change over that many
    /// milliseconds.
    /// </summary>
    public Task<bool> ScaleTo(double scale, uint length = 250) { Scale = scale; return Task.FromResult(true); }
}

public class View : VisualElement
{
    public List<Element> GestureRecognizers { get; } = new();
}

public class Grid : View { }
public class VerticalStackLayout : View { }
public class ScrollView : View { }
public class Frame : View { }

// ── controls ─────────────────────────────────────────
public class Label : View
{
    public string? Text { get; set; }
}

public class Entry : View
{
    public string? Text        { get; set; }
    public string? Placeholder { get; set; }
    public bool    IsPassword  { get; set; }
}

public class Button : View
{
    public string? Text { get; set; }
    public event EventHandler? Clicked;
}

public class ToolbarItem : Element
{
    public string? Text { get; set; }
    public event EventHandler? Clicked;
}

public class TapGestureRecognizer : Element
{
    public event EventHandler<TappedEventArgs>? Tapped;
}

public class TappedEventArgs : EventArgs { }

// ── lists ────────────────────────────────────────────
public enum SelectionMode { None, Single }

public class DataTemplate(Func<object?, Element> create)
{
    internal Element CreateContent(object? item) => create(item);
}

public class CollectionView : View
{
    private IEnumerable? _itemsSource;
    private object?      _selectedItem;

    public DataTemplate? ItemTemplate  { get; set; }
    public SelectionMode SelectionMode { get; set; }
    public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;

    public IEnumerable? ItemsSource
    {
        get => _itemsSource;
        set
        {
            _itemsSource = value;
            Children.Clear();
            // A null ItemTemplate throws here, where MAUI shows each item's ToString(); later
            // changes to the collection are not seen, unlike MAUI.
            foreach (var item in value ?? Array.Empty<object>()) Add(ItemTemplate!.CreateContent(item));
        }
    }

    public object? SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            // Raises SelectionChanged on every set, even to the same item, while MAUI raises it
            // only when the selection changes.
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value));
        }
    }
}

public class SelectionChangedEventArgs(object? current) : EventArgs
{
    public IReadOnlyList<object> CurrentSelection { get; } = current == null ? [] : [current];
}

// ── pages, navigation, window, application ───────────
public interface INavigation
{
    Task PushAsync(Page page);
    Task<Page?> PopAsync();
}

public class Page : VisualElement
{
    public List<ToolbarItem> ToolbarItems { get; } = new();
    /// <summary>
    /// Only a NavigationPage parent works here: another parent fails the cast and none gives null,
    /// while MAUI's Navigation is never null.
    /// </summary>
    public INavigation       Navigation   => (INavigation)Parent!;
}

public class ContentPage : Page { }

/// <summary>Keeps the page stack as its children; the last one is shown.</summary>
public class NavigationPage : Page, INavigation
{
    public NavigationPage(Page root) => Add(root);

    public Color? BarBackgroundColor { get; set; }
    public Color? BarTextColor       { get; set; }
    public Page   CurrentPage        => (Page)Children[^1];

    public Task PushAsync(Page page) { Add(page); return Task.CompletedTask; }

    public Task<Page?> PopAsync()
    {
        if (Children.Count < 2) return Task.FromResult<Page?>(null);
        var page = CurrentPage;
        Remove(page);
        return Task.FromResult<Page?>(page);
    }
}

public interface IActivationState { }

public class Window(Page page) : Element
{
    public Page Page { get; set; } = page;
    public event EventHandler? Created;
}

public class ResourceDictionary : Dictionary<string, object>
{
    private string? _source;

    public List<ResourceDictionary> MergedDictionaries { get; } = new();

    /// <summary>Loads the XAML file at that path, as MAUI does; a missing one fails.</summary>
    public string? Source { get => _source; set { _source = value; Xaml.XamlLoader.Load(this, value!); } }
}

public class Application : Element
{
    public ResourceDictionary Resources { get; set; } = new();

    protected virtual Window CreateWindow(IActivationState? activationState) => throw new NotImplementedException();
    protected virtual void OnStart() { }
    protected virtual void OnSleep() { }
    protected virtual void OnResume() { }
}
