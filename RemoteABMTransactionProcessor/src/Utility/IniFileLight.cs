using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// Binds a property to the key of its own name in the given INI section, with the value used
    /// when the key is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IniAttribute : Attribute
    {
        public string Section { get; private set; }
        public object Default { get; private set; }

        public IniAttribute(string section, object defaultValue)
        {
            Section = section;
            Default = defaultValue;
        }
    }

    /// <summary>
    /// Plain INI text held in memory: "[section]" lines and "key=value" lines below them.
    /// Nothing reaches disk until Save.
    /// </summary>
    public class IniFileLight
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFileLight(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            Dictionary<string, string> section = null;
            foreach (var line in File.ReadAllLines(fileName).Select(t => t.Trim()))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = GetSection(line.Substring(1, line.Length - 2).Trim());
                    continue;
                }
                var i = line.IndexOf('=');
                if (section != null && i > 0)
                {
                    section[line.Substring(0, i).Trim()] = line.Substring(i + 1);
                }
            }
        }

        private Dictionary<string, string> GetSection(string name)
        {
            Dictionary<string, string> section;
            if (!sections.TryGetValue(name, out section))
            {
                section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                sections[name] = section;
            }
            return section;
        }

        private bool TryRead(string section, string key, out string value)
        {
            value = "";
            Dictionary<string, string> keys;
            return sections.TryGetValue(section, out keys) && keys.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing section or key reads as "".
        /// </summary>
        public string Read(string section, string key)
        {
            string value;
            TryRead(section, key, out value);
            return value ?? "";
        }

        public void Write(string section, string key, string value)
        {
            GetSection(section)[key] = value ?? "";
        }

        /// <summary>
        /// Sets each [Ini] property of obj from its key, or to its default when the key is missing
        /// or does not convert to the property's type.
        /// </summary>
        public void Populate(object obj)
        {
            foreach (var p in obj.GetType().GetProperties())
            {
                var attribute = (IniAttribute)Attribute.GetCustomAttribute(p, typeof(IniAttribute));
                if (attribute == null)
                    continue;

                object value = attribute.Default;
                string text;
                if (TryRead(attribute.Section, p.Name, out text))
                {
                    try
                    {
                        value = Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    { }
                }
                p.SetValue(obj, value);
            }
        }

        /// <summary>
        /// Writes each [Ini] property of obj back under its key.
        /// </summary>
        public void WriteBack(object obj)
        {
            foreach (var p in obj.GetType().GetProperties())
            {
                var attribute = (IniAttribute)Attribute.GetCustomAttribute(p, typeof(IniAttribute));
                if (attribute != null)
                {
                    Write(attribute.Section, p.Name, Convert.ToString(p.GetValue(obj), CultureInfo.InvariantCulture));
                }
            }
        }

        public void Save(string fileName)
        {
            var lines = new List<string>();
            foreach (var section in sections)
            {
                lines.Add("[" + section.Key + "]");
                lines.AddRange(section.Value.Select(t => t.Key + "=" + t.Value));
                lines.Add("");
            }
            File.WriteAllLines(fileName, lines);
        }
    }
}
