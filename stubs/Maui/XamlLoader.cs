// Stand-in for MAUI's XAML inflater: builds the element tree from a XAML file embedded under its path, sets the
// x:Name fields, wires the event handlers and keeps the text and flag values; layout and styling are dropped.
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls.Xaml;

public static class XamlLoader
{
    private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

    public static void Load(object root, string path)
    {
        var assembly = AppDomain.CurrentDomain.GetAssemblies()
                           .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceInfo(path) != null)
                       ?? throw new FileNotFoundException("XAML file not found", path);
        Fill(root, XDocument.Load(assembly.GetManifestResourceStream(path)!).Root!, root, null);
    }

    // ── one element: its type from the XAML name, then its attributes and children ──
    private static object Create(XElement xml, object root, object? item)
    {
        var type = typeof(Element).Assembly.GetType("Microsoft.Maui.Controls." + xml.Name.LocalName)
                   ?? throw new InvalidOperationException("No stand-in for " + xml.Name.LocalName);
        if (type == typeof(DataTemplate))
            return new DataTemplate(i => (Element)Create(xml.Elements().Single(), root, i));

        var obj = Activator.CreateInstance(type)!;
        if (obj is Element element && item != null) element.BindingContext = item;
        Fill(obj, xml, root, item);
        return obj;
    }

    private static void Fill(object obj, XElement xml, object root, object? item)
    {
        var type = obj.GetType();
        foreach (var attribute in xml.Attributes())
        {
            var name  = attribute.Name.LocalName;
            var value = attribute.Value;
            if (attribute.Name == X + "Name")
            {
                ((Element)obj).StyleId = value;
                root.GetType().GetField(value, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(root, obj);
            }
            else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || name.Contains('.'))
                continue;
            else if (type.GetEvent(name) is { } handler)
                handler.AddEventHandler(obj, Delegate.CreateDelegate(handler.EventHandlerType!, root,
                    root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!));
            else if (type.GetProperty(name) is { CanWrite: true } property)
                property.SetValue(obj, value.StartsWith("{Binding ")
                    ? Bound(item!.GetType().GetProperty(value[9..^1].Trim())!.GetValue(item), property.PropertyType)
                    : property.PropertyType == typeof(bool) ? bool.Parse(value)
                    : property.PropertyType.IsEnum          ? Enum.Parse(property.PropertyType, value)
                    : property.PropertyType == typeof(string) ? value : property.GetValue(obj));
        }

        foreach (var child in xml.Elements())
        {
            var dot = child.Name.LocalName.IndexOf('.');
            if (dot < 0) { ((Element)obj).Add((Element)Create(child, root, item)); continue; }

            // <Type.Property>: a list is filled, another property is set, one that the stand-in lacks is dropped
            var property = type.GetProperty(child.Name.LocalName[(dot + 1)..]);
            if (property == null) continue;
            foreach (var value in child.Elements().Select(e => Create(e, root, item)))
                if (property.GetValue(obj) is IList list) list.Add(value);
                else property.SetValue(obj, value);
        }
    }

    /// <summary>
    /// A binding is read once when the element is built and never follows later changes, unlike
    /// MAUI.
    /// </summary>
    private static object? Bound(object? value, Type target) => target == typeof(string) ? value?.ToString() : value;
}
