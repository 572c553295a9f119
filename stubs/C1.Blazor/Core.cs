// Stand-in for the grid library that Pages/Index.razor.cs names (C1.Blazor.Core), which no registry
// here serves. It holds only the members that the page calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace C1.Blazor.Core
{
    public enum C1HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// A colour with its alpha channel; it writes itself as CSS rgba().
    /// </summary>
    public struct C1Color
    {
        private byte a, r, g, b;

        public static C1Color FromARGB(byte a, byte r, byte g, byte b)
        {
            return new C1Color { a = a, r = r, g = g, b = b };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "rgba({0}, {1}, {2}, {3})", r, g, b, Math.Round(a / 255d, 3));
        }
    }

    /// <summary>
    /// The inner borders of a cell. The stand-in draws grid lines itself, so nothing reads these.
    /// </summary>
    public class C1Thickness
    {
    }

    /// <summary>
    /// A set of CSS properties, made from a string such as "name: value; ..." and written back as CSS.
    /// </summary>
    public class C1Style
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public C1Style()
        {
        }

        public C1Style(string css)
        {
            foreach (var declaration in css.Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0)
                    this[declaration.Substring(0, colon)] = declaration.Substring(colon + 1);
            }
        }

        public static implicit operator C1Style(string css) => new C1Style(css);

        public string this[string name]
        {
            get => properties.TryGetValue(name.Trim(), out var value) ? value : null;
            set => properties[name.Trim()] = value.Trim();
        }

        public C1Color BackgroundColor
        {
            set => this["background-color"] = value.ToString();
        }

        /// <summary>
        /// Copies every property of the other style into this one, replacing those of the same name.
        /// </summary>
        public void Merge(C1Style other)
        {
            foreach (var property in other.properties)
                properties[property.Key] = property.Value;
        }

        public override string ToString()
        {
            return string.Join(" ", properties.Select(p => p.Key + ": " + p.Value + ";"));
        }
    }
}
