// Stand-in for the Android resource table: maps the app's resource ids to names (by reflection over its Resource class)
// and reads values/strings.xml and values/colors.xml of the registered resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace QuanoLin.AndroidStandIn
{
    /// <summary>
    /// Only the values folder itself is read, unlike Android, which also picks qualified folders
    /// such as values-fr or values-night to suit the device's configuration.
    /// </summary>
    internal static class ResourceNames
    {
        private static readonly object ms_lock = new object();
        private static readonly Dictionary<string, Dictionary<int, string>> ms_names = new Dictionary<string, Dictionary<int, string>>();
        private static readonly Dictionary<string, Dictionary<string, int>> ms_ids = new Dictionary<string, Dictionary<string, int>>();
        private static Dictionary<string, string> ms_strings;
        private static Dictionary<string, string> ms_colors;

        public static void Reset()
        {
            lock (ms_lock)
            {
                ms_names.Clear();
                ms_ids.Clear();
                ms_strings = null;
                ms_colors = null;
            }
        }

        /// <summary>The name of the resource of that kind ("Layout", "Id", "String", ...) and id, or null.</summary>
        public static string NameOf(string kind, int id)
        {
            lock (ms_lock)
            {
                _Load(kind);
                string name;
                return ms_names[kind].TryGetValue(id, out name) ? name : null;
            }
        }

        /// <summary>The id of the resource of that kind and name, or null.</summary>
        public static int? IdOf(string kind, string name)
        {
            lock (ms_lock)
            {
                _Load(kind);
                int id;
                return ms_ids[kind].TryGetValue(name, out id) ? id : (int?)null;
            }
        }

        public static string LayoutFile(int layoutId)
        {
            var name = NameOf("Layout", layoutId);
            if (name == null)
            {
                throw new InvalidOperationException("No layout has the id " + layoutId + " in " + (Host.ResourceClass == null ? "(no Resource class registered)" : Host.ResourceClass.FullName));
            }
            return Path.Combine(_Folder(), "layout", name + ".xml");
        }

        /// <summary>The text of the string of that id (from values/strings.xml).</summary>
        public static string String(int id)
        {
            var name = NameOf("String", id);
            if (name == null)
            {
                // A missing string throws InvalidOperationException here, where Android's
                // Resources.GetString throws Resources.NotFoundException.
                throw new InvalidOperationException("No string has the id " + id);
            }
            lock (ms_lock)
            {
                if (ms_strings == null)
                {
                    ms_strings = _ReadValues("strings.xml", "string");
                }
                string text;
                if (!ms_strings.TryGetValue(name, out text))
                {
                    throw new InvalidOperationException("values/strings.xml has no string \"" + name + "\"");
                }
                return text;
            }
        }

        /// <summary>The value of the color of that id (from values/colors.xml), e.g. "#FF00AA00"; null when the file has none.</summary>
        public static string Color(int id)
        {
            var name = NameOf("Color", id);
            lock (ms_lock)
            {
                if (ms_colors == null)
                {
                    ms_colors = _ReadValues("colors.xml", "color");
                }
                string value;
                // A missing color gives null here, where Android's Resources.GetColor throws
                // Resources.NotFoundException.
                return name != null && ms_colors.TryGetValue(name, out value) ? value : null;
            }
        }

        private static string _Folder()
        {
            if (Host.ResourcesFolder == null)
            {
                throw new InvalidOperationException("The app's resources are not registered (Host.RegisterResources)");
            }
            return Host.ResourcesFolder;
        }

        private static Dictionary<string, string> _ReadValues(string file, string element)
        {
            var values = new Dictionary<string, string>();
            var path = Path.Combine(_Folder(), "values", file);
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (var e in XDocument.Load(path).Root.Elements(element))
            {
                var name = (string)e.Attribute("name");
                if (name != null)
                {
                    values[name] = _Unescape(e.Value);
                }
            }
            return values;
        }

        private static string _Unescape(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }

        private static void _Load(string kind)
        {
            if (ms_names.ContainsKey(kind))
            {
                return;
            }
            var names = new Dictionary<int, string>();
            var ids = new Dictionary<string, int>();
            var nested = Host.ResourceClass == null ? null : Host.ResourceClass.GetNestedType(kind, BindingFlags.Public | BindingFlags.NonPublic);
            if (nested != null)
            {
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType == typeof(int))
                    {
                        int id = (int)field.GetValue(null);
                        names[id] = field.Name;
                        ids[field.Name] = id;
                    }
                }
            }
            ms_names[kind] = names;
            ms_ids[kind] = ids;
        }
    }
}
