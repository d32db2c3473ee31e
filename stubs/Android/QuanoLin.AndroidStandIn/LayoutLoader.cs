// Stand-in for Android's layout inflation: reads <resources>/layout/<name>.xml (the name found by the id in the app's
// Resource.Layout), makes a view per element by its name, gives each the id of its android:id="@+id/name" and layout
// parameters of its parent's kind (layout_width, layout_height), and adds
// <fragment> elements to the activity's fragment manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace QuanoLin.AndroidStandIn
{
    internal static class LayoutLoader
    {
        private static readonly XNamespace ms_android = "http://schemas.android.com/apk/res/android";
        private static readonly string[] ms_platformNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };
        private static readonly Dictionary<string, Type> ms_types = new Dictionary<string, Type>();

        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var path = ResourceNames.LayoutFile(layoutId);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The layout file is missing", path);
            }
            var element = XDocument.Load(path).Root;

            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    // Android throws InflateException here; this stub throws
                    // InvalidOperationException with the same message.
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                _AddChildren(context, element, root);
                return root;
            }

            var view = _Create(context, element);
            if (root != null)
            {
                view.LayoutParameters = _LayoutParams(root, element);
            }
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>The id of a resource reference: "@+id/name", "@id/name", "@string/name", "@android:id/name"...; null when it is none.</summary>
        public static int? ResolveReference(string value)
        {
            if (string.IsNullOrEmpty(value) || value[0] != '@')
            {
                return null;
            }
            var body = value.Substring(value[1] == '+' ? 2 : 1);
            bool platform = body.StartsWith("android:", StringComparison.Ordinal);
            if (platform)
            {
                body = body.Substring("android:".Length);
            }
            int slash = body.IndexOf('/');
            if (slash < 0)
            {
                return null;
            }
            var kind = body.Substring(0, slash);
            var name = body.Substring(slash + 1);
            if (platform)
            {
                return _PlatformId(kind, name);
            }
            var id = ResourceNames.IdOf(_DesignerKind(kind), name);
            if (id == null)
            {
                throw new InvalidOperationException("The Resource class has no " + _DesignerKind(kind) + "." + name + " (" + value + ")");
            }
            return id;
        }

        private static View _Create(Context context, XElement element)
        {
            var name = element.Name.LocalName;
            if (name == "include")
            {
                var layoutId = ResolveReference((string)element.Attribute("layout"));
                // Only the id of the include element is applied here, while Android also applies
                // its layout_width and layout_height. An included layout whose root is merge
                // throws here, where Android adds that layout's children to the parent.
                var included = Inflate(context, layoutId.Value, null, false);
                _ApplyId(included, element);
                return included;
            }

            var type = _ViewType(name);
            var attrs = new XmlAttributeSet(element);
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            View view = ctor != null
                ? (View)ctor.Invoke(new object[] { context, attrs })
                : (View)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { context }, null);
            _Apply(view, element);

            var group = view as ViewGroup;
            if (group != null)
            {
                _AddChildren(context, element, group);
            }
            return view;
        }

        private static void _AddChildren(Context context, XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "fragment")
                {
                    _AddFragment(context, child, parent);
                }
                else
                {
                    var view = _Create(context, child);
                    view.LayoutParameters = _LayoutParams(parent, child);
                    parent.AddView(view);
                }
            }
        }

        /// <summary>As Android's generateLayoutParams: the parent's kind of layout parameters, sized by layout_width and layout_height.</summary>
        private static ViewGroup.LayoutParams _LayoutParams(ViewGroup parent, XElement element)
        {
            int width = _Size((string)element.Attribute(ms_android + "layout_width"));
            int height = _Size((string)element.Attribute(ms_android + "layout_height"));
            if (parent is LinearLayout)
            {
                return new LinearLayout.LayoutParams(width, height);
            }
            if (parent is RelativeLayout)
            {
                return new RelativeLayout.LayoutParams(width, height);
            }
            if (parent is FrameLayout)
            {
                return new FrameLayout.LayoutParams(width, height);
            }
            return new ViewGroup.MarginLayoutParams(width, height);
        }

        /// <summary>match_parent, wrap_content or a number of dp/px.</summary>
        private static int _Size(string value)
        {
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            int number;
            var digits = value == null ? string.Empty : new string(value.TakeWhile(char.IsDigit).ToArray());
            // Only the leading digits are read and used as they are, so "16dp" and "16px" both
            // give 16, unlike Android, which scales dp by screen density. A missing size gives
            // wrap content here, where Android throws.
            return int.TryParse(digits, out number) ? number : ViewGroup.LayoutParams.WrapContent;
        }

        /// <summary>A &lt;fragment&gt;: a frame with the element's id, in which the fragment (added to the activity) puts its view.</summary>
        private static void _AddFragment(Context context, XElement element, ViewGroup parent)
        {
            // In Android the fragment's own view takes the element's place. Here a FrameLayout
            // carrying the element's id becomes the fragment's container, and it is added with no
            // layout parameters set.
            var frame = new FrameLayout(context);
            _ApplyId(frame, element);
            parent.AddView(frame);

            var className = (string)element.Attribute(ms_android + "name") ?? (string)element.Attribute("class");
            var type = _FindType(className, typeof(Fragment));
            if (type == null)
            {
                throw new InvalidOperationException("No fragment class " + className);
            }
            var activity = _Activity(context);
            if (activity == null)
            {
                throw new InvalidOperationException("A layout with a <fragment> must be inflated by a FragmentActivity");
            }
            // Android also accepts an android:tag, or a parent with an id, in place of this id;
            // this stub requires the id.
            if (frame.Id == -1)
            {
                throw new InvalidOperationException("A <fragment> needs an android:id (" + className + ")");
            }
            var fragment = (Fragment)Activator.CreateInstance(type, true);
            fragment.LayoutContainer = frame;
            var transaction = activity.SupportFragmentManager.BeginTransaction();
            transaction.Add(frame.Id, fragment, (string)element.Attribute(ms_android + "tag"));
            transaction.CommitNow();
        }

        private static FragmentActivity _Activity(Context context)
        {
            while (context != null)
            {
                var activity = context as FragmentActivity;
                if (activity != null)
                {
                    return activity;
                }
                var wrapper = context as ContextThemeWrapper;
                context = wrapper == null ? null : wrapper.BaseContext;
            }
            return null;
        }

        private static void _ApplyId(View view, XElement element)
        {
            var id = ResolveReference((string)element.Attribute(ms_android + "id"));
            if (id != null)
            {
                view.Id = id.Value;
            }
        }

        private static void _Apply(View view, XElement element)
        {
            _ApplyId(view, element);

            var visibility = (string)element.Attribute(ms_android + "visibility");
            if (visibility != null)
            {
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            var enabled = (string)element.Attribute(ms_android + "enabled");
            if (enabled != null)
            {
                view.Enabled = enabled == "true";
            }
            var tag = (string)element.Attribute(ms_android + "tag");
            if (tag != null)
            {
                view.Tag = _Text(tag);
            }

            var textView = view as TextView;
            if (textView != null)
            {
                var toggle = view as ToggleButton;
                if (toggle != null)
                {
                    var textOn = (string)element.Attribute(ms_android + "textOn");
                    var textOff = (string)element.Attribute(ms_android + "textOff");
                    if (textOn != null)
                    {
                        toggle.TextOn = _Text(textOn);
                    }
                    if (textOff != null)
                    {
                        toggle.TextOff = _Text(textOff);
                    }
                }
                var text = (string)element.Attribute(ms_android + "text");
                if (text != null)
                {
                    textView.Text = _Text(text);
                }
                var hint = (string)element.Attribute(ms_android + "hint");
                if (hint != null)
                {
                    textView.Hint = _Text(hint);
                }
            }

            var checkedValue = (string)element.Attribute(ms_android + "checked");
            var compound = view as CompoundButton;
            if (compound != null && checkedValue != null)
            {
                compound.Checked = checkedValue == "true";
            }

            var linear = view as LinearLayout;
            var orientation = (string)element.Attribute(ms_android + "orientation");
            if (linear != null && orientation != null)
            {
                linear.Orientation = orientation == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            }
        }

        private static string _Text(string value)
        {
            return value.StartsWith("@string/", StringComparison.Ordinal) ? ResourceNames.String(ResolveReference(value).Value) : value;
        }

        private static string _DesignerKind(string kind)
        {
            switch (kind)
            {
                case "anim": return "Animation";
                case "dimen": return "Dimension";
                default: return char.ToUpperInvariant(kind[0]) + kind.Substring(1);
            }
        }

        private static int? _PlatformId(string kind, string name)
        {
            var nested = typeof(Android.Resource).GetNestedType(_DesignerKind(kind));
            var field = nested == null ? null : nested.GetField(char.ToUpperInvariant(name[0]) + name.Substring(1));
            if (field == null)
            {
                throw new InvalidOperationException("The stand-in has no platform resource @android:" + kind + "/" + name);
            }
            return (int)field.GetValue(null);
        }

        private static Type _ViewType(string name)
        {
            lock (ms_types)
            {
                Type type;
                if (ms_types.TryGetValue(name, out type))
                {
                    return type;
                }
                if (name.IndexOf('.') < 0)
                {
                    foreach (var ns in ms_platformNamespaces)
                    {
                        type = typeof(View).Assembly.GetType(ns + "." + name);
                        if (type != null)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    type = _FindType(name, typeof(View));
                }
                if (type == null)
                {
                    throw new InvalidOperationException("The Android stand-in has no view \"" + name + "\"");
                }
                ms_types[name] = type;
                return type;
            }
        }

        /// <summary>A class by its full name (any case, as Java names it) or by its [Register] name, among the loaded assemblies.</summary>
        private static Type _FindType(string name, Type baseType)
        {
            if (name == null)
            {
                return null;
            }
            var javaName = name.Replace('/', '.');
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (var type in types)
                {
                    if (type == null || !baseType.IsAssignableFrom(type))
                    {
                        continue;
                    }
                    // Class names match here ignoring case, while Java class names are
                    // case-sensitive.
                    if (string.Equals(type.FullName, javaName, StringComparison.OrdinalIgnoreCase))
                    {
                        return type;
                    }
                    var register = type.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false);
                    if (register != null && string.Equals(register.Name.Replace('/', '.'), javaName, StringComparison.OrdinalIgnoreCase))
                    {
                        return type;
                    }
                }
            }
            return null;
        }
    }
}
