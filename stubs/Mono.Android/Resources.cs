// Stand-in for the Android resource system: the app's Resource table (by reflection), its values files and Android's own R ids, as the app calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.Device
{
    /// <summary>Ids to names through the app's Resource class (belreria.Resource and its nested classes), names to values through Resources/values/*.xml beside the app.</summary>
    internal sealed class ResourceTable
    {
        public readonly string ResourcesFolder, AssetsFolder;
        public readonly List<string> Problems = new List<string>();
        readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<int, string>> byId = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
        readonly Func<string, string> overrideOf;
        static int nextId = 0x00F00000;
        internal static int NewId() => System.Threading.Interlocked.Increment(ref nextId);

        // nested class name -> values tag
        static readonly Dictionary<string, string> tagOf = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { ["String"] = "string", ["Color"] = "color", ["Boolean"] = "bool", ["Integer"] = "integer", ["Dimension"] = "dimen", ["Array"] = "array", ["Layout"] = "layout", ["Id"] = "id", ["Drawable"] = "drawable", ["Style"] = "style" };
        static string ClassOf(string kind)
        {
            switch (kind.ToLowerInvariant())
            {
                case "string": return "String"; case "color": return "Color"; case "bool": case "boolean": return "Boolean"; case "integer": return "Integer";
                case "dimen": case "dimension": return "Dimension"; case "array": return "Array"; case "anim": case "animation": return "Animation";
                case "attr": case "attribute": return "Attribute"; default: return char.ToUpperInvariant(kind[0]) + kind.Substring(1);
            }
        }

        internal static Type FindResourceType(Assembly asm)
        {
            if (asm == null) return null;
            Type[] types;
            try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var root = asm.GetName().Name + ".Resource";
            return types.FirstOrDefault(t => t.FullName == root) ?? types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null && t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static) != null);
        }

        public ResourceTable(Assembly app, Func<string, string> overrideOf)
        {
            this.overrideOf = overrideOf;
            var dir = Path.GetDirectoryName(app.Location);
            ResourcesFolder = Path.Combine(dir, "Resources");
            AssetsFolder = Path.Combine(dir, "Assets");
            var res = FindResourceType(app);
            if (res == null) Problems.Add("no Resource class in " + app.GetName().Name);
            else
                foreach (var nested in res.GetNestedTypes(BindingFlags.Public))
                {
                    var names = new Dictionary<string, int>(); var ids = new Dictionary<int, string>();
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var v = (int)f.GetValue(null);
                        names[f.Name] = v;
                        if (ids.TryGetValue(v, out var other)) Problems.Add($"Resource.{nested.Name}.{other} and Resource.{nested.Name}.{f.Name} share the id 0x{v:x8}");
                        else ids[v] = f.Name;
                    }
                    byName[nested.Name] = names; byId[nested.Name] = ids;
                }
            var valuesDir = Path.Combine(ResourcesFolder, "values");
            if (Directory.Exists(valuesDir))
                foreach (var file in Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    XDocument doc;
                    try { doc = XDocument.Load(file, LoadOptions.PreserveWhitespace); }
                    catch (Exception e) { Problems.Add(Path.GetFileName(file) + ": " + e.Message); continue; }
                    foreach (var e in doc.Root.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var tag = e.Name.LocalName;
                        if (tag == "item") tag = (string)e.Attribute("type") ?? "item";
                        if (tag == "string-array" || tag == "integer-array" || tag == "array") { arrays[name] = e.Elements("item").Select(i => Text(i)).ToArray(); continue; }
                        // A plurals element is stored as one string under the string tag, with the
                        // texts of all its items run together, unlike Android, which keeps plurals
                        // as their own type and picks one item by quantity.
                        if (tag == "plurals") { tag = "string"; }
                        if (!values.TryGetValue(tag, out var d)) values[tag] = d = new Dictionary<string, string>();
                        d[name] = tag == "string" ? Text(e) : e.Value.Trim();
                    }
                }
        }

        /// <summary>A string resource's text: quotes kept literal, whitespace collapsed, Android's escapes undone.</summary>
        static string Text(XElement e)
        {
            var raw = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : n is XElement x ? string.Concat(x.DescendantNodes().OfType<XText>().Select(tt => tt.Value)) : ""));
            var t2 = raw.Trim();
            if (t2.Length >= 2 && t2[0] == '"' && t2[t2.Length - 1] == '"') return Unescape(t2.Substring(1, t2.Length - 2));
            return Unescape(Regex.Replace(t2, @"\s+", " "));
        }
        internal static string Unescape(string s)
        {
            if (s == null || s.IndexOf('\\') < 0) return s;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                var c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }

        static string Hex(int id) => "0x" + id.ToString("x8");
        NotFound Missing(string what) => new NotFound(what);
        sealed class NotFound : Android.Content.Res.Resources.NotFoundException { public NotFound(string m) : base(m) { } }

        /// <summary>The name of an id in one of the given nested classes (any class when none is given).</summary>
        public string Name(int id, params string[] kinds)
        {
            foreach (var k in kinds.Length == 0 ? byId.Keys.ToArray() : kinds)
                if (byId.TryGetValue(k, out var d) && d.TryGetValue(id, out var n)) return n;
            var sys = Android.Resource.NameOf(id);
            if (sys != null) return sys;
            throw Missing((kinds.Length == 0 ? "Resource" : kinds[0] + " resource") + " ID #" + Hex(id));
        }
        public string NameOrNull(int id, params string[] kinds) { try { return Name(id, kinds); } catch (Android.Content.Res.Resources.NotFoundException) { return null; } }

        public int Id(string kind, string name)
        {
            var cls = ClassOf(kind);
            if (byName.TryGetValue(cls, out var d) && d.TryGetValue(name, out var id)) return id;
            if (cls == "Id") return IdOrNew(name);
            return 0;
        }
        /// <summary>A layout's @+id/NAME: the table's id, or a fresh one for a name the table lacks.</summary>
        public int IdOrNew(string name)
        {
            lock (byName)
            {
                if (!byName.TryGetValue("Id", out var d)) { byName["Id"] = d = new Dictionary<string, int>(); byId["Id"] = new Dictionary<int, string>(); }
                if (d.TryGetValue(name, out var id)) return id;
                id = NewId(); d[name] = id; byId["Id"][id] = name;
                return id;
            }
        }

        string Lookup(string kindClass, string name, int depth = 0)
        {
            var ov = overrideOf(name);
            string v = ov;
            if (v == null && values.TryGetValue(tagOf.TryGetValue(kindClass, out var tag) ? tag : kindClass.ToLowerInvariant(), out var d)) d.TryGetValue(name, out v);
            if (v == null && kindClass == "Color" && values.TryGetValue("string", out var s2)) s2.TryGetValue(name, out v);
            if (v != null && depth < 8 && v.StartsWith("@") && v.Contains('/'))
            {
                var slash = v.IndexOf('/');
                var refKind = ClassOf(v.Substring(1, slash - 1).Replace("android:", ""));
                var refName = v.Substring(slash + 1);
                return Lookup(refKind, refName, depth + 1) ?? v;
            }
            return v;
        }

        /// <summary>The value of an id from the values files (or the phone's overrides), looked up in the first given class that holds the id.</summary>
        public string Value(int id, params string[] kinds)
        {
            foreach (var k in kinds)
                if (byId.TryGetValue(k, out var d) && d.TryGetValue(id, out var n))
                {
                    var v = Lookup(k, n);
                    if (v != null) return v;
                    throw Missing(k + " resource ID #" + Hex(id) + " (" + n + ") has no value in Resources/values");
                }
            var sys = Android.Resource.String.TextOf(id);
            if (sys != null) return sys;
            throw Missing(kinds[0] + " resource ID #" + Hex(id));
        }
        public string[] Array(int id)
        {
            var n = Name(id, "Array");
            // Only items written exactly as @string/NAME are resolved. Other references stay as
            // literal text, whereas Android resolves any resource reference in a typed array.
            if (arrays.TryGetValue(n, out var a)) return a.Select(x => x.StartsWith("@string/") ? Lookup("String", x.Substring(8)) ?? x : x).ToArray();
            throw Missing("Array resource ID #" + Hex(id) + " (" + n + ") has no value in Resources/values");
        }
    }
}

