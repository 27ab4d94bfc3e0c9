// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Markup, the XAML loader behind
// Application.LoadComponent. No styles, bindings or resources: what the stand-in lacks is skipped.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    /// <summary>
    /// Names the property that a XAML element's child elements go to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The XAML's root element is the component itself; x:Name registers in its name scope and an
        /// event binds the component's method of that name.
        /// </summary>
        internal static void Load(object component, Stream xaml)
        {
            var scope = new Dictionary<string, object>();
            if (component is FrameworkElement element)
            {
                element.NameScope = scope;
            }
            Fill(component, XElement.Load(xaml), component, scope);
        }

        private static void Fill(object target, XElement xaml, object component, Dictionary<string, object> scope)
        {
            var type = target.GetType();
            foreach (var attribute in xaml.Attributes())
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                {
                    scope[attribute.Value] = target;
                    if (target is FrameworkElement element)
                    {
                        element.Name = attribute.Value;
                    }
                }
                // Values in braces, such as {Binding} or {StaticResource}, and dotted attributes
                // for attached properties, such as Grid.Row, are skipped in this stub, whereas
                // Silverlight's XAML loader resolves and applies them.
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || name.Contains('.')
                    || attribute.Value.StartsWith("{"))
                {
                    continue;
                }
                var @event = type.GetEvent(name);
                var property = type.GetProperty(name);
                if (@event != null)
                {
                    var handler = component.GetType().GetMethod(attribute.Value, Instance);
                    @event.AddEventHandler(target, Delegate.CreateDelegate(@event.EventHandlerType, component, handler));
                }
                else if (property != null && property.CanWrite)
                {
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }

            foreach (var child in xaml.Elements())
            {
                var name = child.Name.LocalName;
                if (!name.Contains('.'))
                {
                    Add(target, type.GetCustomAttribute<ContentPropertyAttribute>().Name, Create(child, component, scope));
                    continue;
                }
                var propertyName = name.Substring(name.IndexOf('.') + 1);
                if (type.GetProperty(propertyName) != null)
                {
                    foreach (var value in child.Elements())
                    {
                        Add(target, propertyName, Create(value, component, scope));
                    }
                    continue;
                }
                // An attached property, Owner.SetProp(target, value); names the stand-in lacks are skipped.
                var owner = Resolve(child.Name.Namespace.NamespaceName, name.Substring(0, name.IndexOf('.')));
                var setter = owner?.GetMethod("Set" + propertyName, BindingFlags.Static | BindingFlags.Public);
                foreach (var value in setter == null ? Enumerable.Empty<XElement>() : child.Elements())
                {
                    setter.Invoke(null, new[] { target, Create(value, component, scope) });
                }
            }
        }

        /// <summary>
        /// Adds to the property's collection, or sets it.
        /// </summary>
        private static void Add(object target, string propertyName, object value)
        {
            var property = target.GetType().GetProperty(propertyName);
            if (property.GetValue(target) is IList list && !property.PropertyType.IsInstanceOfType(value))
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(target, value);
            }
        }

        private static object Create(XElement xaml, object component, Dictionary<string, object> scope)
        {
            var type = Resolve(xaml.Name.NamespaceName, xaml.Name.LocalName);
            if (type == typeof(string))
            {
                return xaml.Value;
            }
            var created = Activator.CreateInstance(type ?? throw new InvalidOperationException("XAML type " + xaml.Name + " is unknown"));
            Fill(created, xaml, component, scope);
            return created;
        }

        /// <summary>
        /// The presentation namespace is the stand-in's System.Windows namespaces; clr-namespace:NS;assembly=A
        /// is NS in whichever loaded assembly has it.
        /// </summary>
        private static Type Resolve(string xmlns, string name)
        {
            if (xmlns == Presentation)
            {
                return typeof(UIElement).Assembly.GetTypes()
                    .FirstOrDefault(t => t.IsPublic && t.Name == name && t.Namespace.StartsWith("System.Windows"));
            }
            var fullName = xmlns.Replace("clr-namespace:", "").Split(';')[0] + "." + name;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }

        /// <summary>
        /// Attribute text as the property's type: an enum member, a number, a colour name for a brush, or text.
        /// </summary>
        private static object Convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Brush))
            {
                // Only a colour name makes a brush here: a hex value such as #FFFF0000 matches no
                // Colors property and throws, whereas Silverlight's XAML parser accepts it.
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            }
            return System.Convert.ChangeType(text, type == typeof(object) ? typeof(string) : type, CultureInfo.InvariantCulture);
        }
    }
}