namespace Android
{
    /// <summary>Android's own R ids, as far as layouts and adapters use them.</summary>
    public sealed class Resource
    {
        internal static string NameOf(int id) => Id.NameOf(id) ?? Layout.NameOf(id) ?? String.NameOf(id);
        public sealed class Id
        {
            public const int Button1 = 16908313, Button2 = 16908314, Button3 = 16908315, Content = 16908290, Empty = 16908292, Home = 16908332, Icon = 16908294,
                List = 16908298, Text1 = 16908308, Text2 = 16908309, Title = 16908310, Checkbox = 16908289, Message = 16908299, Summary = 16908304, TabHost = 16908306, Tabs = 16908307;
            static readonly Dictionary<string, int> names = typeof(Id).GetFields().ToDictionary(f => f.Name.ToLowerInvariant(), f => (int)f.GetValue(null));
            /// <summary>
            /// An unknown name gets a fresh id from the app's table here. Android's own R.id has
            /// only fixed constants and would not make up an id.
            /// </summary>
            internal static int ByName(string n) => names.TryGetValue(n.Replace("_", "").ToLowerInvariant(), out var v) ? v : Android.Device.Phone.Current.Resources.Table.IdOrNew("android:" + n);
            internal static string NameOf(int id) => typeof(Id).GetFields().Where(f => (int)f.GetValue(null) == id).Select(f => "android:" + f.Name.ToLowerInvariant()).FirstOrDefault();
        }
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044, SimpleListItemChecked = 17367045, SimpleExpandableListItem1 = 17367046,
                SimpleExpandableListItem2 = 17367047, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049, SimpleDropDownItem1Line = 17367050,
                SimpleGalleryItem = 17367051, TestListItem = 17367052, SimpleListItemSingleChoice = 17367055, SimpleListItemMultipleChoice = 17367056, SimpleListItemActivated1 = 17367062;
            internal static bool IsSystem(int id) => (id >> 24) == 0x01;
            internal static string NameOf(int id) => typeof(Layout).GetFields().Where(f => (int)f.GetValue(null) == id).Select(f => "android:" + f.Name).FirstOrDefault();
            /// <summary>Android's simple list layouts: a TextView @android:id/text1 (two for SimpleListItem2).</summary>
            internal static Android.Views.View Make(Android.Content.Context c, int id)
            {
                // Both two-line layouts are built in code as a vertical LinearLayout holding text1
                // and text2. Android inflates these layouts from its own XML and does not use a
                // LinearLayout for them.
                if (id == SimpleListItem2 || id == SimpleExpandableListItem2)
                {
                    var l = new Android.Widget.LinearLayout(c) { Orientation = Android.Widget.Orientation.Vertical };
                    l.AddView(new Android.Widget.TextView(c) { Id = Id.Text1 });
                    l.AddView(new Android.Widget.TextView(c) { Id = Id.Text2 });
                    return l;
                }
                if (id == SimpleListItemChecked || id == SimpleListItemSingleChoice || id == SimpleListItemMultipleChoice) return new Android.Widget.CheckedTextView(c) { Id = Id.Text1 };
                return new Android.Widget.TextView(c) { Id = Id.Text1 };
            }
        }
        public sealed class String
        {
            public const int Cancel = 17039360, Copy = 17039361, Ok = 17039370, No = 17039369, Yes = 17039379, Unknownname = 17039374;
            static readonly Dictionary<int, string> texts = new Dictionary<int, string> { [Cancel] = "Cancel", [Copy] = "Copy", [Ok] = "OK", [No] = "Cancel", [Yes] = "OK", [Unknownname] = "Unknown" };
            internal static string TextOf(int id) => texts.TryGetValue(id, out var t) ? t : null;
            internal static string Text(string name) => typeof(String).GetFields().Where(f => f.Name.ToLowerInvariant() == name.Replace("_", "").ToLowerInvariant()).Select(f => TextOf((int)f.GetValue(null))).FirstOrDefault() ?? name;
            internal static string NameOf(int id) => typeof(String).GetFields().Where(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id).Select(f => "android:" + f.Name).FirstOrDefault();
        }
        /// <summary>
        /// This class is empty in this stub, unlike Android.Resource.Drawable in Mono.Android,
        /// which holds constants for the platform's drawables.
        /// </summary>
        public sealed class Drawable
        {
        }
        /// <summary>
        /// This class is empty here, while Mono.Android's Android.Resource.Style lists the
        /// platform's theme and style ids.
        /// </summary>
        public sealed class Style
        {
        }
        /// <summary>
        /// This class has no members here, unlike Mono.Android, whose Android.Resource.Color holds
        /// the platform's color ids.
        /// </summary>
        public sealed class Color
        {
        }
    }
}

namespace Android.Widget
{
    public class CheckedTextView : TextView, ICheckable
    {
        public CheckedTextView(Android.Content.Context context) : base(context) { }
        public CheckedTextView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Checked is only a stored flag in this stub. Android's CheckedTextView also redraws its
        /// check mark drawable when the flag changes.
        /// </summary>
        public bool Checked { get; set; }
        public void Toggle() => Checked = !Checked;
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
    }
}
